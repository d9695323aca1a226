/*
 * Scales its own transform to show or hide. Each Show also slides paper from a fixed start to a
 * fixed end over 0.5 s.
 */
using UnityEngine;
using Holoville.HOTween;

public class MailAnimator : MonoBehaviour
{
	public Transform paper;
	
	void Start ()
	{
	
	}

	public void Show()
	{
		transform.localScale=Vector3.one;
		if(paper)
		{
			paper.localPosition=new Vector3(-0.4015472f,0f ,-0.0198487f);
			// The tween runs with an exponential ease-out and restarts from the start point on
			// each Show.
			HOTween.To(paper ,0.5f,new TweenParms().Prop("localPosition",new Vector3( -0.565f,0f,-0.012f)).Ease(EaseType.EaseOutExpo));
		}
	}


	public void Hide()
	{
	transform.localScale=Vector3.zero;
	}
	
}
