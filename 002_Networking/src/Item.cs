/*
 * Abstract base for every item kind, holding id, name, description, prefab, cost, effects and
 * restrictions. Subclasses implement Clone through a chain of protected copy constructors, where
 * each level copies its own properties after calling this one. The Restrictions dictionary is
 * assigned by reference, so an item and its clones share the same instance.
 */
using System;

public abstract class Item : ICloneable, IEntity<string>
{
    public Item()
    {

    }

    public Item(string id, string name, string description, string prefab, string prefabYoung, Money cost, StatsImpact effects, Restriction restrictions)
    {
        this.Id = id;
        this.Name = name;
        this.Description = description;
        this.Prefab = prefab;
        this.Cost = cost;
        this.Effects = effects;
        this.Restrictions = restrictions;
    }

    protected Item(Item other)
    {
        this.Name = other.Name;
        this.Description = other.Description;
        this.Id = other.Id;
        this.Prefab = other.Prefab;
        this.Cost = other.Cost;
        this.Effects = other.Effects;
        this.Restrictions = other.Restrictions;
    }

    abstract public object Clone();

    public string Name { get; set; }

    public string Description { get; set; }

    [Watchable]
    public string Id { get; set; }

    public string Prefab { get; set; }

    public Money Cost { get; set; }

    public StatsImpact Effects { get; set; }

    public Restriction Restrictions { get; set; }
}
