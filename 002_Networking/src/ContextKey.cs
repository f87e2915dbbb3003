using renbeMex.iPet.Common;

/// <summary>
/// Keys of the skill context data.
/// </summary>
public static class ContextKey
{
    public const string Point = ContextDataKeys.Point;
}
