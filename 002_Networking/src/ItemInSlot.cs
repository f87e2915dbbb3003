/*
 * Snapshot of one slot as an item id and slot index, plus a processed flag; a null or empty ID
 * marks an empty slot. Equals and GetHashCode use all three fields together, which keeps hash
 * codes consistent with Equals when these objects are used as dictionary keys.
 */
using System;
using System.Xml.Serialization;

public class ItemInSlot
{
    public string ID { get; set; }

    public int Index { get; set; }

    public bool Proccesed { get; set; }

    public bool IsEmpty
    {
        get
        {
            return string.IsNullOrEmpty(this.ID);
        }
    }

    public bool Equals(ItemInSlot other)
    {
        if (ReferenceEquals(null, other))
        {
            return false;
        }
        if (ReferenceEquals(this, other))
        {
            return true;
        }
        return Equals(other.ID, ID) && other.Index == Index && other.Proccesed.Equals(Proccesed);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // The exact type check means a subclass instance is never Equals to an ItemInSlot.
        if (obj.GetType() != typeof (ItemInSlot)) return false;
        return Equals((ItemInSlot) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // A null ID hashes as 0. Multiplying by 397 before each XOR mixes the fields, so
            // swapping values between them tends to give a different hash.
            int result = (ID != null ? ID.GetHashCode() : 0);
            result = (result*397) ^ Index;
            result = (result*397) ^ Proccesed.GetHashCode();
            return result;
        }
    }

    public static bool operator == (ItemInSlot a, ItemInSlot b)
    {
        // Two different slots that hold the same item id are == but not Equals; null is == only
        // to null.
        if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return ReferenceEquals(a, b);
        return a.ID == b.ID;
    }

    public static bool operator != (ItemInSlot a, ItemInSlot b)
    {
        // Defined through == so the two operators always agree.
        return !(a == b);
    }
}
