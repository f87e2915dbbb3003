/*
 * Extends the scroll list so that scrolling to an item centres it when an odd number of items is
 * visible. With an even count, it centres the gap beside the item instead. ScrollToItem first
 * positions pending items, then starts auto-scrolling toward the position from GetPosition.
 */
using UnityEngine;
using System;

public class UIScrollListExtended : UIScrollList
{

	public int visibleItemsCount = 3;
	public int HalfOfVisibleItemsCount {get; private set;}
	
	protected override void Start()
	{
		base.Start();
		// Half the visible count, rounded down: 3 gives 1 and 4 gives 2. It stays 0 until Start
		// runs.
		HalfOfVisibleItemsCount = Mathf.FloorToInt(visibleItemsCount/2f);
	}

	public override void ScrollToItem(IUIListObject item, float scrollTime, EZAnimation.EASING_TYPE easing)
	{
		snappedItem = item;
		
		// Pending items are positioned before the target is read, because GetPosition uses the
		// items' local positions.
		if (newItems.Count > 0) {
			if (itemsInserted || doItemEasing) {
				RepositionItems();
			} else {
				PositionNewItems();
			}
			
			itemsInserted = false;
			newItems.Clear();
		}
		
		autoScrollPos = GetPosition(item);
			
		autoScrollInterpolator = EZAnimation.GetInterpolator(easing);
		autoScrollStart = scrollPos;
		autoScrollDelta = autoScrollPos - scrollPos;
		autoScrollDuration = scrollTime;
		autoScrollTime = 0;
		autoScrolling = true;
		
		// Resets the manual scroll state so it does not compete with the auto-scroll.
		scrollDelta = 0;
		isScrolling = false;
		
		if (itemSnappedDel != null) {
			itemSnappedDel(snappedItem);
		}
	}
	
	/// <summary>
	/// Converts an item's local offset into a 0 to 1 fraction of amtOfPlay, with the sign set by
	/// orientation and direction; for example, x = 150 with amtOfPlay 600 gives 0.25.
	/// </summary>
	private float GetAutoScrollPos(IUIListObject item)
	{
		float autoScrollPos;
        if (orientation == ORIENTATION.HORIZONTAL)
        {
            if (direction == DIRECTION.NORMAL)
            {
                autoScrollPos = Mathf.Clamp01(item.transform.localPosition.x / amtOfPlay);
            }
            else
            {
                autoScrollPos = Mathf.Clamp01(-item.transform.localPosition.x / amtOfPlay);
            }
        }
        else if (direction == DIRECTION.NORMAL)
        {
            autoScrollPos = Mathf.Clamp01(-item.transform.localPosition.y / amtOfPlay);
        }
        else
        {
            autoScrollPos = Mathf.Clamp01(item.transform.localPosition.y / amtOfPlay);
        }
	    return autoScrollPos;
	}

    private float GetPosition(IUIListObject item)
    {
        float autoScrollPos;
        
        // With an odd visible count, or a single item, the chosen item can sit in the centre slot
        // by itself.
        if (visibleItemsCount%2 != 0 || Count < 2)
        {
            autoScrollPos = GetAutoScrollPos(item);
        }else
        {
            // With 4 visible (half 2) and 10 items: index 1 becomes items[1] paired with items[0],
            // index 5 pairs items[5] with items[4], and index 8 becomes items[9] paired with
            // items[8].
            if (item.Index <= HalfOfVisibleItemsCount)
            {
                item = items[1];
            }else if (item.Index >= Count - HalfOfVisibleItemsCount)
            {
                item = items[Count - 1];
            }
            

            // items[item.Index - 1] requires Index >= 1, which the substitutions above ensure for
            // two or more items.
            autoScrollPos = (GetAutoScrollPos(item) + GetAutoScrollPos(items[item.Index - 1]))/2;
        }
        
        return autoScrollPos;
    }
}
