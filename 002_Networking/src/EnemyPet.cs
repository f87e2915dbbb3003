/*
 * A Pet that also carries a settable user ID string.
 */
using System;

public class EnemyPet : Pet
{
    public EnemyPet(string name, Genom genom)
        : base(name, genom)
    {
    }

    public String UserID { get; set; }
}
