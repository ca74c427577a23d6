/*
 * Shows a power pool card's name, description and image. The server fills the synced field through
 * SetCard before spawning, and clients redraw through the SetStats hook when the value arrives.
 * ZoomInfo copies the data onto an enlarged card.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Mirror;

public class SetPowerPool : NetworkBehaviour
{
    /// <summary>
    /// A server-side change is sent to clients, where the hook redraws the labels from the new
    /// asset.
    /// </summary>
    [SyncVar(hook = "SetStats")]
    PowerPoolData PowerPoolData;
    [SerializeField] TMP_Text Name;
    [SerializeField] TMP_Text Description;
    [SerializeField] Image Portrait;
    
	public PowerPoolData GetPowerPool
    {
        get { return PowerPoolData; }
    }
     
     /// <summary>
     /// Sets the synced field first so the value goes out on spawn, then draws the local labels
     /// directly.
     /// </summary>
     public void SetCard(PowerPoolData _PowerPoolData)
     {
         PowerPoolData = _PowerPoolData;
         Name.text = PowerPoolData.CardName;
         Description.text = PowerPoolData.Description;
         // The image name is looked up under a PowerPoolImage folder in Resources; if nothing
         // matches, the portrait gets a null sprite.
         Portrait.sprite = Resources.Load<Sprite>("PowerPoolImage/" + PowerPoolData.CardImage);
     }
     /// <summary>
     /// Writes only the labels of the SetPowerPool on _ZoomCard; that card's own PowerPoolData
     /// field is left unchanged.
     /// </summary>
     public void ZoomInfo(GameObject _ZoomCard)
     {
        var data = this.PowerPoolData;
        var ZoomData = _ZoomCard.GetComponent<SetPowerPool>();
        
        ZoomData.Name.text = data.CardName;
        ZoomData.Description.text = data.Description;
        ZoomData.Portrait.sprite = Resources.Load<Sprite>("PowerPoolImage/" + data.CardImage);
     }
         //This is an SyncVar that get called whenever the PowerPoolData variable change 
     void SetStats(PowerPoolData _old, PowerPoolData _new)
     {
        // Uses the same formats as SetCard, so server and client copies match.
        Name.text = _new.CardName;
        Description.text = _new.Description;
        Portrait.sprite = Resources.Load<Sprite>("PowerPoolImage/" + _new.CardImage);
     }
}
