/*
 * Grows an effect and all its children from zero to unit scale over its particle system's
 * duration, then destroys it.
 */
using UnityEngine;

public class Bullet_Explosion_ParticleEffect_Death : MonoBehaviour {


	private float life;
	private float size;
	private float duration = 0.8f;
	// Use this for initialization
	void Start () {
		size = transform.localScale.x;
		duration = GetComponent<ParticleSystem>().duration;
	}
	
	// Update is called once per frame
	void Update () {
		life += Time.deltaTime;
		// With duration 0.8, life 0.4 gives scale 0.5.
		transform.localScale = Vector3.one * life/duration;
		foreach(Transform t in gameObject.GetComponentsInChildren<Transform>())
			t.localScale = Vector3.one * life/duration;
		if(life >= duration)
			Destroy(this.gameObject);
	}
}
