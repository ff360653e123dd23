// Stand-in for the NGUI plug-in: labels and sliders keep their values, and tweens run their
// factor over time on the transform or on an alpha value; nothing is drawn.
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UISlider : MonoBehaviour
{
    public float sliderValue = 1f;
}

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public float factor;
    private bool forward = true;

    /// <summary>Runs 0 to 1 forward, or 1 to 0 backward, from the start.</summary>
    public void Play(bool forward)
    {
        this.forward = forward;
        factor = forward ? 0f : 1f;
        enabled = true;
    }

    void Update()
    {
        float step = Time.deltaTime / duration;
        factor = Mathf.Clamp01(forward ? factor + step : factor - step);
        OnUpdate(factor);
        if (factor == (forward ? 1f : 0f))
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
        }
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor) { transform.localPosition = Vector3.Lerp(from, to, factor); }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f, alpha = 1f;

    protected override void OnUpdate(float factor) { alpha = from + (to - from) * factor; }
}
