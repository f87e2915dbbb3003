/// <summary>
/// Receives the powers picked in its power views.
/// </summary>
public interface IPowerController
{
    IPower SelectedPower { get; }

    void UsePower(IPower power, ContextData data);
}
