// Stands in for the EZ GUI plug-in: its input, drag-and-drop, animation and interface types.
using UnityEngine;

/// <summary>
/// A pointer event given to a control's OnInput.
/// </summary>
public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        PRESS,
        TAP
    }

    public INPUT_EVENT evt;
    public IUIObject targetObj;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public delegate void EZKeyboardCommitDelegate();

public enum EZDragDropEvent
{
    DRAG_START,
    DRAG_STOP,
    DRAG_CANCEL,
    DRAG_COLLAPSE,
    DRAG_DROP,
    DragEnter,
    DragExit
}

/// <summary>
/// Sent with the OnEZDragDrop message: what happened and which control is dragged.
/// </summary>
public struct EZDragDropParams
{
    public EZDragDropEvent evt;
    public IUIObject dragObj;

    public EZDragDropParams(EZDragDropEvent evt, IUIObject dragObj)
    {
        this.evt = evt;
        this.dragObj = dragObj;
    }
}

public class EZAnimation
{
    public enum EASING_TYPE
    {
        ExponentialOut
    }

    public delegate float Interpolator(float time, float start, float delta, float duration);

    /// <summary>
    /// Every easing eases linearly here.
    /// </summary>
    public static Interpolator GetInterpolator(EASING_TYPE type)
    {
        return (time, start, delta, duration) => start + delta * time / duration;
    }
}

public class EZTransitionList
{
}

public class TextureAnim
{
}

public interface IUIObject
{
    bool DropHandled { get; set; }
    GameObject gameObject { get; }
    Transform transform { get; }
    string name { get; }
}

public interface IUIListObject : IUIObject
{
    int Index { get; set; }
}

public interface IUseCamera
{
    Camera RenderCamera { get; set; }
}
