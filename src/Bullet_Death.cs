using UnityEngine;

public class Bullet_Death : MonoBehaviour {

	private int counter = 0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		counter ++;

		// Counts frames, not seconds: removed on the 61st frame, about one second at 60 fps.
		if(counter > 60){
			Destroy(this.gameObject);
		}
	}
}
