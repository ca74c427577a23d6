/*
 * Holds one player's deck on the server, deals cards to that player and relays card moves and
 * target clicks between clients. OnStartServer builds the deck and card pools. CmdDealCards picks
 * how many cards to deal, and DealCards spawns them owned by this player. RpcShowCard then places
 * each card in the hand or zone for the owner, and in the enemy areas for everyone else.
 * OnStartClient must have found those scene objects before any placement runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Mirror;
public class PlayerManager : NetworkBehaviour
{ 

    /// <summary>
    /// Per-player pools of card data to draw from; each player's manager loads its own copies.
    /// </summary>
    List<LegendData> LegendPool = new List<LegendData>();
    List<PowerPoolData> PowerPoolPool = new List<PowerPoolData>();
	/// <summary>
	/// Prefabs in dealing order; DealCards always takes index 0, so the five legends come out
	/// before any power pool card.
	/// </summary>
	List<GameObject> Deck = new List<GameObject>();
    [Header("Card PreFabs")]
    [SerializeField] private GameObject Legend;
    [SerializeField] private GameObject PowerPool;

    private int LegendCards = 5;
    private int PowerPoolCards = 10;
	private int FirstDraw = 4;
	private int Draw = 2;
    GameObject Hand;
    GameObject EnemyHand;
    GameObject EnemyFront;
    GameObject EnemyBack;

    GameObject PlayerFront;
    GameObject PlayerBack;
    /// <summary>
    /// Builds the deck with 5 legend prefabs followed by 10 power pool prefabs, 15 in all.
    /// </summary>
    [Server]
    public override void OnStartServer()
    {
        base.OnStartServer();
        for(int i = 0; i < LegendCards; i++)
        {
            Deck.Add(Legend);
        }
        for(int i = 0; i < PowerPoolCards; i++)
        {
            Deck.Add(PowerPool);
        }

        // Loads every asset in the folder; the `as` cast stores null for any asset that is not the
        // expected type.
        var loadedLegend = Resources.LoadAll("Scriptable/Legend");
        var loadedPowerPool = Resources.LoadAll("Scriptable/PowerPool");

        for (int i = 0; i < loadedLegend.Length; i++)
        {
            LegendPool.Add(loadedLegend[i] as LegendData);
        }

        for (int i = 0; i < loadedPowerPool.Length; i++)
        {
            PowerPoolPool.Add(loadedPowerPool[i] as PowerPoolData);
        }
    }
    [Command]
    void CmdPlayCard(GameObject _Card, string _Zone)
    {
        if(_Card == null)
        {
            return;
        }
        NetworkIdentity cardIdentity = _Card.GetComponent<NetworkIdentity>();
        // Only the client that owns the card may play it; anything else is silently ignored.
        if(cardIdentity == null || cardIdentity.connectionToClient != connectionToClient)
        {
            return;
        }
        RpcShowCard(_Card, "Played", _Zone);
    }

    [Command]
    public void CmdDealCards()
    {
		// Trace from a full deck of 15: the first call deals 5, leaving 10. The second call
		// matches 7 to 10 and deals 4, leaving 6. Later calls deal 2 at a time, leaving 4, then 2,
		// then 0. With one card or none left, nothing is dealt.
		if(Deck.Count >= (PowerPoolCards + LegendCards))
		{
			DealCards(LegendCards);
		}
		else if(Deck.Count <= PowerPoolCards && Deck.Count > PowerPoolCards - FirstDraw)
		{
			DealCards(FirstDraw);
		}
		else if(Deck.Count >= Draw)
		{
			DealCards(Draw);
		}
    }

    /// <summary>
    /// A TargetRpc without a connection argument goes to this player object's owner, who is the
    /// client that clicked.
    /// </summary>
    [Command]
    public void CmdTargetSelfCard(GameObject _Target)
    {
        TargetSelfCard(_Target);
    }

    /// <summary>
    /// Sends the message to the client that owns the clicked card, so the log appears on that
    /// client rather than on the clicker.
    /// </summary>
    [Command]
    public void CmdTargetOtherCard(GameObject _Target)
    {
        NetworkIdentity targetIdentity = _Target.GetComponent<NetworkIdentity>();
        TargetOtherCard(targetIdentity.connectionToClient, _Target);
    }

    /// <summary>
    /// Runs on every client's copy of this player's manager. hasAuthority is true only on the
    /// client owning this player, so the same card lands in Hand there and in EnemyHand elsewhere.
    /// Any zone other than "Front" goes to the back row.
    /// </summary>
    [ClientRpc]
    void RpcShowCard(GameObject _Card, string type, string _Zone)
    {
        if(type == "Dealt")
        {
            if(hasAuthority)
            {
                _Card.transform.SetParent(Hand.transform, false);
            }
            else
            {
                _Card.transform.SetParent(EnemyHand.transform, false);
            }
        }
        else if(type == "Played")
        {
            if(hasAuthority)
            {
                if(_Zone == "Front")
                {
                    _Card.transform.SetParent(PlayerFront.transform, false);
                }
                else
                {
                    _Card.transform.SetParent(PlayerBack.transform, false);
                }
            }
            else
            {
                if(_Zone == "Front")
                {
                    _Card.transform.SetParent(EnemyFront.transform, false);
                }
                else
                {
                    _Card.transform.SetParent(EnemyBack.transform, false);
                }
            }
        }
    }

    /// <summary>
    /// The tag decides which component to read; anything not tagged Legend is treated as a power
    /// pool card.
    /// </summary>
    [TargetRpc]
    void TargetSelfCard(GameObject _Target)
    {
        if(_Target.tag == "Legend")
        {
            Debug.Log("Target Legend is "+ _Target.GetComponent<SetLegend>().GetLegend.CardName);
        }
        else
        {
            Debug.Log("Target PowerPool is "+ _Target.GetComponent<SetPowerPool>().GetPowerPool.CardName);
        }
    }

    [TargetRpc]
    void TargetOtherCard(NetworkConnection _TargetConnection, GameObject _Target)
    {
        if(_Target.tag == "Legend")
        {
            Debug.Log("Target Legend is "+ _Target.GetComponent<SetLegend>().GetLegend.CardName);
        }
        else
        {
            Debug.Log("Target PowerPool is "+ _Target.GetComponent<SetPowerPool>().GetPowerPool.CardName);
        }
    }

    public void PlayCard(GameObject _Card, string _Zone)
    {
		CmdPlayCard(_Card, _Zone);
    }

    /// <summary>
    /// Caches the scene areas by name; RpcShowCard needs these before it can place any card.
    /// </summary>
    public override void OnStartClient()
    {
        base.OnStartClient();
        Hand = GameObject.Find("PlayerHand");
        EnemyFront = GameObject.Find("EnemyFrontDropZone");
        EnemyBack = GameObject.Find("EnemyBackDropZone");
        PlayerFront = GameObject.Find("FrontDropZone");
        PlayerBack = GameObject.Find("BackDropZone");
        EnemyHand = GameObject.Find("EnemyHand");
    }

    /// <summary>
    /// SetCard runs before Spawn so the synced card data goes out with the spawn. Spawning with
    /// connectionToClient gives the player ownership, which DragDrop and TargetClick check. The
    /// amount must not exceed Deck.Count; CmdDealCards ensures this.
    /// </summary>
    void DealCards(int _Amount)
    {
        for(int i = 0; i < _Amount; i++)
        {
            GameObject Card = Instantiate(Deck[0], Vector2.zero, Quaternion.identity);
            SetCard(Card);

            Deck.Remove(Deck[0]);
            NetworkServer.Spawn(Card, connectionToClient);

            RpcShowCard(Card, "Dealt", "Hand");
        }
    }

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the index is always valid for a
    /// non-empty pool. Legends are removed once dealt, so a player never gets the same legend
    /// twice, and at least 5 legend assets are needed. Power pool data is not removed and can
    /// repeat.
    /// </summary>
    void SetCard(GameObject _Card)
    {
		if(_Card.tag == "Legend")
		{
			int RandomCard = Random.Range(0, LegendPool.Count);
			_Card.GetComponent<SetLegend>().SetCard(LegendPool[RandomCard]);

            LegendPool.RemoveAt(RandomCard);
		}
		else
		{
			int RandomCard = Random.Range(0, PowerPoolPool.Count);
			_Card.GetComponent<SetPowerPool>().SetCard(PowerPoolPool[RandomCard]);
		}
    }
}
