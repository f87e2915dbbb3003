/*
 * Item requirements keyed by the names of Restrictions values. Validate fails if the pet's level
 * is below RequiredLevel, or if Alive or Eatable is present with a value of 0. A missing key never
 * causes a failure.
 */
using System.Collections.Generic;

public class Restriction : Dictionary<string, int>
{
    public bool Validate(Pet pet)
    {
        // For example, a RequiredLevel of 5 fails for a level 4 pet and passes for a level 5 pet.
        if (ContainsKey(Restrictions.RequiredLevel.ToString()) && this[Restrictions.RequiredLevel.ToString()] > pet.Level)
        {
            return false;
        }

        if (ContainsKey(Restrictions.Alive.ToString()) && this[Restrictions.Alive.ToString()] == 0)
        {
            return false;
        }

        if (ContainsKey(Restrictions.Eatable.ToString()) && this[Restrictions.Eatable.ToString()] == 0)
        {
            return false;
        }

        return true;
    }
}
