/*
 * Networking state reporting the Synchronized type; all handling comes from the State base class.
 */
using ExitGames.Client.Photon;

using renbeMex.iPet.Client.Networking;
public class SynchronizedState : State
{
    public SynchronizedState(PhotonServer photonServer) : base(photonServer) { }

    public override StateType StateType
    {
        get { return StateType.Synchronized; }
    }
}
