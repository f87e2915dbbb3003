/// <summary>
/// The name is the context key of a condition's parameters.
/// </summary>
public enum ConditionsEntityKey
{
    Pet
}
