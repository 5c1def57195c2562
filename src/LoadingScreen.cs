using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The Loading scene's script: opens the scene that the caller stored in NextSceneToLoad.
/// </summary>
public class LoadingScreen : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(GlobalVariables.Instance.NextSceneToLoad);
    }
}
