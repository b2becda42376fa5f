/*
 * Checks the menus: the room name field, the buttons that load scenes or quit, cursor locking and
 * the legacy craft controller.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void EachKeystrokeSetsTheRoomName()
    {
        Scenes.Start();
        // Setting the field's text fires its change event, so the name follows each edit as well
        // as typed input.
        Scenes.RoomField.text = "Ne";
        Assert.Equal("Ne", GameManager.RoomName);
        Play.Run("type Nebula");
        Assert.Equal("Nebula", GameManager.RoomName);
    }

    [Fact]
    public void AnEmptyRoomNameFallsBackToDefault()
    {
        Scenes.Start();
        Play.Run("type");
        Assert.Equal("Default", GameManager.RoomName);
    }

    [Fact]
    public void JoinPlayAndRematchLoadTheGameScenes()
    {
        Scenes.Start();
        Play.Run("click Join");
        Assert.Equal("Resized_Scene_Sample_03_05_16", Host.SceneName);
        Scenes.Start();
        Play.Run("click Play");
        Assert.Equal("Resized_Scene_Sample_03_05_16", Host.SceneName);

        // Rematch from the game-over scene loads Alnevan_scene and locks and hides the cursor.
        Play.Join();
        Play.EndMatch();
        Play.Run("click Rematch");
        Assert.Equal("Alnevan_scene", Host.SceneName);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
    }

    [Fact]
    public void EscapeLeavesForTheMenuAndExitQuits()
    {
        Play.Join();
        Play.EndMatch();
        Play.Run("click Rematch", "wait 0.2");
        // A cursor unlocked by hand is locked again within one step.
        Cursor.lockState = CursorLockMode.None;
        Play.Run("wait 0.02");
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Escape leaves the room, loads MainMenu and frees the cursor.
        Play.Run("press Escape", "wait 0.02");
        Assert.Equal("MainMenu", Host.SceneName);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.True(Cursor.visible);
        Assert.Null(PhotonNetwork.room);

        Play.Join();
        Play.EndMatch();
        Play.Run("click MainMenu");
        Assert.Equal("MainMenu", Host.SceneName);
        // Exit asks to quit from the main menu and from the game-over scene.
        Play.Run("click Exit");
        Assert.True(Host.QuitAsked);
        Play.Join();
        Play.EndMatch();
        Play.Run("click Exit");
        Assert.True(Host.QuitAsked);
    }

    [Fact]
    public void TheDeprecatedControllerDocksJumpsTurnsAndThrustsWithWholeFuelUnits()
    {
        Scenes.Start();
        var craft = Play.Find("Legacy_Craft");
        var controller = craft.GetComponent<Player_Controller>();
        var body = craft.GetComponent<Rigidbody>();
        // Half a second on Space docks and pulls along +x; one step after release fuel is 0, z
        // speed is about 15 and _Alpha is 1.
        Play.Run("hold Space 0.5");
        Assert.True(controller.getDocking(false));
        Assert.True(body.velocity.x > 0);

        Play.Run("wait 0.02");
        Assert.False(controller.getDocking(false));
        Assert.Equal(0, controller.fuel);
        Assert.Equal(15, body.velocity.z, 1);
        Assert.Equal(1, craft.GetComponent<Renderer>().material.Floats["_Alpha"]);

        Play.Run("mouse 1 0 0.1");
        Assert.True(craft.transform.forward.x > 0);
        float speed = body.velocity.z;
        // After an idle second and a tenth of a second of thrust, fuel is below one unit and the z
        // speed has grown by more than 0.1.
        Play.Run("wait 1", "hold W 0.1");
        Assert.True(controller.fuel < 1);
        Assert.True(body.velocity.z > speed + 0.1f);
    }
}
