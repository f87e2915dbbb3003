/*
 * Sprite control whose states and transitions both start as empty arrays and change only through
 * the overridden properties.
 */
using UnityEngine;

public class Placeholder : AutoSpriteControlBase
{
    #region Private properties
    
    private TextureAnim[] states = new TextureAnim[0];
    private EZTransitionList[] transitions = new EZTransitionList[0];

    #endregion

    public override TextureAnim[] States
    {
        get { return states; }
        set { states = value; }
    }

    public override EZTransitionList[] Transitions
    {
        get { return transitions; }
        set { transitions = value; }
    }
}
