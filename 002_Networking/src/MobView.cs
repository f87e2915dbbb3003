using System;
using UnityEngine;

/// <summary>
/// Contains mob id and name label.
/// </summary>
public class MobView : PackedSprite
{
	/// <summary>
	/// Mob identifier, kept as a string next to its name label.
	/// </summary>
	public String id;
	public SpriteText mobName;
}
