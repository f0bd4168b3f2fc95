/*
 * Full-screen mask driven by a UITexture on the same object. Clicks are forwarded to
 * onMaskClicked, its collider can be toggled to catch or pass input, and FadeMask animates its
 * color toward a target over a set time, shaped by fadeCurve.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Tallenor Common/Global Common/UI/Screen Mask")]
[ExecuteInEditMode]
public class TallenorUIScreenMask : MonoBehaviour
{
    public System.Action onMaskClicked;
    public AnimationCurve fadeCurve;

    private UITexture mMaskUiTexture;

    private void OnClick()
    {
        if (onMaskClicked != null)
        {
            onMaskClicked();
        }
    }

    public Color MaskColor
    {
        get { return MaskUiTexture.color; }
        set { MaskUiTexture.color = value; }
    }
    public bool ColliderEnabled
    {
        // Uses the legacy collider shortcut; with no collider the getter reports false and the
        // setter does nothing.
        get { return collider != null && collider.enabled; }
        set { if (collider != null) { collider.enabled = value; } }
    }
    public IEnumerator FadeMask(Color pToColor, float pDuration)
    {
        float targetAlpha = pToColor.a;
        Color color = pToColor;
        // RGB jumps to the target at once; only alpha is animated, starting from the current mask
        // alpha.
        color.a = MaskColor.a;
        
        // The curve is sampled over its own span, up to its last key, and its rise is normalized,
        // so any curve shape maps start alpha to target alpha; its end value must differ from its
        // start value, since curveVar divides.
        float curveLength = fadeCurve.keys[fadeCurve.keys.Length - 1].time;
        float curveTargetValue = fadeCurve.Evaluate(curveLength);
        float curveVar = curveTargetValue - fadeCurve.Evaluate(0);
        float alphaVar = targetAlpha - color.a;
        float time = 0;
        while (time < pDuration)
        {
            yield return new WaitForEndOfFrame();
            time += Time.deltaTime;
            float curveValue = fadeCurve.Evaluate(time / pDuration * curveLength);
            // E.g. alpha 0 to 1 with a linear curve from 0 to 1: halfway the curve gives 0.5 and
            // alpha = 1 - 0.5 * 1 = 0.5. A duration of 0 skips the loop and sets the target
            // directly.
            color.a = targetAlpha - (curveTargetValue - curveValue) / curveVar * alphaVar;
            MaskColor = color;
        }
        color.a = targetAlpha;
        MaskColor = color;
    }
    private UITexture MaskUiTexture
    {
        get
        {
            if (mMaskUiTexture == null)
            {
                mMaskUiTexture = this.GetComponent<UITexture>();
            }
            return mMaskUiTexture;
        }
    }
}
