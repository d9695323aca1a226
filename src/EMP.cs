/*
 * Runs a timed EMP lock-on. Over lockTime seconds it tweens two marker transforms and speeds up a
 * repeating beep. When the pitch tween completes, it hits whatever Criminal-layer object its
 * trigger holds, or plays a failure sound, and then destroys itself. Trigger events pick and drop
 * the single target, while Update keeps the device upright at height 1 and places the marker over
 * the target on screen.
 */
using Holoville.HOTween;
using UnityEngine;


public class EMP : MonoBehaviour {
	public Transform target;
	public Transform uitarget;
	public Transform uitarget2;
	public float lockTime = 5f;
	public float playtime = 0.5f;
	public float pitch = 1f;
	public float targetTime = 0.2f;
	public float targetpitch = 1.1f;
	void Start () {
		HOTween.To(uitarget2, lockTime, new TweenParms().Prop("localEulerAngles",Vector3.zero).Ease(EaseType.Linear));
		HOTween.To(uitarget, lockTime, new TweenParms().Prop("localScale",Vector3.one*0.8f).Ease(EaseType.Linear));
		// playtime falls from 0.5 toward targetTime, so each rescheduled beep comes sooner, ending
		// near 0.2 s apart, while pitch rises in step.
		HOTween.To(this, lockTime, new TweenParms().Prop("playtime",targetTime).Ease(EaseType.Linear));
		HOTween.To(this, lockTime, new TweenParms().Prop("pitch",targetpitch).Ease(EaseType.Linear).OnComplete(HitCar));
		Invoke("PlaySound",playtime);
	}
	void HitCar(){
		if(target)
		{
			GameRunCtrl.GetSingle().ChangeCameraToOtherForSeconds(target);
			target.GetComponent<CriminalCar>().EMP();
			Main.Sington().Play2DSound("EmpHit");
		}else{
			Main.Sington().Play2DSound("EmpFail");
		}
		Destroy(this.gameObject);
	}
	void Update () {
		Vector3 angle = transform.eulerAngles;
		angle.x = 0;
		angle.z = 0;
		transform.eulerAngles = angle;
		
		Vector3 pos = transform.position;
		pos.y = 1;
		transform.position = pos;
		
		if(target)
		{
			uitarget.GetComponent<Renderer>().enabled = true;
			uitarget2.GetComponent<Renderer>().enabled = true;
			GameRunCtrl.GetSingle().ui.ShowSceneUI(target,uitarget,Vector3.zero);
		}else{
			uitarget2.GetComponent<Renderer>().enabled = false;
			uitarget.GetComponent<Renderer>().enabled = false;
		}
		
	}
	void PlaySound(){
		Main.Sington().Play2DSound("EmpBeep",1,pitch);
		Invoke("PlaySound",playtime);
	}
	void OnTriggerEnter(Collider other) {
		// Only the first criminal entered is locked; later ones are ignored until that one leaves.
		if(LayerMask.LayerToName(other.gameObject.layer)=="Criminal" && !target)
		{
			target = other.transform;
		}
	}
	void OnTriggerExit(Collider other) {
		if(LayerMask.LayerToName(other.gameObject.layer)=="Criminal" && target && target.transform == other.transform)
		{
			target = null;
		}
	}
}
