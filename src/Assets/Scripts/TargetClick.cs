using UnityEngine;
using Mirror;
public class TargetClick : NetworkBehaviour
{
    private PlayerManager playerManager;
    public void OnTargetClick()
    {
        var loadedPlayer = NetworkClient.connection.identity;
        playerManager = loadedPlayer.GetComponent<PlayerManager>();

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
