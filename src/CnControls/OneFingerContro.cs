/*
 * Turns a single-finger drag inside a touch zone into steering and throttle virtual axes for a
 * car. On each drag it projects the car's back and front transforms through the camera into the
 * zone's local space. It then measures the signed angle between the car's back-to-front vector and
 * the finger-to-back vector. That angle sets the horizontal axis left, right or to zero, and
 * together with how long the finger has been dragging it sets the vertical axis. OnEnable
 * registers both axes with CnInputManager and OnDisable unregisters them, while FixedUpdate zeroes
 * them when drag events stop arriving during a press.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CnControls
{
    public class OneFingerContro : MonoBehaviour, IPointerUpHandler, IPointerDownHandler, IDragHandler
    {
        public RectTransform TouchZone;
        public Image TestImage;
        public Text Info;
        public string HorizontalAxisName = "Horizontal";
        public string VerticalAxisName = "Vertical";
        public bool PreserveInertia = true;
        public float directionFriction = 30f;
        public float speedFriction = 3f;

        /// <summary>
        /// Tested as bit flags in OnDrag, so Both enables the horizontal and vertical branches
        /// together.
        /// </summary>
        [Tooltip("Constraints on the joystick movement axis")]
        public ControlMovementDirection ControlMoveAxis = ControlMovementDirection.Both;
        public CarDirection carDirection;

        public RectTransform carBackPoint;
        public RectTransform carFrontPoint;
        public RectTransform fingerPoint;
        public Image fingerPointImage;
        public Canvas canvas;
        /// <summary>
        /// Projects the car's world-space front and back to screen points; separate from
        /// CurrentEventCamera, which maps screen points into TouchZone.
        /// </summary>
        public Camera camera;

        private VirtualAxis _horizintalAxis = null;
        private VirtualAxis _verticalAxis = null;
        /// <summary>
        /// Rendered-frame number of the last complete drag; FixedUpdate compares it with the
        /// current frame to notice that drag events stopped.
        /// </summary>
        private int _lastDragFrameNumber;

        private bool _isCurrentlyTweaking;
        /// <summary>
        /// Sum of deltaTime over drag events since the last pointer up, used to tell a short drag
        /// from a long one.
        /// </summary>
        public float pointDownTime;
        public Camera CurrentEventCamera { get; set; }
        private void Awake()
        {

        }
        public void Start()
        {
            // The car is looked up one second after Start, so carDirection is only assigned from
            // then on; a drag before that moves only the finger marker.
            DG.Tweening.DOVirtual.DelayedCall(1f, () => {
                carDirection = GameRunCtrl.GetSingle().policeCar.GetComponent<CarDirection>();
            });
           
            fingerPointImage.enabled = false;
        }


        private void OnEnable()
        {
            // Reusing existing axes keeps the same instances across disable and enable cycles, so
            // the unregister in OnDisable and a later register refer to one object.
            _horizintalAxis = _horizintalAxis ?? new VirtualAxis(HorizontalAxisName);
            _verticalAxis = _verticalAxis ?? new VirtualAxis(VerticalAxisName);
            CnInputManager.RegisterVirtualAxis(_horizintalAxis);
            CnInputManager.RegisterVirtualAxis(_verticalAxis);
        }

        private void OnDisable()
        {
            CnInputManager.UnregisterVirtualAxis(_horizintalAxis);
            CnInputManager.UnregisterVirtualAxis(_verticalAxis);
        }
        #region IDragHandler implementation

        public virtual void OnDrag(PointerEventData eventData)
        {
            Vector2 touchIn;
            //screen to zone local position
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchZone, eventData.position
                                                                   , CurrentEventCamera, out touchIn))
            {
                fingerPoint.anchoredPosition = touchIn;
            }
            // Until the delayed lookup in Start assigns the car, only the finger marker moves;
            // this early return also skips the frame stamp at the end, so while pressed
            // FixedUpdate zeroes the axes.
            if (!carDirection)
                return;
            Vector2 backpos = camera.WorldToScreenPoint(carDirection.back.position);
            Vector2 /*car back*/ carBack;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchZone, backpos
               , CurrentEventCamera, out carBack))
            {
                carBackPoint.anchoredPosition = carBack;
            }
            Vector2 frontpos = camera.WorldToScreenPoint(carDirection.front.position);
            Vector2 /*car front*/ carFront;
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(TouchZone, frontpos
               , CurrentEventCamera, out carFront))
            {
                carFrontPoint.anchoredPosition = carFront;
            }
            // Both vectors are in TouchZone local space: with the finger behind the car,
            // finger-to-back points along the heading and the angle is near 0, and with the finger
            // ahead it nears ±180.
            Vector2 dirCarBackToFront = carFront - carBack;
            Vector2 dirFingerToCarBack = carBack - touchIn;
            float angle = CaculateAngle(dirCarBackToFront, dirFingerToCarBack);
            
            // Beyond a 5 degree dead zone the angle's sign picks the side. Lerp clamps t to [0,1],
            // so values stay within [-1,1]; from 0 with directionFriction 30 and deltaTime 0.02, t
            // is 0.6 and the value becomes -0.6 (or 0.6).
            if ((ControlMoveAxis & ControlMovementDirection.Horizontal) != 0)
            {
                float dragThreshold = 5f;
                if (angle > dragThreshold)
                {
                    float f = _horizintalAxis.Value + 1;
                    _horizintalAxis.Value = Mathf.Lerp(0, -1, f * directionFriction * Time.deltaTime);
                }
                else if (angle < -dragThreshold)
                {
                    float f = 1 - _horizintalAxis.Value;
                    _horizintalAxis.Value = Mathf.Lerp(0, 1, f * directionFriction * Time.deltaTime);
                }
                else
                {
                    _horizintalAxis.Value = 0;
                }
            }
            if ((ControlMoveAxis & ControlMovementDirection.Vertical) != 0)
            {
                pointDownTime += Time.deltaTime;
                // Under half a second of summed drag time with an angle of 90 degrees or more
                // either way gives full -1; otherwise the value is a small per-frame fraction,
                // e.g. speedFriction 3 at deltaTime 0.02 gives 0.06.
                if (pointDownTime < 0.5f && !(angle < 90 && angle > -90))
                {
                    _verticalAxis.Value = -1f;
                }
                else
                {
                    _verticalAxis.Value = Mathf.Lerp(0, 1, speedFriction * Time.deltaTime);
                }
            }

            _lastDragFrameNumber = Time.renderedFrameCount;
        }
        public void applyForceToCar()
        {

        }

        /// <summary>
        /// Returns the unsigned angle, positive when to lies counterclockwise of from (cross
        /// product z above 0) and negative otherwise; from (1,0) to (0,1) gives 90. Parallel
        /// vectors take the negative branch, giving 0 or -180.
        /// </summary>
        public float CaculateAngle(Vector2 from, Vector2 to)
        {
            Vector3 v1 = new Vector3(from.x, from.y, 0);
            Vector3 v2 = new Vector3(to.x, to.y, 0);

            Vector3 v3 = Vector3.Cross(v1, v2);    // 諾夫過兩個向量乘積的方向和按向量X→帀Y的右手法則的方向一致，則角度值為正(0 - 180)。
            if (v3.z > 0)
                return Vector2.Angle(from, to);
            else
                return -Vector2.Angle(from, to);

        }
        #endregion
        #region IPointerUpHandler implementation

        public void OnPointerUp(PointerEventData eventData)
        {
            _isCurrentlyTweaking = false;
            // With inertia preserved the axes keep their last values after release.
            if (!PreserveInertia)
            {
                _horizintalAxis.Value = 0;
                _verticalAxis.Value = 0;
            }

            // Resetting here makes the next press start the half-second window afresh.
            pointDownTime = 0;
            fingerPointImage.enabled = false;

        }
        #endregion

        #region IPointerDownHandler implementation

        public void OnPointerDown(PointerEventData eventData)
        {
            fingerPointImage.enabled = true;
            _isCurrentlyTweaking = true;
            // Runs the drag logic immediately so a press without movement still updates the marker
            // and axes.
            OnDrag(eventData);
        }

        #endregion
        private void FixedUpdate()
        {
            //This is a frame on which the _axis value must reset because user is not interacting with the joystick
            if (_isCurrentlyTweaking && _lastDragFrameNumber < Time.renderedFrameCount - 2)
            {
                _horizintalAxis.Value = 0;
                _verticalAxis.Value = 0;
            }

            if (PreserveInertia && !_isCurrentlyTweaking)
            {
                _horizintalAxis.Value = _horizintalAxis.Value;
                _verticalAxis.Value = _verticalAxis.Value;
            }
        }
        private void OnDrawGizmos()
        {

        }
    }
}
