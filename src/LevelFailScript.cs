/*
 * A fail panel that hides itself in Start and reappears through Open; Instance searches the scene
 * only while its cached field is still empty.
 */
using UnityEngine;

public class LevelFailScript : MonoBehaviour
{
    static LevelFailScript _instance;

    public static LevelFailScript Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelFailScript>();
            }
            return _instance;
        }
    }

    void Start()
    {
        _instance = this;
        gameObject.SetActive(false);
    }

    public void Open()
    {
        gameObject.SetActive(true);
    }
}
