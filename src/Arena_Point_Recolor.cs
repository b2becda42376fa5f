/*
 * Tints this object's material by the gap between the room's deathsA and deathsB custom
 * properties. UpdatePoints is reached by name through GameSession.BroadcastAll. It recolors only
 * when either counter differs from the last call: white on a tie, otherwise a hue picked by the
 * higher counter.
 */
using System.Collections;
using UnityEngine;

public class Arena_Point_Recolor : Photon.MonoBehaviour {
    GameSession gs;
    float hueA, hueB, brightness;
    int pA_prev, pB_prev;
    // Set score that the maximum color difference is calculated from
    [SerializeField]
    int maxDiffShown = 5;

    GameObject gameController;

    // Start is called before the first frame update
    void Start() {
        hueA = 1f / 3f;
        hueB = 8f / 9f;
        brightness = 1;
        pA_prev = 0;
        pB_prev = 0;

        gameController = GameObject.FindGameObjectWithTag("GameController");
    }

    void UpdatePoints() {
        ExitGames.Client.Photon.Hashtable props = PhotonNetwork.room.customProperties;
        int curScoreA, curScoreB;

        curScoreB = (int)props["deathsB"];
        curScoreA = (int)props["deathsA"];

        if (curScoreB != pA_prev || curScoreA != pB_prev) {
            Color c;

            if (curScoreB == curScoreA) {
                c = Color.white;
            }
            else {
                // Casting to float before dividing lets the tint grow in steps; for example, 3
                // against 1 with maxDiffShown 5 gives 0.4, and any gap of 5 or more is clamped to
                // 1.
                float saturation = Mathf.Abs((float)(curScoreB - curScoreA)) / maxDiffShown;

                if (saturation > 1) {
                    saturation = 1;
                }

                c = Color.HSVToRGB(curScoreB > curScoreA ? hueA : hueB, saturation, brightness);
            }

            Material m = GetComponent<MeshRenderer>().material;
            // Keeps the material's existing alpha so only the tint changes.
            float a = m.color.a;
            m.color = new Color(c.r, c.g, c.b, a);
            m.EnableKeyword("_EMISSION");
            m.SetColor("_EmissionColor", c);
        }

        pA_prev = curScoreB;
        pB_prev = curScoreA;
    }
}
