using UnityEngine;

/// <summary>
/// Starts NGUI tweens and sets label text on a gameObject. The position and scale tweens take the z
/// separately; the short position form keeps the object's own z.
/// </summary>
public static class NGUIHelper
{
    /// <summary>
    /// Tween the local position from (from.x, from.y) to (to.x, to.y), keeping the object's z
    /// </summary>
    public static void OnUITweenPosition(GameObject go, float duration, Vector2 from, Vector2 to)
    {
        OnUITweenPosition(go, duration, from, to, go.transform.localPosition.z);
    }

    /// <summary>
    /// Tween the local position from (from.x, from.y, z) to (to.x, to.y, z); a duration of 0 moves at once
    /// </summary>
    public static void OnUITweenPosition(GameObject go, float duration, Vector2 from, Vector2 to, float z)
    {
        TweenPosition tween = TweenPosition.Begin(go, duration, new Vector3(to.x, to.y, z));
        tween.from = new Vector3(from.x, from.y, z);
    }

    /// <summary>
    /// Tween the local scale from (from.x, from.y, z) to (to.x, to.y, z)
    /// </summary>
    public static void OnUITweenScale(GameObject go, float duration, Vector2 from, Vector2 to, float z)
    {
        TweenScale tween = TweenScale.Begin(go, duration, new Vector3(to.x, to.y, z));
        tween.from = new Vector3(from.x, from.y, z);
    }

    /// <summary>
    /// Tween the alpha of the widget on the gameObject
    /// </summary>
    public static void OnUITweenAlpha(GameObject go, float duration, float from, float to)
    {
        TweenAlpha tween = TweenAlpha.Begin(go, duration, to);
        tween.from = from;
    }

    /// <summary>
    /// Tween the colour of the gameObject
    /// </summary>
    public static void OnUITweenColor(GameObject go, float duration, Color from, Color to)
    {
        TweenColor tween = TweenColor.Begin(go, duration, to);
        tween.from = from;
    }

    /// <summary>
    /// Set the text of the UILabel on the gameObject
    /// </summary>
    public static void OnUILabelSetText(GameObject go, string text)
    {
        go.GetComponent<UILabel>().text = text;
    }
}
