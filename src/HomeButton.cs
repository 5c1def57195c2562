using UnityEngine;
using UnityEngine.SceneManagement;

public class HomeButton : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Loads by name, so MenuNew must be in the build settings.
	/// </summary>
	public void check()
	{
		SceneManager.LoadScene("MenuNew");
	}
}
