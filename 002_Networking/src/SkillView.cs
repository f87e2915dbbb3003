/*
 * Power button that adds red, green and blue text labels.
 */
using UnityEngine;

public class SkillView : PowerView 
{
    public SpriteText redLabel;

    public SpriteText greenLabel;

    public SpriteText blueLabel;
}
