/*
 * Checks the game scripts through the same Scene the console program uses. xUnit makes a new
 * instance per test, so each test gets a fresh Scene, whose constructor resets the shared static
 * objects and connection. Console output goes to a StringWriter so lines logged through Debug.Log
 * can be asserted. Cards are picked from scene.Cards(), in board order and then arrival order.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Mirror;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests
{
    Scene scene = new Scene();
    StringWriter log = new StringWriter();

    public GameTests()
    {
        Console.SetOut(log);
    }

    static string Shown(GameObject _Card, int _Child = 0)
    {
        // Child 0 is the name line, as the legend test compares it with CardName.
        return _Card.transform.GetChild(_Child).GetComponent<TMP_Text>().text;
    }

    static string Parent(GameObject _Card)
    {
        return _Card.transform.parent.gameObject.name;
    }

    void HostAndDraw(int _Clicks)
    {
        scene.Menu.StartHost();
        for (int i = 0; i < _Clicks; i++)
        {
            scene.Draw.OnClick();
        }
    }

    [Fact]
    public void MenuPanelsOpenAndClose()
    {
        scene.Menu.OpenLAN();
        Assert.True(scene.LANCanvas.activeSelf && !scene.MainCanvas.activeSelf);
        scene.Menu.CloseLAN();
        Assert.True(!scene.LANCanvas.activeSelf && scene.MainCanvas.activeSelf);
        scene.Menu.OpenNetwork();
        Assert.True(scene.OnlineCanvas.activeSelf && !scene.MainCanvas.activeSelf);
        scene.Menu.CloseNetwork();
        Assert.True(!scene.OnlineCanvas.activeSelf && scene.MainCanvas.activeSelf);
    }

    [Fact]
    public void HostSpawnsAnOwnedPlayerThatFindsItsZones()
    {
        scene.Menu.StartHost();
        var player = NetworkClient.connection.identity.GetComponent<PlayerManager>();
        Assert.True(player.hasAuthority);
        Assert.Same(GameObject.Find("PlayerHand"), typeof(PlayerManager).GetField("Hand", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(player));
    }

    [Fact]
    public void DrawDealsFiveDifferentLegendsShowingTheirData()
    {
        HostAndDraw(1);
        var cards = scene.Cards();
        Assert.Equal(5, cards.Select(c => Shown(c)).Distinct().Count());
        Assert.All(cards, c => Assert.Equal("PlayerHand", Parent(c)));
        Assert.All(cards, c => Assert.Equal(c.GetComponent<SetLegend>().GetLegend.CardName, Shown(c)));
    }

    [Fact]
    public void DrawDealsFiveThenFourThenTwoUntilTheDeckIsEmpty()
    {
        scene.Menu.StartHost();
        // Card totals per click: 5, then 4 more, then 2 more three times to 15; the sixth click
        // adds none once the deck is spent.
        var counts = Enumerable.Range(0, 6).Select(i => { scene.Draw.OnClick(); return scene.Cards().Count; }).ToArray();
        Assert.Equal(new[] { 5, 9, 11, 13, 15, 15 }, counts);
    }

    [Fact]
    public void PlayMovesCardsToTheZoneDroppedOn()
    {
        HostAndDraw(2);
        // After two draws, cards[0] is the first card of the first draw and cards[5] the first of
        // the second; the target test shows they are a Legend and a PowerPool.
        var cards = scene.Cards();
        scene.Play(cards[0], "FrontDropZone");
        scene.Play(cards[5], "BackDropZone");
        Assert.Equal("FrontDropZone", Parent(cards[0]));
        Assert.Equal("BackDropZone", Parent(cards[5]));
    }

    [Fact]
    public void CardDroppedOutsideOrOntoAFullZoneGoesBack()
    {
        HostAndDraw(1);
        var cards = scene.Cards();
        // An unmatched zone name, then four cards onto a zone that holds three: the first and the
        // fourth card both end back in PlayerHand.
        scene.Play(cards[0], "nowhere");
        for (int i = 1; i < 5; i++)
        {
            scene.Play(cards[i], "FrontDropZone");
        }
        Assert.Equal("PlayerHand", Parent(cards[0]));
        Assert.Equal("PlayerHand", Parent(cards[4]));
        Assert.Equal(3, GameObject.Find("FrontDropZone").transform.childCount);
    }

    [Fact]
    public void TargetLogsTheCardsName()
    {
        HostAndDraw(2);
        var cards = scene.Cards();
        cards[0].GetComponent<TargetClick>().OnTargetClick();
        cards[5].GetComponent<TargetClick>().OnTargetClick();
        Assert.Contains("Target Legend is " + Shown(cards[0]), log.ToString());
        Assert.Contains("Target PowerPool is " + Shown(cards[5]), log.ToString());
    }

    [Fact]
    public void ZoomCopiesTheCardOntoTheZoomCard()
    {
        HostAndDraw(2);
        var cards = scene.Cards();
        var legend = cards[0].GetComponent<SetLegend>().GetLegend;
        cards[0].GetComponent<SetLegend>().ZoomInfo(scene.ZoomLegend);
        cards[5].GetComponent<SetPowerPool>().ZoomInfo(scene.ZoomPowerPool);
        Assert.Equal(legend.CardName, Shown(scene.ZoomLegend));
        // Health shows two digits, so 7 reads "Health: 07".
        Assert.Equal("Health: " + legend.Health.ToString("D2"), Shown(scene.ZoomLegend, 9));
        Assert.Equal(legend.CharacterImage, scene.ZoomLegend.transform.GetChild(10).GetComponent<Image>().sprite.name);
        Assert.Equal(legend.CardColor, scene.ZoomLegend.transform.GetChild(11).GetComponent<Image>().color);
        Assert.Equal(cards[5].GetComponent<SetPowerPool>().GetPowerPool.Description, Shown(scene.ZoomPowerPool, 1));
    }

    [Fact]
    public void JoinedPlayersCardsShowAsTheEnemys()
    {
        // Host and joining client share this process: the client's deal puts its cards in
        // EnemyHand, the local player's Play can't move them, and the opponent's PlayCard with
        // "Front" sends one to EnemyFrontDropZone.
        scene.Menu.StartHost();
        scene.Menu.StartClient();
        scene.Opponent.CmdDealCards();
        var enemy = scene.Cards();
        Assert.All(enemy, c => Assert.Equal("EnemyHand", Parent(c)));
        scene.Play(enemy[0], "FrontDropZone");
        Assert.Equal("EnemyHand", Parent(enemy[0]));
        scene.Opponent.PlayCard(enemy[0], "Front");
        Assert.Equal("EnemyFrontDropZone", Parent(enemy[0]));
        enemy[0].GetComponent<TargetClick>().OnTargetClick();
        Assert.Contains("Target Legend is " + Shown(enemy[0]), log.ToString());
    }

    [Fact]
    public void JoinWithNoHostAddsNoPlayer()
    {
        // With no host running, joining only logs and adds no player.
        scene.Menu.StartClient();
        Assert.Null(scene.Opponent);
        Assert.Contains("No host found", log.ToString());
    }

    [Fact]
    public void FindHostOnlineJoinsTheAdvertisedHost()
    {
        // Only StartHostOnline advertises a host for FindHostOnline to join; the last test shows
        // that plain StartHost does not.
        scene.Menu.StartHostOnline();
        scene.Menu.FindHostOnline();
        Assert.NotNull(scene.Opponent);
    }

    [Fact]
    public void FindHostOnlineJoinsNothingWhenNoHostIsAdvertised()
    {
        scene.Menu.StartHost();
        scene.Menu.FindHostOnline();
        Assert.Null(scene.Opponent);
    }
}
