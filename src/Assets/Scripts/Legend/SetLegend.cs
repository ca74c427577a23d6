/*
 * Shows a legend card's data on its text labels, portrait and border. The server calls SetCard
 * before spawning, which fills the synced field and the server's own labels. Clients receive the
 * field through synchronisation, and the SetStats hook redraws their copy. ZoomInfo copies the
 * same data onto a separate enlarged card.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Mirror;

public class SetLegend : NetworkBehaviour
 {
     /// <summary>
     /// A change made on the server is sent to clients, and the hook then runs there with the old
     /// and new assets; every label is rebuilt from the new one.
     /// </summary>
     [SyncVar(hook = "SetStats")]
     LegendData LegendData;
     [SerializeField] TMP_Text Name;
     [SerializeField] TMP_Text SeriesNumber;
     [SerializeField] TMP_Text ATK;
     [SerializeField] TMP_Text RTK;
     [SerializeField] TMP_Text Magic;
     [SerializeField] TMP_Text PDef;
     [SerializeField] TMP_Text MDef;
     [SerializeField] TMP_Text Speed;
     [SerializeField] TMP_Text Stamina;
     [SerializeField] TMP_Text Health;
     [SerializeField] Image Portrait;
     [SerializeField] Image Boarder;

	public LegendData GetLegend
    {
        get { return LegendData; }
    }
     
     /// <summary>
     /// Sets the synced field first, so the value is sent when the object is spawned; it then fills
     /// the local labels directly, because the hook is not what draws this instance.
     /// </summary>
     public void SetCard(LegendData _LegendData)
     {
         LegendData = _LegendData;
         Name.text = LegendData.CardName;
         SeriesNumber.text = LegendData.SeriesNo.ToString();
         ATK.text = LegendData.Atk.ToString();
         RTK.text = LegendData.Rtk.ToString();
         Magic.text = LegendData.Magic.ToString();
         PDef.text = LegendData.PDef.ToString();
         MDef.text = LegendData.MDef.ToString();
         Speed.text = LegendData.Speed.ToString();
         // D2 pads to at least two digits, so 7 shows as "Stamina: 07", while 123 stays "Stamina:
         // 123".
         Stamina.text = "Stamina: "+ LegendData.Stamina.ToString("D2");
         Health.text = "Health: "+ LegendData.Health.ToString("D2");
         // The sprite is looked up by file name under a Resources folder; if no sprite matches,
         // Resources.Load returns null and the portrait is left empty.
         Portrait.sprite = Resources.Load<Sprite>("CharacterImage/" + LegendData.CharacterImage);
         Boarder.color = LegendData.CardColor;
     }
     /// <summary>
     /// Writes this card's data into the labels of the SetLegend on _ZoomCard, which must have that
     /// component. The zoom card's own LegendData field is not changed, so its GetLegend still
     /// returns its previous value.
     /// </summary>
     public void ZoomInfo(GameObject _ZoomCard)
     {
        var data = this.LegendData;
        var ZoomData = _ZoomCard.GetComponent<SetLegend>();

        ZoomData.Name.text = data.CardName;
        ZoomData.SeriesNumber.text = data.SeriesNo.ToString();
        ZoomData.ATK.text = data.Atk.ToString();
        ZoomData.RTK.text = data.Rtk.ToString();
        ZoomData.Magic.text = data.Magic.ToString();
        ZoomData.PDef.text = data.PDef.ToString();
        ZoomData.MDef.text = data.MDef.ToString();
        ZoomData.Speed.text = data.Speed.ToString();
        ZoomData.Stamina.text = "Stamina: "+ data.Stamina.ToString("D2");
        ZoomData.Health.text = "Health: "+ data.Health.ToString("D2");
        ZoomData.Portrait.sprite = Resources.Load<Sprite>("CharacterImage/" + data.CharacterImage);
        ZoomData.Boarder.color = data.CardColor;
     }
     //This is an SyncVar that get called whenever the LegendData variable change 
     void SetStats(LegendData _old, LegendData _new)
     {
        // Rebuilds the labels in the same formats as SetCard, so server and client copies read
        // alike.
        Name.text = _new.CardName;
        SeriesNumber.text = _new.SeriesNo.ToString();
        ATK.text = _new.Atk.ToString();
        RTK.text = _new.Rtk.ToString();
        Magic.text = _new.Magic.ToString();
        PDef.text = _new.PDef.ToString();
        MDef.text = _new.MDef.ToString();
        Speed.text = _new.Speed.ToString();
        Stamina.text = "Stamina: "+ _new.Stamina.ToString("D2");
        Health.text = "Health: "+ _new.Health.ToString("D2");
        Portrait.sprite = Resources.Load<Sprite>("CharacterImage/" + _new.CharacterImage);
        Boarder.color = _new.CardColor;
     }
 }
