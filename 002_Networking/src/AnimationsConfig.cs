using System.Collections.Generic;

/// <summary>
/// Animation resource paths by animation name.
/// </summary>
public class AnimationsConfig : Dictionary<string, string>
{
}
