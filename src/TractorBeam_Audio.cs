using UnityEngine;

public class TractorBeam_Audio : MonoBehaviour {
	
	
	//Sound
	private AudioSource SoundSource;
	public AudioClip beamSound;
	[SerializeField]
	[Range(0.0f, 1.0f)]
	private float shootingSoundVolume = 0.333f;
	
	// Use this for initialization
	void Start () {
		// Needs an AudioSource on the same GameObject.
		SoundSource = GetComponent<AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
