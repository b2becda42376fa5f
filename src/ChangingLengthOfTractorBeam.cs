using UnityEngine;

[ExecuteInEditMode]
public class ChangingLengthOfTractorBeam : MonoBehaviour {
	
	[SerializeField]
	private Material mat;
	
	
	// Update is called once per frame
	void Update () {
		// The speed is the inverse of the length, e.g. a scale y of 4 gives 0.25.
		mat.SetFloat("_HoloSpeed", 1.0f / transform.lossyScale.y);
		mat.SetFloat("_Length", transform.lossyScale.y);
	}
}
