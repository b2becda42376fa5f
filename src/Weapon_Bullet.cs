/*
 * Fires the player's weapon with the left mouse button in one of two modes picked by F1
 * (explosive) and F2 (normal). Explosive shells are networked and owned by the shooter; normal
 * bullets are spawned separately on every client through an RPC.
 */
using UnityEngine;


public class Weapon_Bullet : Photon.MonoBehaviour {

	public GameObject Explosion_Bullet_Template;
	public GameObject Normal_Bullet_Template;
	private GameObject current_projectile;
	private GameObject Bullet_Template;
	public float projectile_spawn_offset = 1.5f;
	public float speed = 30f;

	public AudioClip shootingSound;
	private bool explosion;
	private AudioSource SoundSource;
	[SerializeField]
	[Range(0.0f, 1.0f)]
	private float Volume = 0.333f;

	// Use this for initialization
	void Start () {
		SoundSource = GetComponent<AudioSource>();
		current_projectile = null;
	}

	void switchBullets(){
		if(Input.GetKeyDown(KeyCode.F1))
			explosion = true;
		if(Input.GetKeyDown(KeyCode.F2))
			explosion = false;
	}

	// Update is called once per frame
	void Update () {
		switchBullets ();
        if (Input.GetKeyDown(KeyCode.Mouse0))
        {
            BulletTrigger();
        }
        
    }
	[PunRPC]
	void LocalBullet(){
		// Each client builds its own bullet from its copy of this player's transform, 1.5 units
		// ahead by default.
		GameObject b = Instantiate (Normal_Bullet_Template, this.gameObject.transform.position + this.gameObject.transform.forward.normalized * projectile_spawn_offset, Normal_Bullet_Template.transform.rotation);
		Rigidbody bulletBody = b.GetComponent<Rigidbody>();
		bulletBody.velocity = (this.gameObject.transform.forward) * speed;
	}

	void BulletTrigger(){
		if (explosion) {
			if(photonView.isMine){
				// A live shell is detonated by the next click; once Photon destroys it the
				// reference tests as null and a new shell can be fired.
				if(current_projectile){
					current_projectile.GetComponent<Bullet_Explosion>().SendMessage("Detonate");
					
				}else{
					SoundSource.PlayOneShot(shootingSound, Volume);
					current_projectile = PhotonNetwork.Instantiate(Explosion_Bullet_Template.name, this.gameObject.transform.position + this.gameObject.transform.forward.normalized * projectile_spawn_offset, Explosion_Bullet_Template.transform.rotation, 0);
					Rigidbody bulletBody = current_projectile.GetComponent<Rigidbody>();
					bulletBody.velocity = (this.gameObject.transform.forward) * speed;
				}
			}
			
		} else {
		//Sound
		SoundSource.PlayOneShot(shootingSound, Volume);
			
			// The shot sound above plays only on this client, while the bullet appears on every
			// client.
			photonView.RPC("LocalBullet", PhotonTargets.All);
		}
	}
}
