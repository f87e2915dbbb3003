// Stands in for the EZ GUI plug-in's text label, SpriteText.
using System;
using UnityEngine;

/// <summary>
/// A text label. Each change of its text is printed as "[label name] text", unless its renderer is off.
/// </summary>
public class SpriteText : MonoBehaviour
{
    public enum Anchor_Pos
    {
        Upper_Center,
        Lower_Center
    }

    private string shown = "";

    public float maxWidth;
    public Anchor_Pos Anchor;

    public string Text
    {
        get { return shown; }
        set
        {
            if (value == shown)
            {
                return;
            }
            shown = value;
            var shownBy = GetComponent<Renderer>();
            if (shownBy == null || shownBy.enabled)
            {
                Console.WriteLine("[label " + name + "] " + value);
            }
        }
    }

    public void SetCharacterSize(float size)
    {
    }

    protected virtual void OnDisable()
    {
    }
}
