/*
 * Unity component that asks LabStrategy for the top players and re-raises its static reply event
 * as an instance event. It listens only while enabled, so a reply arriving while it is disabled is
 * not forwarded.
 */
using System;
using renbeMex.iPet.Client.Networking;
using UnityEngine;

public class TopTenController : MonoBehaviour
{
    public event EventHandler<TopPlayersReceivedEventArgs> TopPlayersReceived;

    protected void OnEnable()
    {
        LabStrategy.TopPlayersReceived += LabStrategy_TopPlayersReceived;
    }

    protected void OnDisable()
    {
        LabStrategy.TopPlayersReceived -= LabStrategy_TopPlayersReceived;
    }

    private void LabStrategy_TopPlayersReceived(object sender, TopPlayersReceivedEventArgs e)
    {
        OnTopPlayersReceived(e);
    }

    public void GetTopPlayers()
    {
        PhotonServer.Instance.GetStrategy<LabStrategy>().GetTopPlayers();
    }

    private void OnTopPlayersReceived(TopPlayersReceivedEventArgs args)
    {
        if (TopPlayersReceived != null)
        {
            TopPlayersReceived(this, args);
        }
    }
}
