/*
 * Moves the material's _Center to the first contact point whenever this object starts or keeps
 * touching something.
 */
using UnityEngine;

public class ShowCollision : MonoBehaviour {

	[SerializeField]
	private Material mat;
	float internalTimer;
	// Use this for initialization
	void Start () {
		internalTimer = 5f;
	}
	void OnCollisionEnter(Collision c){
		mat.SetVector("_Center", c.contacts[0].point);
	}
	void OnCollisionStay(Collision c){
		mat.SetVector("_Center", c.contacts[0].point);
	}
}
