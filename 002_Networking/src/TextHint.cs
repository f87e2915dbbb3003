/*
 * Shows floating text hints above a game object and reuses them through a static pool keyed by
 * HintType. ShowHint takes a pooled hint of the requested type or loads a new prefab named after
 * the type. It sets the text and colour, places the hint at the parent's position and tweens it 70
 * units up over one second. When the tween completes, the hint parks itself far along z and
 * returns to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextHint : MonoBehaviour
{
    private static float defaultOffset = 70;
    private static float defaultTime = 1;
    private static Color defaultColor = new Color(1, 0.914f, 0.655f);
    private static Transform hintsParent;
    private static List<TextHint> pool = new List<TextHint>();

    public SpriteText message;
    public HintType type;

    public static void ShowHint(string message, GameObject parent)
    {
        ShowHint(message, parent, defaultColor);
    }

    public static void ShowHint(string message, GameObject parent, Color color)
    {
        ShowHint(message, parent, HintType.Message, color);
    }

    public static void ShowHint(string message, GameObject parent, HintType type)
    {
        ShowHint(message, parent, type, defaultColor);
    }

    public static void ShowHint(string message, GameObject parent, HintType hintType, Color color )
    {
        if (hintsParent == null)
        {
            var obj = new GameObject("Hints");
            hintsParent = obj.transform;
        }

        var hint = PopHint(hintType);
        
        // A new hint is parented under the shared "Hints" object created above, and its type is
        // stored so PopHint can match it later.
        if (hint == null)
        {
            var obj = (GameObject)Instantiate(Resources.Load("UI/Hints/" + hintType));
            hint = obj.GetComponent<TextHint>();
            hint.transform.parent = hintsParent;
            hint.type = hintType;
        }

        hint.message.Text = message;

        hint.SetTextColor(color);

        Vector3 parentPosition = parent.transform.position;
        hint.transform.position = parentPosition;
        // For a parent at (10, 20, 0), the hint moves to (10, 90, 0). The "oncomplete" callback is
        // sent to the hint's own object, which runs TextHintShowed.
        iTween.MoveTo(hint.gameObject, iTween.Hash(   "position", new Vector3(parentPosition.x, parentPosition.y + defaultOffset, parentPosition.z),
                                                      "time", defaultTime,
                                                      "easetype", "easeOutExpo",
                                                      "oncomplete", "TextHintShowed",
                                                      "oncompletetarget", hint.gameObject));
    }

    public void SetTextColor(Color color)
    {
        message.renderer.material.color = color;
    }

    protected void TextHintShowed()
    {
        PushHint(this);
    }

    private static void PushHint(TextHint hint)
    {
        // Pooled hints stay active and are only moved out to z 10000.
        hint.transform.position = new Vector3(0, 0, 10000f);
        pool.Add(hint);
    }

    private static TextHint PopHint(HintType type)
    {
        foreach (TextHint item in pool)
        {
            if (item.type == type)
            {
                // Removing an item during the foreach is only possible because the method returns
                // immediately afterwards, so the enumeration never continues.
                pool.Remove(item);
                return item;
            }
        }

        return null;
    }

    /// <summary>
    /// The pool is static, so disabling any single hint empties it for every type.
    /// </summary>
    private void OnDisable()
    {
        if (pool.Count > 0)
        {
            pool.Clear();
        }
    }
}
