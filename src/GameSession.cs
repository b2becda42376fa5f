/*
 * Keeps the two team point counters and the elapsed play time for a networked match. DeathA and
 * DeathB are Photon RPCs that credit the opposing counter and then broadcast UpdatePoints to every
 * scene object, as a newly connected player also does. OnPhotonSerializeView writes both counters
 * when the stream is writing and reads them back in the same order otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameSession : Photon.MonoBehaviour {
    [SerializeField]
    int m_iPointsA;
    [SerializeField]
    int m_iPointsB;
    [SerializeField]
    float playtime;
    float passedTime;

    public int PointsA {
        get {
            return m_iPointsA;
        }
        set {
            m_iPointsA = value;
        }
    }

    public int PointsB {
        get {
            return m_iPointsB;
        }
        set {
            m_iPointsB = value;
        }
    }

    public float PlayTime {
        get {
            return playtime;
        }
        set {
            playtime = value;
        }
    }

    public float PassedTime {
        get {
            return passedTime;
        }
    }

    [PunRPC]
    public void DeathA() {
        // A death on side A scores a point for side B.
        ++m_iPointsB;

        BroadcastAll("UpdatePoints");
    }

    [PunRPC]
    public void DeathB() {
        ++m_iPointsA;

        BroadcastAll("UpdatePoints");
    }

    public void OnPhotonPlayerConnected(PhotonPlayer newPlayer) {
        BroadcastAll("UpdatePoints");
    }

    public static void BroadcastAll(string methodName) {
        // Sends only to root objects, since BroadcastMessage already reaches each of their
        // children. DontRequireReceiver lets objects without UpdatePoints ignore the call.
        GameObject[] gos = (GameObject[])FindObjectsOfType(typeof(GameObject));
        foreach (var go in gos) {
            if (go && go.transform.parent == null) {
                go.gameObject.BroadcastMessage(methodName, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        if (stream.isWriting) {
            Debug.Log("Is Writing");
            stream.SendNext(m_iPointsA);
            stream.SendNext(m_iPointsB);
        }
        else {
            Debug.Log("Is Reading");
            // The reads must follow the write order above: A first, then B.
            m_iPointsA = (int)stream.ReceiveNext();
            m_iPointsB = (int)stream.ReceiveNext();
        }
    }

    // Start is called before the first frame update
    void Start() {
        m_iPointsA = 0;
        m_iPointsB = 0;

        passedTime = 0;
    }

    // Update is called once per frame
    void Update() {
        passedTime += Time.deltaTime;
    }
}
