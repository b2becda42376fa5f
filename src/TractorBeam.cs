/*
 * Lets the player fire a tractor beam with the right mouse button: on press a forward raycast
 * picks a rigidbody with an allowed tag and plants an anchor on it, and each physics step while
 * anchored pulls both together and stretches a networked line between them. Release, or loss of
 * the anchor, turns the beam off.
 */
using UnityEngine;
using System.Collections.Generic;


public class TractorBeam : Photon.MonoBehaviour {
    private GameObject anchorPoint;
    private bool beaming;
    private bool wasbeaming;
    private bool anchored;
	public float tractor_force = 30f;
	[SerializeField]
	public GameObject line;

	[SerializeField]
	public List<string> tractAbleTags = new List<string> ();


	private AudioSource SoundSource;
	public AudioClip beamSound;
	[SerializeField]
	[Range(0.0f, 1.0f)]
	private float Volume = 0.333f;

	void Start () {
		// The prefab reference is replaced by its networked instance, which Anchoring and the
		// enable methods then move and toggle.
		line = PhotonNetwork.Instantiate (line.name, Vector3.zero, new Quaternion (), 0);
		anchored = false;
		SoundSource = GetComponent<AudioSource>();
	}

    // Update is called once per frame
    void FixedUpdate () {
        beaming = Input.GetKey(KeyCode.Mouse1);
        // Comparing with last step's state acts only on the press and release edges.
        if (wasbeaming && !beaming)
        {
            DisableBeam();
        }
        else if (!wasbeaming && beaming)
        {
            RaycastHit hit;
            if (Physics.Raycast(this.transform.position, this.transform.forward, out hit) && hit.rigidbody != null && tractAbleTags.Contains( hit.rigidbody.gameObject.tag) )
            {
                if (anchorPoint)
                    Destroy(anchorPoint);
                anchorPoint = new GameObject();
                anchorPoint.transform.position = hit.point;
                // Parenting makes the anchor follow the target and be destroyed with it.
                anchorPoint.transform.SetParent(hit.transform);
                anchored = true;
                Anchoring();
                line.GetComponent<MeshRenderer>().enabled = true;
            }
            

			//Audio
			SoundSource.loop = true;
			SoundSource.clip = beamSound;
			SoundSource.volume = Volume;
			SoundSource.Play();
        }
        else if(anchored)
        {
            Anchoring();
        }
        wasbeaming = beaming;        
    }

	public void DisableBeam(){
		anchored = false;
		line.GetComponent<MeshRenderer>().enabled = false;
		// Ending the loop lets the clip finish instead of cutting it.
		SoundSource.loop = false;
	}

	public void EnableBeam(){
		line.GetComponent<MeshRenderer>().enabled = true;
		SoundSource.loop = true;
	}

    private void Anchoring()
    {
        // A destroyed target takes its child anchor with it, which ends the beam.
        if(anchorPoint == null)
        {
            DisableBeam();
            return;
        }
        Vector3 anchorPosition = anchorPoint.transform.position;
        Vector3 direction = anchorPosition - this.transform.position;
        direction = direction.normalized;
        GameObject o = anchorPoint.transform.parent.gameObject;
        if(o.GetPhotonView() && (o.tag == "Player" || o.tag == "NormalBullet"))
		{
			if(o.tag == "Player"){
				// Networked targets get the push through ForceReceiver on their owner; players get
				// half, e.g. force 30 and step 0.02 give 0.3 against the beam direction.
				o.GetPhotonView().RPC("ReceiveForce", PhotonTargets.All, (tractor_force/2) * direction * -1 * Time.deltaTime, ForceMode.Force); 
			}else{
				o.GetPhotonView().RPC("ReceiveForce", PhotonTargets.All, tractor_force * direction * -1 * Time.deltaTime, ForceMode.Force); 
			}
		}
		else
		{
			anchorPoint.transform.GetComponentInParent<Rigidbody>().AddForce(tractor_force * direction * -1 * Time.deltaTime);
		}
		GetComponent<Rigidbody>().AddForce(tractor_force * direction * Time.deltaTime);
        
        line.transform.up = direction;
        line.transform.position = Vector3.Lerp(anchorPosition, this.transform.position + direction, 0.5f);
        // Negative half the gap between the anchor and a point one unit toward it from this
        // object; a gap of 10 gives -5.
        line.transform.localScale = new Vector3(line.transform.localScale.x, -(anchorPosition - (this.transform.position + direction)).magnitude/ 2 , line.transform.localScale.z);
    }
}
