/*
 * Drives this client's craft through scripted input and checks flight, docking, weapons, the
 * tractor beam, the killer ball, target indicators, collision sounds and shader values. Each test
 * starts from Play.Join, which goes from the main menu into a room and returns this client's
 * craft. Play.Run then feeds lines such as hold, press, mouse, wait and join. The asserts read
 * components, room properties, found objects and the sounds gathered in Host.Sounds, all shared
 * statics, which is why Play.cs turns off parallel runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CraftTests
{
    [Fact]
    public void TheMouseTurnsQAndERollAndThrustCostsFuelThatRefills()
    {
        var craft = Play.Join();
        var stats = craft.GetComponent<P_Stats>();
        var body = craft.GetComponent<Rigidbody>();
        // A rightward mouse motion must swing the nose until forward.x passes 0.3; holding E then
        // rolls the craft so its up axis leaves vertical.
        Play.Run("mouse 1 0 0.5");
        Assert.True(craft.transform.forward.x > 0.3f);
        Play.Run("hold E 0.2");
        Assert.True(craft.transform.up.y < 0.99f);

        // One second of thrust leaves 49 fuel to two decimals, with the velocity along the nose
        // within 0.01; one idle second afterwards must raise fuel again.
        Play.Run("hold W 1");
        Assert.Equal(49, stats.Fuel, 2);
        Assert.True((body.velocity.normalized - craft.transform.forward).magnitude < 0.01f);
        float fuel = stats.Fuel;
        Play.Run("wait 1");
        Assert.True(stats.Fuel > fuel);
    }

    [Fact]
    public void DockingPullsTowardsThePlanetAndAFullTankJumpsOffSpendingIt()
    {
        var craft = Play.Join();
        var stats = craft.GetComponent<P_Stats>();
        var body = craft.GetComponent<Rigidbody>();
        // Holding Space docks the craft, and the test reads a positive x velocity as the pull
        // towards the planet.
        Play.Run("hold Space 0.3");
        Assert.True(stats.Docking);
        Assert.True(body.velocity.x > 0);

        // Releasing with the tank full is the jump: one step later docking ends, fuel is 0 and the
        // z speed has grown by exactly 15, so 3 before gives 18 after.
        float speed = body.velocity.z;
        Play.Run("wait 0.02");
        Assert.False(stats.Docking);
        Assert.Equal(0, stats.Fuel, 3);
        Assert.Equal(15, body.velocity.z - speed, 2);
    }

    [Fact]
    public void ReleasingWithoutAFullTankOnlyEndsDocking()
    {
        var craft = Play.Join();
        var stats = craft.GetComponent<P_Stats>();
        var body = craft.GetComponent<Rigidbody>();
        // The short thrust spends fuel first, so release finds the tank below full and must leave
        // fuel and velocity as they were, the velocity compared exactly.
        Play.Run("hold W 0.1", "hold Space 0.3");
        float fuel = stats.Fuel;
        var velocity = body.velocity;
        Play.Run("wait 0.02");
        Assert.False(stats.Docking);
        Assert.Equal(fuel, stats.Fuel, 3);
        Assert.Equal(velocity, body.velocity);
    }

    [Fact]
    public void NormalShotsFlyOnEveryClientAndTheExplosiveOnePushesPlayers()
    {
        Play.Join();
        // The second join gives a craft to push; the normal shot leaves at 30 on z and plays only
        // Shot.
        Play.Run("join", "press Mouse0");
        var shot = Play.Find("Normal_Bullet(Clone)");
        Assert.Equal(30, shot.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.Equal(new[] { "Shot" }, Host.Sounds);
        // Asserting on the object itself tests whether it still exists, so the shot outlives 1.2 s
        // but not 1.22 s.
        Play.Run("wait 1.2");
        Assert.True(shot);
        Play.Run("wait 0.02");
        Assert.False(shot);

        // The explosive shot belongs to this client and adds a second sound; 2.2 s later it has
        // gone off, pushing the other craft along +z and leaving an effect scaled 0.01 to 1 that
        // is gone 0.8 s later.
        Play.Run("press F1", "press Mouse0");
        var bomb = Play.Find("Explosion_Bullet(Clone)");
        Assert.True(bomb.GetPhotonView().isMine);
        Assert.Equal(2, Host.Sounds.Count);
        Play.Run("wait 2.2");
        Assert.False(bomb);
        Assert.True(Play.Other().GetComponent<Rigidbody>().velocity.z > 0);
        var effect = Play.Find("Bullet_Explosion_Effect(Clone)");
        Assert.InRange(effect.transform.localScale.x, 0.01f, 1);
        Play.Run("wait 0.8");
        Assert.False(effect);

        // Another player's shot is detonated by its owner's client alone.
        var own = Play.Own();
        // Owned by the second listed player and placed 0.7 above this craft, so a detonation here
        // would both make the effect and move the craft.
        PhotonNetwork.Spawn(PhotonNetwork.playerList[1], "Explosion_Bullet", own.transform.position + new Vector3(0, 0.7f, 0), Quaternion.identity);
        Play.Run("wait 0.1");
        Assert.Null(Play.Find("Bullet_Explosion_Effect(Clone)"));
        Assert.Equal(Vector3.zero, own.GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void OneExplosiveShotFliesAtATimeAndTheSecondClickDetonatesIt()
    {
        Play.Join();
        // The second click blows up the flying shot instead of firing, and only the third fires
        // again.
        Play.Run("press F1", "press Mouse0");
        Assert.Single(Object.FindObjectsOfType(typeof(Bullet_Explosion)));
        Play.Run("press Mouse0");
        Assert.Empty(Object.FindObjectsOfType(typeof(Bullet_Explosion)));
        Assert.NotNull(Play.Find("Bullet_Explosion_Effect(Clone)"));
        Play.Run("press Mouse0");
        Assert.Single(Object.FindObjectsOfType(typeof(Bullet_Explosion)));
    }

    [Fact]
    public void TheTractorBeamAnchorsOnTheOtherCraftPullsAndStretchesItsLine()
    {
        var own = Play.Join();
        // Half a second of beam shows the line with a y scale of -25 to -30, copies it into
        // _Length, pulls this craft along +z, leaves the other still and loops the Beam clip; one
        // step after release the line hides and the loop stops.
        Play.Run("join", "hold Mouse1 0.5");
        var line = Play.Find("TractorBeamLine(Clone)");
        var sound = own.GetComponent<AudioSource>();
        Assert.True(line.GetComponent<Renderer>().enabled);
        Assert.InRange(line.transform.localScale.y, -30, -25);
        Assert.Equal(line.transform.localScale.y, Scenes.Materials["TractorBeamLine"].Floats["_Length"], 3);
        Assert.True(own.GetComponent<Rigidbody>().velocity.z > 0);
        Assert.Equal(Vector3.zero, Play.Other().GetComponent<Rigidbody>().velocity);
        Assert.True(sound.loop);
        Assert.Equal("Beam", sound.clip.name);

        Play.Run("wait 0.02");
        Assert.False(line.GetComponent<Renderer>().enabled);
        Assert.False(sound.loop);
    }

    [Fact]
    public void TheTractorBeamPullsAnOwnShotThroughItsForceReceiver()
    {
        Play.Join();
        // Within 0.2 s the beam must hold the fresh explosive shot below 30 on z.
        Play.Run("press F1", "press Mouse0", "hold Mouse1 0.2");
        Assert.True(Play.Find("Explosion_Bullet(Clone)").GetComponent<Rigidbody>().velocity.z < 30);
    }

    [Fact]
    public void TheKillerBallKillsTheHuntedCraftWhichRespawnsThreeSecondsLater()
    {
        var craft = Play.Join();
        Play.Run("join", "wait 10.2");
        Assert.False(craft.GetComponent<Renderer>().enabled);
        Assert.True(craft.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(1, Play.Room["deathsA"]);
        Assert.NotNull(Play.Find("Player_Explosion(Clone)"));
        // The other craft's explosion is made by its owner's client, not by this one.
        Play.Other().GetComponent<Player_Respawn>().Respawn();
        Assert.Single(Object.FindObjectsOfType(typeof(ParticleSystemDestroyer)));

        // Three seconds later the craft is shown, dynamic again, and on a SpawnPoint_A position.
        Play.Run("wait 3");
        Assert.True(craft.GetComponent<Renderer>().enabled);
        Assert.False(craft.GetComponent<Rigidbody>().isKinematic);
        Assert.Contains(GameObject.FindGameObjectsWithTag("SpawnPoint_A"), s => s.transform.position == craft.transform.position);
    }

    [Fact]
    public void OnlyTheMasterSpawnsTheKillerBallWhichStaysPutWithALonePlayer()
    {
        Play.Join();
        Play.Run("wait 4.5");
        Assert.Equal(Vector3.zero, Play.Find("LittleKillerBall(Clone)").transform.position);

        Scenes.Start();
        // Another player is put in the room Second before this client joins it, and then no ball
        // mover runs on this client.
        PhotonNetwork.JoinOther("Second");
        Play.Run("type Second", "click Join", "wait 4.5");
        Assert.Empty(Object.FindObjectsOfType(typeof(Killer_Ball_Movement)));
    }

    [Fact]
    public void AnIndicatorPointsAtEachPlayerInRangeUntilTheCraftDies()
    {
        var own = Play.Join();
        Play.Run("join", "wait 0.1");
        var other = Play.Other();
        var indicators = own.GetComponentInChildren<Player_Indicators>();
        // Indicators are keyed by the target's Collider; alpha falls linearly, 1 - (d - 1) / 130,
        // so d = 66 gives 0.5.
        var indicator = indicators.targeting_indicators[other.GetComponent<Collider>()];
        var toOther = other.transform.position - own.transform.position;
        Assert.True(indicator.GetComponent<Renderer>().enabled);
        Assert.True((indicator.transform.forward - toOther.normalized).magnitude < 0.01f);
        Assert.Equal(1 - (toOther.magnitude - 1) / 130, indicator.GetComponent<Renderer>().material.color.a, 2);

        own.GetComponent<Player_Respawn>().Respawn();
        Play.Run("wait 0.02");
        Assert.Empty(indicators.targeting_indicators);
        Assert.False(indicator);
    }

    [Fact]
    public void AnIndicatorGoesWithACraftDestroyedInRange()
    {
        var own = Play.Join();
        Play.Run("join", "wait 0.1");
        var indicators = own.GetComponentInChildren<Player_Indicators>();
        var indicator = indicators.targeting_indicators[Play.Other().GetComponent<Collider>()];
        // Its player left the room: the craft goes with no trigger exit.
        Object.Destroy(Play.Other());
        Play.Run("wait 0.04");
        Assert.Empty(indicators.targeting_indicators);
        Assert.False(indicator);
    }

    /// <summary>
    /// Starts the craft height units above the named object falling at 10 per second, then plays
    /// 0.1 s so contact happens before the caller checks.
    /// </summary>
    static void Crash(GameObject craft, string into, float height)
    {
        craft.transform.position = Play.Find(into).transform.position + new Vector3(0, height, 0);
        craft.GetComponent<Rigidbody>().velocity = new Vector3(0, -10, 0);
        Play.Run("wait 0.1");
    }

    [Fact]
    public void CollisionsSoundExceptWithTheDeadzone()
    {
        var craft = Play.Join();
        Crash(craft, "Deadzone", 4);
        Assert.DoesNotContain("Impact", Host.Sounds);
        Crash(craft, "Planet_1", 3);
        Assert.Contains("Impact", Host.Sounds);
    }

    [Fact]
    public void TheShadersFollowScreenContactMouseLengthAndCamera()
    {
        var craft = Play.Join();
        var glow = Scenes.Materials["Glow"];
        // The 1920 by 1080 screen gives Glow an aspect of about 1.778 and a resolution y of 1080.
        Assert.Equal(1920f / 1080f, glow.Floats["_AspectRatio"], 3);
        Assert.Equal(1080, glow.Vectors["_Resolution"].y);
        var hologram = Scenes.Materials["Hologram"];
        Assert.Equal(4, hologram.Floats["_Length"]);
        Assert.Equal(0.25f, hologram.Floats["_HoloSpeed"]);
        Assert.Contains("ATTRACTIVE", Shader.Keywords);
        Play.Run("press Mouse0");
        Assert.Equal(new[] { "REPULSIVE" }, Shader.Keywords);

        // After the crash, Planet_2's _Center lies 2 units from the planet's position.
        Crash(craft, "Planet_2", 3);
        var center = Scenes.Materials["Planet_2"].Vectors["_Center"];
        Assert.Equal(2, (new Vector3(center.x, center.y, center.z) - Play.Find("Planet_2").transform.position).magnitude, 3);

        Camera.main.transform.rotation = Quaternion.Euler(30, 0, 0);
        Play.Run("wait 0.02");
        Assert.Equal(Camera.main.transform.rotation, Play.Find("Marker").transform.rotation);

        // The explosion lasts more than 0.9 s and less than 1.1 s.
        var blast = PhotonNetwork.Instantiate("Player_Explosion", Vector3.zero, Quaternion.identity, 0);
        Play.Run("wait 0.9");
        Assert.True(blast);
        Play.Run("wait 0.2");
        Assert.False(blast);
    }
}
