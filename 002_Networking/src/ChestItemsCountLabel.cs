using UnityEngine;

/// <summary>
/// EZ GUI control with no states or transitions; Awake is empty so the base set-up is skipped.
/// </summary>
public class ChestItemsCountLabel : AutoSpriteControlBase
{
    #region Private fields
    private TextureAnim[] states = new TextureAnim[0];
    private EZTransitionList[] transitions = new EZTransitionList[0];
    #endregion    

    /// <summary>
    /// Gets or sets the transitions list.
    /// </summary>
    public override EZTransitionList[] Transitions
    {
        get { return transitions; }
        set { transitions = value; }
    }

    /// <summary>
    /// Gets or sets the states array.
    /// </summary>
    public override TextureAnim[] States
    {
        get { return states; }
        set { states = value; }
    }

    /// <summary>
    /// Routine called when instantiated.
    /// </summary>
    protected override void Awake()
    {
    }
}
