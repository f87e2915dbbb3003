using System;

/// <summary>
/// Class to store the level up event arguments.
/// </summary>
public class LevelUpEventArgs : EventArgs 
{
	/// <summary>
	/// Carries the new level after a level-up.
	/// </summary>
	public LevelUpEventArgs(int level)
	{
		Level = level;
	}

	/// <summary>
	/// Gets or sets the new level.
	/// </summary>
	/// <value>The new level.</value>
	public int Level {get; set;}
	
}
