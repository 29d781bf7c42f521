// Stand-in for the NGUI add-on: the widgets the game reads and writes (UIWidget, UILabel, UIInput,
// UISlider), NGUITools.FindCameraForLayer and the tweens NGUIHelper drives. Nothing is drawn.
using UnityEngine;

/// <summary>
/// A UI element with a colour; alpha is the colour's alpha.
/// </summary>
public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha { get { return color.a; } set { color.a = value; } }
}

public class UILabel : UIWidget
{
	public string text = "";
}

/// <summary>
/// A text field; value is the typed text.
/// </summary>
public class UIInput : MonoBehaviour
{
	public string value = "";
}

public class UISlider : MonoBehaviour
{
	public float value;
}

public static class NGUITools
{
	/// <summary>
	/// The first camera whose culling mask holds the layer.
	/// </summary>
	public static Camera FindCameraForLayer(int layer)
	{
		foreach (Camera cam in Host.Live<Camera>())
		{
			if ((cam.cullingMask & (1 << layer)) != 0) return cam;
		}
		return null;
	}
}

/// <summary>
/// Moves a value from "from" to "to" over duration seconds, one step each frame. When it ends it
/// disables itself and sends callWhenFinished to eventReceiver.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	float factor;

	/// <summary>
	/// Gets or adds the tween on go and starts it again; a duration of 0 sets the end value at once.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration, System.Action<T> setTo) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>();
		if (tween == null) tween = go.AddComponent<T>();
		setTo(tween);
		tween.duration = duration;
		tween.factor = 0f;
		tween.enabled = duration > 0f;
		if (duration <= 0f) tween.Sample(1f);
		return tween;
	}

	void Update()
	{
		factor = Mathf.Clamp01(factor + Time.deltaTime / duration);
		Sample(factor);
		if (factor < 1f) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
		{
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	protected abstract void Sample(float t);
}

/// <summary>
/// Tweens the local position.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		return Begin<TweenPosition>(go, duration, t => { t.from = go.transform.localPosition; t.to = pos; });
	}

	protected override void Sample(float t) { transform.localPosition = Vector3.Lerp(from, to, t); }
}

/// <summary>
/// Tweens the local scale.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from, to;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		return Begin<TweenScale>(go, duration, t => { t.from = go.transform.localScale; t.to = scale; });
	}

	protected override void Sample(float t) { transform.localScale = Vector3.Lerp(from, to, t); }
}

/// <summary>
/// Tweens the alpha of the object's widget.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from, to;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		return Begin<TweenAlpha>(go, duration, t => { t.from = go.GetComponent<UIWidget>().alpha; t.to = alpha; });
	}

	protected override void Sample(float t) { GetComponent<UIWidget>().alpha = Mathf.Lerp(from, to, t); }
}

/// <summary>
/// Tweens the colour of the object's widget, or else of its renderer's material.
/// </summary>
public class TweenColor : UITweener
{
	public Color from, to;

	public Color value
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			return widget ? widget.color : GetComponent<Renderer>().material.color;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget) widget.color = value;
			else GetComponent<Renderer>().material.color = value;
		}
	}

	public static TweenColor Begin(GameObject go, float duration, Color color)
	{
		return Begin<TweenColor>(go, duration, t => { t.from = t.value; t.to = color; });
	}

	protected override void Sample(float t) { value = Color.Lerp(from, to, t); }
}
