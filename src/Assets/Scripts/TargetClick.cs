/*
 * Handles a click on a card by asking the server, through the local player's manager, to report
 * the target. Clicks on cards this client owns go to the self path; any other card goes to the
 * path that messages the card's owner.
 */
using UnityEngine;
using Mirror;
public class TargetClick : NetworkBehaviour
{
    private PlayerManager playerManager;
    public void OnTargetClick()
    {
        playerManager = NetworkClient.connection.identity.GetComponent<PlayerManager>();

        if(hasAuthority)
        {
            playerManager.CmdTargetSelfCard(this.gameObject);
        }
        else
        {
            playerManager.CmdTargetOtherCard(this.gameObject);
        }
    }
}
