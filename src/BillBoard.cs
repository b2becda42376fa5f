using UnityEngine;

public class BillBoard : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        // Copying the camera's rotation keeps the sprite facing the view.
        transform.rotation = Camera.main.transform.rotation;
    }
}
