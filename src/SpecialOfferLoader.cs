/*
 * Placeholder that spawns the special-offer prefab inside itself. Start calls Init, which runs
 * ShowSpecialOffer only while initFlag is false. The new item is parented to this RectTransform
 * and given its size, anchors, offsets and pivot. Its local position and rotation are then reset
 * and its scale set to one. Last, the loader's own frame image is made fully transparent. The
 * context-menu entries call ShowSpecialOffer and HideLoaderFrame directly without checking
 * initFlag, so each menu use spawns another instance.
 */
using UnityEngine;
using UnityEngine.UI;
public class SpecialOfferLoader : MonoBehaviour
{
		//SpeicalOffer 预设Prefab cahce
		public GameObject specialOfferStoreItemPrefab;

		//是否已经被初始化过按扭
		public bool initFlag = false;
		public GameObject specialOfferItem;
		
		public Image loaderImageFrame;




		//生成Loader
		void Start ()
		{
				Init ();
		}

		/// <summary>
		/// Init SpecialOffer Loader .
		/// </summary>
		public void Init ()
		{
				if (!initFlag) {
						ShowSpecialOffer ();
						initFlag = true;
				}
		}
		[ContextMenu ("ShowSpecialOffer")]
		public void ShowSpecialOffer ()
		{

				// The new item is kept in specialOfferItem; a later call replaces the reference.
				specialOfferItem = GameObject.Instantiate (specialOfferStoreItemPrefab) as GameObject;

				RectTransform targetRectTransform = specialOfferItem.GetComponent<RectTransform> ();


				RectTransform sourceRectTransform = this.gameObject.GetComponent<RectTransform> ();



				CopyRectTransformValues (ref targetRectTransform, ref sourceRectTransform);

				HideLoaderFrame ();


				


		}


		/// <summary>
		/// Hides the loader frame.
		/// </summary>
		[ContextMenu ("HideLoaderFrame")]
		public void HideLoaderFrame ()
		{

				// Falls back to the Image on this object. If there is none, nothing changes.
				if (loaderImageFrame == null) {
						loaderImageFrame = this.gameObject.GetComponent<Image> ();
				}
			
				if (loaderImageFrame != null) {
						// Only alpha is set to 0. The colour channels are kept and the Image stays
						// enabled.
						loaderImageFrame.color = new Color (loaderImageFrame.color.r, loaderImageFrame.color.g, loaderImageFrame.color.b, 0);
				}

		}
		/// <summary>
		/// Copies the rect transform values.
		/// </summary>
		/// <param name="sourceRectTransform">Source rect transform.</param>
		/// <param name="targetRectTransform">Target rect transform</param>
		void CopyRectTransformValues (ref RectTransform targetRectTransform, ref RectTransform sourceRectTransform)
		{

				// Parenting comes first so every later local value is measured against the loader.
				targetRectTransform.parent = sourceRectTransform;

				// The size is set from the source rect first. The anchors and offsets copied after
				// it then decide the final rectangle.
				targetRectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, sourceRectTransform.rect.width);
				targetRectTransform.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, sourceRectTransform.rect.height);



				targetRectTransform.anchoredPosition = sourceRectTransform.anchoredPosition;
				targetRectTransform.anchorMax = sourceRectTransform.anchorMax;
				targetRectTransform.anchorMin = sourceRectTransform.anchorMin;
				targetRectTransform.offsetMax = sourceRectTransform.offsetMax;
				targetRectTransform.offsetMin = sourceRectTransform.offsetMin;
				targetRectTransform.pivot = sourceRectTransform.pivot;
				// Zeroing localPosition last puts the child's pivot on the loader's pivot,
				// whatever anchoredPosition was copied.
				targetRectTransform.localPosition = Vector3.zero;
				targetRectTransform.localRotation = Quaternion.identity;
				targetRectTransform.localScale = Vector3.one;

		
	}

}
