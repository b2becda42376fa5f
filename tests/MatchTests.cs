/*
 * Checks the match from the room side: team assignment and the room limit, which client's craft
 * runs scripts, the master's clock, the score and arena display, the HUD, the end of a match and
 * the session's death counting and stream. Tests join through Play.Join or a prepared room. They
 * then change room properties or call session RPCs and read Text components, the room hash or
 * Save_GameValues.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MatchTests
{
    /// <summary>
    /// Throws if no object has that name, since Find then returns null.
    /// </summary>
    static string Text(string name) => Play.Find(name).GetComponent<Text>().text;

    [Fact]
    public void TheFirstPlayerSetsUpTheRoomAndSpawnsAsTeamA()
    {
        // The first player seeds both death counts at 0 and the clock at 0f, a float, and appears
        // as Player_A at (0, 10, -30).
        var craft = Play.Join("Arena");
        Assert.Equal("Arena", PhotonNetwork.room.name);
        Assert.Equal(0, Play.Room["deathsA"]);
        Assert.Equal(0, Play.Room["deathsB"]);
        Assert.Equal(0f, Play.Room["time"]);
        Assert.Equal("Player_A(Clone)", craft.name);
        Assert.Equal(new Vector3(0, 10, -30), craft.transform.position);
    }

    [Fact]
    public void TheSecondPlayerSpawnsAsTeamBAndAFifthIsRefused()
    {
        Scenes.Start();
        // A player already waits in Full, so this client becomes Player_B and sets no clock.
        PhotonNetwork.JoinOther("Full");
        Play.Run("type Full", "click Join", "wait 0.2");
        var craft = Play.Own();
        Assert.Equal("Player_B(Clone)", craft.name);
        Assert.Equal(GameObject.FindGameObjectWithTag("SpawnPoint_B").transform.position, craft.transform.position);
        Assert.Null(Play.Room["time"]);

        Play.Join("Four");
        // Besides this client three more joins succeed; the fifth returns null.
        for (int i = 0; i < 3; i++) Assert.NotNull(PhotonNetwork.JoinOther("Four"));
        Assert.Null(PhotonNetwork.JoinOther("Four"));
    }

    [Fact]
    public void OnlyTheOwnersCraftRunsItsScriptsCameraAndMaterial()
    {
        var own = Play.Join();
        Play.Run("join", "wait 0.1");
        var other = Play.Other();
        Assert.True(own.GetComponent<P_Controller>().enabled && own.GetComponent<TractorBeam>().enabled);
        Assert.True(own.GetComponentInChildren<Camera>().enabled && own.GetComponentInChildren<AudioListener>().enabled);
        Assert.False(other.GetComponent<P_Controller>().enabled || other.GetComponent<TractorBeam>().enabled);
        Assert.False(other.GetComponentInChildren<Camera>().enabled);
        Assert.Same(Scenes.Materials["Own_Craft"], own.GetComponent<Renderer>().sharedMaterial);
        Assert.Same(Scenes.Materials["Craft_B"], other.GetComponent<Renderer>().sharedMaterial);
    }

    [Fact]
    public void TheMasterKeepsTheClockAndEveryChangeUpdatesScoresAndArena()
    {
        Play.Join();
        Play.Run("wait 2.1");
        Assert.InRange((float)Play.Room["time"], 1.9f, 2.3f);

        // Team A's deaths show as team B's score in two digits, so 3 gives ScoreB 03 and ScoreA
        // 00; the arena tint is checked per channel with alpha 0.3.
        PhotonNetwork.room.SetCustomProperties(new Hashtable { { "deathsA", 3 } });
        Play.Run("wait 0.02");
        Assert.Equal("00", Text("ScoreA"));
        Assert.Equal("03", Text("ScoreB"));
        var wanted = Color.HSVToRGB(8f / 9f, 0.6f, 1);
        var arena = Play.Find("Arena").GetComponent<Renderer>().material.color;
        Assert.Equal(wanted.r, arena.r, 3);
        Assert.Equal(wanted.g, arena.g, 3);
        Assert.Equal(wanted.b, arena.b, 3);
        Assert.Equal(0.3f, arena.a, 3);
    }

    [Fact]
    public void TheHudDrawsTheFuelBarAndACountdownThatPulsesInTheLastMinute()
    {
        Play.Join();
        Play.Run("hold W 1");
        // The fuel bar is the only drawn item without text; after one second of thrust it is 293
        // to 294 wide and the countdown reads 04:58 at size 25.
        var bar = Assert.Single(Host.Drawn, d => d.text == null);
        Assert.InRange(bar.rect.width, 293, 294);
        Assert.Contains(Host.Drawn, d => d.text == "04:58" && d.fontSize == 25);
        // The box texture must be the same object on the next frame.
        var texture = GUI.skin.box.normal.background;
        Play.Run("wait 0.02");
        Assert.Same(texture, GUI.skin.box.normal.background);

        // 240 s later the countdown is in its last minute: over ten frames its size changes at
        // least once and stays within 30 to 50.
        Play.Run("wait 240");
        var sizes = new HashSet<int>();
        for (int i = 0; i < 10; i++)
        {
            Play.Run("wait 0.02");
            sizes.Add(Assert.Single(Host.Drawn, d => d.text != null).fontSize);
        }
        Assert.True(sizes.Count > 1);
        Assert.All(sizes, s => Assert.InRange(s, 30, 50));
    }

    [Fact]
    public void AtTheEndTheFewerDeathsWinAndThePointsAreKept()
    {
        Play.Join();
        // Team A dies twice and team B once, so B wins; each side's saved points are the other
        // side's deaths.
        PhotonNetwork.room.SetCustomProperties(new Hashtable { { "deathsA", 2 }, { "deathsB", 1 } });
        Play.EndMatch();
        Assert.Equal("GameOverScene", Host.SceneName);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.Null(PhotonNetwork.room);
        Assert.Equal("Loser", Text("TeamA"));
        Assert.Equal("Winner", Text("TeamB"));
        Assert.Equal(40, Play.Find("TeamB").GetComponent<Text>().fontSize);
        Assert.Equal(1, Save_GameValues.PointsA);
        Assert.Equal(2, Save_GameValues.PointsB);
    }

    [Fact]
    public void EqualDeathsShowADraw()
    {
        // Both counts stay 0, so Draw shows and the TeamA text is disabled.
        Play.Join();
        Play.EndMatch();
        var draw = Play.Find("Draw").GetComponent<Text>();
        Assert.True(draw.enabled);
        Assert.Equal("Draw", draw.text);
        Assert.False(Play.Find("TeamA").GetComponent<Text>().enabled);
    }

    [Fact]
    public void TheSessionCountsDeathsByRpcAndRefreshesScoresWhenAPlayerJoins()
    {
        Play.Join();
        var session = Play.Find("GameSession").GetComponent<GameSession>();
        // DeathA scores for B and DeathB for A.
        session.photonView.RPC("DeathA", PhotonTargets.All);
        Assert.Equal(0, session.PointsA);
        Assert.Equal(1, session.PointsB);
        session.photonView.RPC("DeathB", PhotonTargets.All);
        Assert.Equal(1, session.PointsA);

        // Written straight into the room hash rather than through SetCustomProperties; the join is
        // what redraws ScoreB as 02.
        Play.Room["deathsA"] = 2;
        Play.Run("join", "wait 0.02");
        Assert.Equal("02", Text("ScoreB"));
    }

    [Fact]
    public void TheSessionStreamCarriesPointsAThenB()
    {
        Play.Join();
        var session = Play.Find("GameSession").GetComponent<GameSession>();
        session.PointsA = 4;
        session.PointsB = 7;
        var data = new Queue<object>();
        // Writing sends PointsA then PointsB; reading takes them back in that order.
        session.OnPhotonSerializeView(new PhotonStream(true, data), new PhotonMessageInfo());
        Assert.Equal(new object[] { 4, 7 }, data.ToArray());

        session.OnPhotonSerializeView(new PhotonStream(false, new Queue<object>(new object[] { 5, 8 })), new PhotonMessageInfo());
        Assert.Equal(5, session.PointsA);
        Assert.Equal(8, session.PointsB);
    }
}
