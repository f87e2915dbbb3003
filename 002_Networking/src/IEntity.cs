/// <summary>
/// Anything with an id and a display name: items, medals, skills and bonuses.
/// </summary>
public interface IEntity<T>
{
    T Id { get; }

    string Name { get; }
}
