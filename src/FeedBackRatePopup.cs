using UnityEngine;
using UnityEngine.UI;

public class FeedBackRatePopup : MonoBehaviour
{
	static FeedBackRatePopup _instance;

	public Text RateText;

	public static FeedBackRatePopup Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<FeedBackRatePopup>();
			}
			return _instance;
		}
	}

	void Start ()
	{
		// FindObjectOfType skips inactive objects, so Instance can find this only if it is first
		// read before this line hides it.
		_instance = this;
		
		gameObject.SetActive(false);
	}

	/// <summary>
	/// function call to show perticular page
	/// </summary>
	public void Open()
	{
		gameObject.SetActive(true);
	}

	public void Yes()
	{
		// Without a rating popup in the scene, Yes only closes this prompt.
		if (RatePopup.Instance)
		{
			RatePopup.Instance.Open();
		}
		Close();
	}

	public void No()
	{
		Close();
	}

	/// <summary>
	/// function call to close perticular page
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}
}
