// Stands in for the EZ GUI plug-in's sprites and controls: buttons, list items, radio buttons,
// progress bars and sliders.
using UnityEngine;

public class SpriteRoot : MonoBehaviour, IUseCamera
{
    public delegate void SpriteResizedDelegate(float newWidth, float newHeight, SpriteRoot sprite);

    public Camera renderCamera;
    public float width;
    public float height;

    public Color Color { get; set; }

    public Camera RenderCamera
    {
        get { return renderCamera; }
        set { renderCamera = value; }
    }

    public virtual void Start()
    {
    }
}

public class SimpleSprite : SpriteRoot
{
    public void SetTexture(Texture2D texture)
    {
    }

    public void Setup(float width, float height, Vector2 lowerLeftPixel, Vector2 pixelDimensions)
    {
        this.width = width;
        this.height = height;
    }

    public void InitUVs()
    {
    }
}

public class PackedSprite : SpriteRoot
{
    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public void SetSpriteResizedDelegate(SpriteResizedDelegate del)
    {
    }

    public void SetCamera(Camera camera)
    {
        renderCamera = camera;
    }

    public void CalcSize()
    {
    }

    public void PlayAnim(int index)
    {
    }

    public void DoAnim(int index)
    {
    }

    public void StopAnim()
    {
    }
}

/// <summary>
/// Base of the controls. Tap and DragDropOnto are what the host calls for a player's finger.
/// </summary>
public class AutoSpriteControlBase : SpriteRoot, IUIObject
{
    protected bool m_started;

    public bool controlIsEnabled = true;
    public bool IsDraggable;
    public float DragOffset;

    public bool DropHandled { get; set; }

    public GameObject DropTarget { get; set; }

    public virtual TextureAnim[] States { get; set; }

    public virtual EZTransitionList[] Transitions { get; set; }

    protected virtual void Awake()
    {
    }

    public override void Start()
    {
        m_started = true;
    }

    public virtual void OnInput(POINTER_INFO ptr)
    {
    }

    /// <summary>
    /// A press and then a tap on this control; nothing while the control is disabled.
    /// </summary>
    public void Tap()
    {
        if (!controlIsEnabled)
        {
            return;
        }
        POINTER_INFO ptr = new POINTER_INFO();
        ptr.targetObj = this;
        ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS;
        OnInput(ptr);
        ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        OnInput(ptr);
    }

    /// <summary>
    /// Drags this control onto target and lets go: DRAG_START to this control, DRAG_DROP to target
    /// and then to this control (DropTarget set), then DRAG_STOP, or DRAG_CANCEL if nobody set
    /// DropHandled. An inactive target is no target: DropTarget stays null and it gets no DRAG_DROP.
    /// </summary>
    public void DragDropOnto(GameObject target)
    {
        if (!IsDraggable)
        {
            return;
        }
        DropHandled = false;
        DropTarget = null;
        gameObject.SendMessage("OnEZDragDrop", new EZDragDropParams(EZDragDropEvent.DRAG_START, this));
        DropTarget = target.active ? target : null;
        if (DropTarget != null && target != gameObject)
        {
            target.SendMessage("OnEZDragDrop", new EZDragDropParams(EZDragDropEvent.DRAG_DROP, this));
        }
        gameObject.SendMessage("OnEZDragDrop", new EZDragDropParams(EZDragDropEvent.DRAG_DROP, this));
        EZDragDropEvent end = DropHandled ? EZDragDropEvent.DRAG_STOP : EZDragDropEvent.DRAG_CANCEL;
        gameObject.SendMessage("OnEZDragDrop", new EZDragDropParams(end, this));
    }
}

/// <summary>
/// On a tap, input delegates are called and methodToInvoke is invoked on scriptWithMethodToInvoke
/// after delay.
/// </summary>
public class UIButton : AutoSpriteControlBase
{
    public enum CONTROL_STATE
    {
        NORMAL,
        DISABLED
    }

    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";
    public float delay;
    public string Text;

    private EZInputDelegate inputDelegate;

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public void AddInputDelegate(EZInputDelegate del)
    {
        inputDelegate += del;
    }

    public void RemoveInputDelegate(EZInputDelegate del)
    {
        inputDelegate -= del;
    }

    public void SetControlState(CONTROL_STATE state)
    {
    }

    public override void OnInput(POINTER_INFO ptr)
    {
        if (inputDelegate != null)
        {
            inputDelegate(ref ptr);
        }
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
        {
            scriptWithMethodToInvoke.Invoke(methodToInvoke, delay);
        }
    }
}

/// <summary>
/// A button that brings in its panel when tapped.
/// </summary>
public class UIBtnChangePanel : UIButton
{
    public string panel;

    public override void OnInput(POINTER_INFO ptr)
    {
        base.OnInput(ptr);
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            UIPanelManager.instance.BringIn(panel);
        }
    }
}

public class UIListItem : UIButton, IUIListObject
{
    public bool IncludeTextInAutoCollider;
    public bool Clipped;

    public int Index { get; set; }
}

public class UIListButton : UIListItem
{
}

public class UIListItemContainer : AutoSpriteControlBase, IUIListObject
{
    public int Index { get; set; }

    public virtual void OnEnable()
    {
    }
}

public class UIRadioBtn : AutoSpriteControlBase
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = "";

    public void SetState(int state)
    {
    }

    public override void OnInput(POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.TAP && scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
        {
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    private string text;

    public float Value;

    /// <summary>Its text, printed like a label's when it changes.</summary>
    public string Text
    {
        get { return text; }
        set
        {
            if (value != text)
            {
                text = value;
                System.Console.WriteLine("[label " + name + "] " + value);
            }
        }
    }
}

public class UISlider : MonoBehaviour
{
    public float Value;
}
