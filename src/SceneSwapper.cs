/*
 * Loads one fixed scene by name through SwapScene, replacing the current scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class SceneSwapper : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
    public void SwapScene()
    {
        SceneManager.LoadScene("Resized_Scene_Sample_03_05_16");
    }
}
