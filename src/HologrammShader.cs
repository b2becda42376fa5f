/*
 * Each frame, even in the editor, picks the global ATTRACTIVE or REPULSIVE shader keyword from the
 * left mouse state and sets the material length to world height.
 */
using UnityEngine;

[ExecuteInEditMode]
public class HologrammShader : MonoBehaviour {
	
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

		mat.SetFloat("_Length", transform.lossyScale.y);
	}
}
