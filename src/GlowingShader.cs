/*
 * At start, hands the material the screen resolution and aspect ratio, e.g. 1920/1080 gives 1.78.
 */
using UnityEngine;

public class GlowingShader : MonoBehaviour {

	[SerializeField]
	private Material mat;

	// Use this for initialization
	void Start () {
		float ratio = (float)Screen.width / Screen.height;
		mat.SetFloat("_AspectRatio", ratio);
		mat.SetVector ("_Resolution", new Vector4 (Screen.width, Screen.height));
	}
}
