/*
 * Button handler that finds the local player's manager and asks the server to deal; the server
 * decides how many cards.
 */
using UnityEngine;
using Mirror;
public class DrawCard : NetworkBehaviour
{
    private PlayerManager playerManager;
    public void OnClick()
    {
        playerManager = NetworkClient.connection.identity.GetComponent<PlayerManager>();
        playerManager.CmdDealCards();
    }
}
