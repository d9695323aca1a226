/*
 * Plays a timed reveal with a blinking cursor. The cursor colour yoyos, a keyboard sound loops,
 * and a chain of masker transforms slides along x while progress climbs from 0 to 1 over
 * normalLoadingTime seconds. When progress reaches 1, the next Update calls Finish, which stops
 * the effect and destroys the object. The static showTime counts loads across all instances. With
 * onlyOneTimeInCover set, only the first instance plays and later ones Skip in Start.
 */
using UnityEngine;
using Holoville.HOTween;
public class HelpDescription : MonoBehaviour
{
		public Transform cursor;
		public tk2dSprite cursorSprite;
		public Color initColor;
		public Color showColor;

		public AudioSource keyboardSoundEffect;

		public Transform[] maskers;
		public Vector2[] maskerLocalPositionLimit;
		public bool onlyOneTimeInCover=true;
		public float tweenShowTime=0.5f;
		public float normalLoadingTime=1;
		public float	processPercent=0;

		public bool completeFlag=false;

		public float delayDestroyTime=0f;
		public static int showTime=0;
		

		public void LoadDescription()
		{
		showTime++;
		
			transform.localScale =Vector3.one;
			processPercent=0f;
			completeFlag=false;
		
			cursorSprite.color =initColor;
			HOTween.To(cursorSprite,tweenShowTime,new TweenParms().Prop("color",showColor).UpdateType(UpdateType.Update).Loops(-1,LoopType.Yoyo));

			#region loader KeySound
		// Mute follows the game's sound setting. Volume is reset to 1 because Finish leaves it at
		// 0.
		keyboardSoundEffect.mute = !Main.Sington().isSoundOn;
		keyboardSoundEffect.volume =1f;
		keyboardSoundEffect.loop= true;
			keyboardSoundEffect.Play();
			#endregion
		}
		void Start ()
		{
		if(onlyOneTimeInCover&&showTime>0)
		{
		Skip();
		}
		else
		{
		LoadDescription();
		}
		
		}
	
		// Update is called once per frame
		void Update ()
		{
			if(completeFlag)
			{
			Finish();
			}
			else if(!completeFlag)
			{
					
					
					// Progress advances by deltaTime / normalLoadingTime. With a 1 s load at 60
					// fps, this takes about 60 frames.
					processPercent+=(1/normalLoadingTime)*Time.deltaTime;
					if(processPercent>=1)
					{
							
							// The flag set here makes the next frame call Finish; this frame still
							// positions the maskers at 1.
							OperationComplete();
					}

			FreshPosition(processPercent);
			}
		
		}


		
		void OperationComplete()
		{
		// Progress is clamped to exactly 1 so the final FreshPosition places every masker at its
		// end.
		processPercent=1;
				if(completeFlag)
				{

				}
				else
				{		
						completeFlag=true;
				}

		}

	void FreshPosition(float percentValue)
	{

	
		float lengthLeft=0;
		float totalLength=0;
		//set totalLength
		for(int i=0;i<maskerLocalPositionLimit.Length;i++)
		{
		// Each limit is a (start x, end x) pair, and the total is the sum of their lengths.
		totalLength+=maskerLocalPositionLimit[i].y-maskerLocalPositionLimit[i].x;
		}
		lengthLeft=totalLength*percentValue;


		// maskers must have at least as many entries as maskerLocalPositionLimit. Example with
		// limits (0,2) and (0,3) at 0.5: the total is 5 and 2.5 is left. The first masker goes to
		// x=2, leaving 0.5. The second goes to x=0.5 and the cursor follows it.
		for(int i=0;i<maskerLocalPositionLimit.Length;i++)
		{
			if(lengthLeft>maskerLocalPositionLimit[i].y-maskerLocalPositionLimit[i].x)
			{
			Vector3 maskerLocalPositionNow=maskers[i].localPosition;
			maskerLocalPositionNow.x=maskerLocalPositionLimit[i].y;

			maskers[i].localPosition=maskerLocalPositionNow;
			lengthLeft-=maskerLocalPositionLimit[i].y-maskerLocalPositionLimit[i].x;
			}
			else
			{
			Vector3 maskerLocalPositionNow=maskers[i].localPosition;
			maskerLocalPositionNow.x=maskerLocalPositionLimit[i].x+lengthLeft;

			maskers[i].localPosition=maskerLocalPositionNow;
			// The cursor takes the whole local position of the partly filled masker, including y
			// and z.
			cursor.localPosition=maskerLocalPositionNow;
			break;
			
			}
		}

		
	}
		
	

		public void Finish()
		{
		// Disabling stops Update. The sound is silenced by volume rather than stopped.
		enabled=false;
				#region KeySoundStop
		keyboardSoundEffect.volume =0f;
				#endregion
				HOTween.Kill(cursorSprite);
				Destroy(gameObject,delayDestroyTime);
		
		}

	public void Skip()
	{
	// Zero delay makes Finish destroy the object at once.
	delayDestroyTime=0f;
	
	completeFlag=true;
	Finish();

	}

}
