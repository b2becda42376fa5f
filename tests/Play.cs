using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the game through the example's scenes, as a player would.</summary>
static class Play
{
    public static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    /// <summary>Starts at the main menu, joins the named room and returns this client's craft.</summary>
    public static GameObject Join(string room = "Test")
    {
        Scenes.Start();
        Run("type " + room, "click Join", "wait 0.2");
        return Own();
    }

    public static GameObject Own() => GameObject.FindGameObjectsWithTag("Player").First(p => p.GetPhotonView().isMine);
    public static GameObject Other() => GameObject.FindGameObjectsWithTag("Player").First(p => !p.GetPhotonView().isMine);
    public static GameObject Find(string name) => ((GameObject[])Object.FindObjectsOfType(typeof(GameObject))).FirstOrDefault(g => g.name == name);
    public static Hashtable Room => PhotonNetwork.room.customProperties;

    /// <summary>The room's clock reaches the end of the match.</summary>
    public static void EndMatch()
    {
        PhotonNetwork.room.SetCustomProperties(new Hashtable { { "time", 299f } });
        Run("wait 0.1");
    }
}
