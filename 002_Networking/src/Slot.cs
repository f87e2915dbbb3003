/*
 * Base slot with an index, a lock flag and one item stored in a protected property, which
 * subclasses expose with a narrower type. IsEmpty reflects that item, and the lock flag changes
 * only through Lock and Unlock.
 */
using System;

public class Slot
{
    [Watchable]
    public short Index { get; set; }

    [Watchable]
    public bool IsLocked { get; private set; }

    [Watchable]
    public bool IsEmpty
    {
        get
        {
            return this.ItemInSlot == null;
        }
    }

    protected Item ItemInSlot { get; set; }

    public void Lock()
    {
        this.IsLocked = true;
    }

    public void Unlock()
    {
        this.IsLocked = false;
    }

    /// <summary>
    /// Virtual so subclasses can override it. It empties the item but leaves the lock flag as it
    /// is.
    /// </summary>
    public virtual void ClearSlot()
    {
        this.ItemInSlot = null;
    }
}
