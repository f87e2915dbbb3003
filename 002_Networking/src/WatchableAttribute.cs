/*
 * An attribute for any code element that carries a display name; the parameterless constructor
 * leaves the name empty.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.All)]
public class WatchableAttribute : Attribute
{
    public WatchableAttribute()
    {
        DisplayName = string.Empty;
    }

    public WatchableAttribute(string displayName)
    {
        DisplayName = displayName;
    }

    public string DisplayName { get; private set; }
}
