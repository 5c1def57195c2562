/*
 * Share popup reached through a lazily found singleton. It hides itself at Start and fills its
 * text from server data each time it is shown. Both share and close leave for the menu through the
 * loading scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SharePopup : MonoBehaviour {
    private static SharePopup _instance;
    public static SharePopup Instance
    {
        get
        {
            if (_instance == null) {
                _instance = FindObjectOfType<SharePopup>();
            }
            return _instance;
        }
    }//EOP
    public Text ShareText;
    private void Start()
    {
        // Start runs only if the object begins active, so it registers itself and then hides.
        _instance = this;
        gameObject.SetActive(false);
    }//EOM
    public void Open() {
        gameObject.SetActive(true);
    }//EOM
    void OnEnable() {
        if (ServerDataHandler.Instance) {
            ShareText.text = ServerDataHandler.Instance.BaseData.SharePopUp.message;
        }
    }//EOM
    public void FShare() {
        PluginManager.Instance.FacebookLogin(FacebookHandler_CaltaVo.SignIn.SHAREPOPUP);
        Close();
    }//EOM

    public void Close() {
        gameObject.SetActive(false);
        GlobalVariables.Instance.NextSceneToLoad = SceneNames.Menu;
        UnityEngine.SceneManagement.SceneManager.LoadScene(SceneNames.Loading);
    }//EOM
}//EOC
