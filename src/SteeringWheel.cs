/*
 * Turns a UI wheel by dragging around its centre and publishes the turn as a virtual axis. Drags
 * add the swept angle to zAngle, clamped to ±m_MaxSteerAngle, and after release Update returns it
 * to zero at m_BackSpeed degrees per second. Each Update writes -zAngle / m_MaxSteerAngle, so with
 * the default 180, zAngle 90 gives -0.5.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CnControls;

public class SteeringWheel : MonoBehaviour,IPointerUpHandler,IDragHandler,IPointerDownHandler {

    Vector2 savePosition;
    Vector2 newDir;
    Vector2 oldDir;
    public float zAngle = 0;
    public float dir;
    [SerializeField] [Range(0,360)]
    float m_MaxSteerAngle= 180;
    [SerializeField]
    float m_BackSpeed=720;
    private bool isDraging = false;
    public string axisName = "Vertical";
    VirtualAxis valueAxis = null;
    // Use this for initialization
    void Start () {
        savePosition = transform.position;
	}
    void OnEnable()
    {
        valueAxis = valueAxis ?? new VirtualAxis(axisName);
        CnInputManager.RegisterVirtualAxis(valueAxis);
    }
    // Update is called once per frame
    void Update () {
        if(isDraging){
        }
        else
        {
            // At the default 720 degrees per second a full 180 degree turn returns to zero in 0.25
            // s.
            zAngle = Mathf.MoveTowards(zAngle, 0, m_BackSpeed * Time.deltaTime);
        }
        transform.eulerAngles = new Vector3(0, 0,zAngle);
        dir = zAngle / m_MaxSteerAngle;
        valueAxis.Value = -dir;
    }

    public void OnDrag(PointerEventData data)
    {
        savePosition = transform.position;
        newDir = (data.position - savePosition).normalized;
        // GetAngleDir is positive when the pointer moved clockwise, and subtracting it lowers the
        // z rotation, so the wheel follows the pointer.
        zAngle -= GetAngleDir(newDir,oldDir);
        if (zAngle > m_MaxSteerAngle)
        {
            zAngle = m_MaxSteerAngle;
        }
        if (zAngle < - m_MaxSteerAngle)
        {
            zAngle = -m_MaxSteerAngle;
        }
        oldDir = newDir;
    }

    public void OnPointerUp(PointerEventData data)
    {
        isDraging = false;
    }

    public void OnPointerDown(PointerEventData data)
    {
        // Sets the reference direction on press so the first drag measures only movement since the
        // touch.
        oldDir = (data.position - savePosition).normalized;
        isDraging = true;
    }

    float GetAngleDir(Vector2 p0,Vector2 p1)
    {
        if(p0.x * p1.y - p0.y * p1.x >=0)
        {
            return Vector2.Angle(p0, p1);
        }
        else
        {
            return -Vector2.Angle(p0, p1);
        }
    }
    void OnDisable()
    {
        CnInputManager.UnregisterVirtualAxis(valueAxis);
    }
}
