/*
 * Reshapes the base joystick's axis values through SensitivityCurve after every drag.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CnControls
{
    public class SensitiveJoystick:SimpleJoystick
    {
        public AnimationCurve SensitivityCurve= new AnimationCurve(new Keyframe(0f, 0f, 1f, 1f), new Keyframe(1f, 1f, 1f, 1f));
        public override void OnDrag(PointerEventData eventData)
        {
            base.OnDrag(eventData);
            var ha = HorizintalAxis.Value;
            var va = VerticalAxis.Value;
            // The sign is split off so the curve maps only magnitudes from 0 to 1 and both
            // directions respond alike; the default linear curve leaves -0.4 as -0.4.
            var hs = Mathf.Sign(ha);
            var vs = Mathf.Sign(va);
            HorizintalAxis.Value = hs*SensitivityCurve.Evaluate(hs * ha);
            VerticalAxis.Value = vs*SensitivityCurve.Evaluate(vs * va);
        }
    }
}
