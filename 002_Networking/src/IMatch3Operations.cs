using System;

/// <summary>
/// What a match-3 game does with the player's moves: the lab applies them at once, the battle
/// sends them to the server.
/// </summary>
public interface IMatch3Operations : IDisposable
{
    void CollectObjects(Point first, Point second);

    void RequestNewGrid();

    void SendMessage(string message);

    void UsePower(IPower power, ContextData context);
}
