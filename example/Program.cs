/*
 * Runs the card game's menu, network and card scripts from the console with no engine. Scene
 * builds the player prefab with template cards, the network manager, the menu with its three
 * canvases, six board zones and two zoom cards, and fills private script fields by reflection.
 * Each input line goes to Run, which picks an action and, for card commands, a card by the number
 * Print last showed. An exception from a command is printed and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Mirror;
using Mirror.Discovery;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

var scene = new Scene();
scene.Print();
for (var line = Console.ReadLine(); line != null; line = Console.ReadLine())
{
    try
    {
        scene.Run(line);
    }
    catch (Exception e)
    {
        // GetBaseException unwraps the TargetInvocationException that reflection calls such as
        // SendMessage raise, so the script's own message is shown.
        Console.WriteLine(e.GetBaseException().Message);
    }
    scene.Print();
}

public class Scene
{
    public GameObject MainCanvas, LANCanvas, OnlineCanvas, ZoomLegend, ZoomPowerPool;
    public GameObject[] Board;
    public MainMenu Menu;
    public DrawCard Draw;

    public Scene()
    {
        // Objects, the client connection and the advertised host are static, so they are reset
        // here; otherwise a new Scene, as each test makes, would still see the last one's objects
        // and host.
        GameObject.All.Clear();
        NetworkClient.connection = null;
        NetworkDiscovery.Advertised = null;
        var player = new GameObject("Player");
        player.AddComponent<NetworkIdentity>();
        var playerManager = player.AddComponent<PlayerManager>();
        Set(playerManager, "Legend", Card("Legend", typeof(SetLegend)));
        Set(playerManager, "PowerPool", Card("PowerPool", typeof(SetPowerPool)));
        var network = new GameObject("NetworkManager");
        network.AddComponent<NetworkManager>().playerPrefab = player;
        network.AddComponent<NetworkDiscovery>();
        Menu = new GameObject("Menu").AddComponent<MainMenu>();
        // The canvases are put in the menu's private fields before Awake is sent, so Awake can
        // read them.
        Set(Menu, "MainCanvas", MainCanvas = new GameObject("MainCanvas"));
        Set(Menu, "LANCanvas", LANCanvas = new GameObject("LANCanvas"));
        Set(Menu, "OnlineCanvas", OnlineCanvas = new GameObject("OnlineCanvas"));
        LANCanvas.SetActive(false);
        OnlineCanvas.SetActive(false);
        Menu.gameObject.SendMessage("Awake");
        new GameObject("MainCanvas");
        // Board order is the card numbering order shared by Cards, Print and Run; only the four
        // drop zones are tagged Player.
        Board = new[] { "EnemyHand", "EnemyBackDropZone", "EnemyFrontDropZone", "FrontDropZone", "BackDropZone", "PlayerHand" }.Select(n => new GameObject(n) { tag = n.EndsWith("DropZone") ? "Player" : null }).ToArray();
        Draw = new GameObject("Draw").AddComponent<DrawCard>();
        ZoomLegend = Card("Legend", typeof(SetLegend));
        ZoomPowerPool = Card("PowerPool", typeof(SetPowerPool));
    }

    /// <summary>
    /// The last PlayerManager whose connection is set but is not the local client's, that is the
    /// player a join added; null before any join.
    /// </summary>
    public PlayerManager Opponent => GameObject.All.Select(g => g.GetComponent<PlayerManager>()).LastOrDefault(p => p?.connectionToClient != null && !p.hasAuthority);

    public List<GameObject> Cards()
    {
        return Board.SelectMany(z => z.transform.children.Select(c => c.gameObject)).ToList();
    }

    public void Run(string _Line)
    {
        // Four empty words are appended so words[1] to words[3] always exist; an empty line gives
        // command "" and reaches default.
        var words = _Line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Concat(new[] { "", "", "", "" }).ToArray();
        var command = words[0] == "opponent" ? words[0] + " " + words[1] : words[0];
        // The card number follows the command and is 1-based; a missing or non-numeric number
        // gives index -1 and a null card. For "opponent play 2 Front" the number is words[2],
        // giving index 1, and the zone is words[3].
        var card = Cards().ElementAtOrDefault((int.TryParse(words[command.Split(' ').Length], out var number) ? number : 0) - 1);
        switch (command)
        {
            case "lan": Menu.OpenLAN(); break;
            case "online": Menu.OpenNetwork(); break;
            case "back": if (LANCanvas.activeSelf) Menu.CloseLAN(); else Menu.CloseNetwork(); break;
            case "host": Menu.StartHost(); break;
            case "join": Menu.StartClient(); break;
            case "hostonline": Menu.StartHostOnline(); break;
            case "find": Menu.FindHostOnline(); break;
            case "draw": Draw.OnClick(); break;
            case "opponent draw": Opponent.CmdDealCards(); break;
            case "play" when card != null: Play(card, words[2]); break;
            case "target" when card != null: card.GetComponent<TargetClick>().OnTargetClick(); break;
            case "zoom" when card != null: Zoom(card); break;
            case "opponent play" when card != null: Opponent.PlayCard(card, words[3]); break;
            default: Console.WriteLine("Unknown command or card: " + _Line); break;
        }
    }

    public void Play(GameObject _Card, string _Zone)
    {
        // Replays a drag as messages: begin, one Update, leave any collision, enter the named
        // zone, end. A name Find doesn't match, or an inactive zone, gets no enter message.
        var drag = _Card.GetComponent<DragDrop>();
        drag.BeginDrag();
        _Card.SendMessage("Update");
        _Card.SendMessage("OnCollisionExit2D", new Collision2D());
        var zone = GameObject.Find(_Zone);
        if (zone != null)
        {
            _Card.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = zone });
        }
        drag.EndDrag();
    }

    public void Zoom(GameObject _Card)
    {
        var legend = _Card.GetComponent<SetLegend>();
        var zoom = legend != null ? ZoomLegend : ZoomPowerPool;
        if (legend != null)
        {
            legend.ZoomInfo(zoom);
        }
        else
        {
            _Card.GetComponent<SetPowerPool>().ZoomInfo(zoom);
        }
        // Image children print their sprite name, or their color when the sprite is null; any
        // other child is read as text.
        foreach (var child in zoom.transform.children)
        {
            var image = child.GetComponent<Image>();
            Console.WriteLine(child.gameObject.name + ": " + (image == null ? child.GetComponent<TMP_Text>().text : image.sprite?.name ?? image.color.ToString()));
        }
    }

    public void Print()
    {
        Console.WriteLine("Panel: " + string.Join(", ", new[] { MainCanvas, LANCanvas, OnlineCanvas }.Where(c => c.activeSelf).Select(c => c.name)));
        var number = 0;
        foreach (var zone in Board)
        {
            // Numbers run on across zones in Board order, matching Cards: five cards in EnemyHand
            // are 1 to 5, and the next zone's first card is 6.
            Console.WriteLine(zone.name + ":" + string.Concat(zone.transform.children.Select(c => " " + ++number + " " + c.GetChild(0).GetComponent<TMP_Text>().text)));
        }
    }

    static GameObject Card(string _Tag, Type _Script)
    {
        // One child per private Component field of the script, named after the field and assigned
        // to it, in the order GetFields returns; child indices such as GetChild(9) rely on that
        // order.
        var card = new GameObject(_Tag) { tag = _Tag };
        card.AddComponent<NetworkIdentity>();
        var script = card.AddComponent(_Script);
        foreach (var field in _Script.GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => typeof(Component).IsAssignableFrom(f.FieldType)))
        {
            var child = new GameObject(field.Name);
            child.transform.SetParent(card.transform, false);
            field.SetValue(script, child.AddComponent(field.FieldType));
        }
        card.AddComponent<DragDrop>();
        card.AddComponent<TargetClick>();
        return card;
    }

    static void Set(object _Target, string _Field, object _Value)
    {
        // GetField gives null for a missing field, so a wrong name throws NullReferenceException
        // here.
        _Target.GetType().GetField(_Field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(_Target, _Value);
    }
}
