/// <summary>
/// Kinds of animation; the enum defines a single value, Idle.
/// </summary>
public enum AnimationType
{
    Idle
}
