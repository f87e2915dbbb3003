// Stands in for the EZ GUI plug-in's UIManager, UIPanelManager and UIScrollList.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's UI manager; its own GameObject's Camera (camera) is the UI camera.
/// </summary>
public class UIManager : MonoBehaviour
{
    private static UIManager found;

    public Camera rayCamera;

    public static UIManager instance
    {
        get
        {
            if (found == null)
            {
                found = (UIManager)FindObjectOfType(typeof(UIManager));
            }
            return found;
        }
    }
}

/// <summary>
/// Brings panels in by name or number, printing "[panel name] panel".
/// </summary>
public class UIPanelManager : MonoBehaviour
{
    private static UIPanelManager found;

    public static UIPanelManager instance
    {
        get
        {
            if (found == null)
            {
                found = (UIPanelManager)FindObjectOfType(typeof(UIPanelManager));
            }
            return found;
        }
    }

    public void BringIn(string panel)
    {
        Console.WriteLine("[panel " + name + "] " + panel);
    }

    public void BringIn(int panel)
    {
        BringIn(panel.ToString());
    }

    public void Dismiss()
    {
    }
}

/// <summary>
/// Keeps its items in order; AddItem puts an item under the list and numbers it.
/// </summary>
public class UIScrollList : MonoBehaviour
{
    public enum ORIENTATION
    {
        HORIZONTAL,
        VERTICAL
    }

    public enum DIRECTION
    {
        NORMAL
    }

    public delegate void ItemSnappedDelegate(IUIListObject item);

    public ORIENTATION orientation;
    public DIRECTION direction;
    public float itemSpacing;
    public float extraEndSpacing;
    public Camera renderCamera;

    protected List<IUIListObject> items = new List<IUIListObject>();
    protected List<IUIListObject> newItems = new List<IUIListObject>();
    protected IUIListObject snappedItem;
    protected ItemSnappedDelegate itemSnappedDel;
    protected EZAnimation.Interpolator autoScrollInterpolator;
    protected bool itemsInserted;
    protected bool doItemEasing;
    protected bool autoScrolling;
    protected bool isScrolling;
    protected float autoScrollPos;
    protected float autoScrollStart;
    protected float autoScrollDelta;
    protected float autoScrollDuration;
    protected float autoScrollTime;
    protected float scrollPos;
    protected float scrollDelta;
    protected float amtOfPlay;

    public int Count
    {
        get { return items.Count; }
    }

    public float ScrollPosition
    {
        get { return scrollPos; }
        set { scrollPos = value; }
    }

    protected virtual void Start()
    {
    }

    public virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    public void SetupCameraAndSizes()
    {
    }

    public void AddItem(GameObject itemObject)
    {
        AddItem((IUIListObject)itemObject.GetComponent(typeof(IUIListObject)));
    }

    public void AddItem(IUIListObject item)
    {
        item.transform.parent = transform;
        item.Index = items.Count;
        items.Add(item);
        newItems.Add(item);
    }

    /// <summary>
    /// Empties the list, destroying the items' objects when destroy is true.
    /// </summary>
    public void ClearList(bool destroy)
    {
        if (destroy)
        {
            foreach (IUIListObject item in items)
            {
                Destroy(item.gameObject);
            }
        }
        items.Clear();
        newItems.Clear();
    }

    public void ScrollListTo(float pos)
    {
        scrollPos = pos;
    }

    public void PositionItems()
    {
        newItems.Clear();
    }

    public void RepositionItems()
    {
        newItems.Clear();
    }

    protected void PositionNewItems()
    {
        newItems.Clear();
    }

    public virtual void ScrollToItem(IUIListObject item, float scrollTime, EZAnimation.EASING_TYPE easing)
    {
        snappedItem = item;
    }

    /// <summary>
    /// Scrolls to the item at index, printing "[scroll name] item index"; an index outside the
    /// list neither moves it nor throws.
    /// </summary>
    public void ScrollToItem(int index, float scrollTime, EZAnimation.EASING_TYPE easing = EZAnimation.EASING_TYPE.ExponentialOut)
    {
        if (index < 0 || index >= items.Count)
        {
            return;
        }
        Console.WriteLine("[scroll " + name + "] item " + index);
        ScrollToItem(items[index], scrollTime, easing);
    }
}
