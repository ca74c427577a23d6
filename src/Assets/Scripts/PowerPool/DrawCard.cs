using UnityEngine;
using Mirror;
public class DrawCard : NetworkBehaviour
{
    private PlayerManager pm;
    public void OnClick()
    {
        var loadedPlayer = NetworkClient.connection.identity;
        pm = loadedPlayer.GetComponent<PlayerManager>();
        pm.CmdDealCards();
    }
}
