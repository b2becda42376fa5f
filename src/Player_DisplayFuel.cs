using UnityEngine;

/// <summary>
/// Mimics a shader, wich displays the current fuel of a player childobject.
/// </summary>
public class Player_DisplayFuel : MonoBehaviour {
	void Start()
    {
    }
    void Update()
    {

        Player_Controller pc = gameObject.GetComponent<Player_Controller>();
        Material mat = gameObject.GetComponent<Renderer>().material;
        // Alpha rises as fuel drops: 0 when full, 1 when empty.
        float alph = 1 - (pc.fuel / pc.maxfuel);
        mat.SetFloat("_Alpha", alph);

    }
}
