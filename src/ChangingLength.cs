/*
 * Each frame, even in the editor, picks the global REPULSIVE or ATTRACTIVE shader keyword from the
 * left mouse state and feeds the material this object's world height.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ChangingLength : MonoBehaviour {

	[SerializeField]
	private Material mat;

	private Shader shader;

	private GameObject parent;


	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButton (0)) {
			Shader.EnableKeyword("REPULSIVE");
			Shader.DisableKeyword("ATTRACTIVE");
		} else {
			Shader.EnableKeyword("ATTRACTIVE");
			Shader.DisableKeyword("REPULSIVE");
		}

		mat.SetFloat("_HoloSpeed", 1.0f / transform.lossyScale.y);
		mat.SetFloat("_Length", transform.lossyScale.y);
	}
}
