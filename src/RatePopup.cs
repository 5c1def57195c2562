/*
 * Rating prompt reached through a static Instance that is found lazily. It hides itself on Start
 * and shows a server-supplied message when enabled. Its buttons open the rating flow, dismiss the
 * prompt, or dismiss it and return to the menu through the loading scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RatePopup : MonoBehaviour
{
    static RatePopup _instance;
    public Text RateText;
    public static RatePopup Instance
    {
        get
        {
            // Falls back to a scene search when Start has not yet stored the instance.
            if (_instance == null)
            {
                _instance = FindObjectOfType<RatePopup>();
            }
            return _instance;
        }
    }
    private void Start()
    {
        _instance = this;
        gameObject.SetActive(false);
    }


    public void Open()
    {
        gameObject.SetActive(true);
    }
    private void OnEnable ()
    {
        if(ServerDataHandler.Instance)
        {
            // Without ServerDataHandler the label keeps whatever text it already had.
            RateText.text = ServerDataHandler.Instance.BaseData.RatePopUp.message;
        }
    }
    public void Rate()
    {
       
        PluginManager.Instance.RateUS();
        // After rating, Close also sends the player to the menu; RateInMenu instead stays in the
        // current scene.
        Close();
    }

    public void Close()
    {
        gameObject.SetActive(false);
        GlobalVariables.Instance.NextSceneToLoad = SceneNames.Menu;
        SceneManager.LoadScene(SceneNames.Loading);
    }
    public void Later()
    {
        gameObject.SetActive(false);
    }
    public void RateInMenu()
    {
        PluginManager.Instance.RateUS();
        gameObject.SetActive(false);
    }

}
