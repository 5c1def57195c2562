/*
 * Runs a seven-day login reward page: it decides at startup whether a bonus is due, shows the page
 * with staggered iTween animations, and pays the chosen day's cash. CheckDailyBonus compares the
 * stored claim time with now and picks which single claim button to enable, setting openThis. Open
 * only shows the page once openThis is true. ClaimButtonClick stores a new claim time and the next
 * day index, which the next CheckDailyBonus reads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusPage : MonoBehaviour
{
	static DailyBonusPage _instance;

	/// <summary>
	/// Cash paid per zero-based day index. SetDetails and ClaimButtonClick index into it, so there
	/// must be no more than seven price texts or claim buttons.
	/// </summary>
	int[] DailyCashAmount = new int[] { 250, 500, 750, 1000, 1250, 1500, 1750 };

	[SerializeField] GameObject TopPatch, BottomPatch;
	[SerializeField] Text[] DailyBonusPriceText;
	[SerializeField] Button[] ClaimButtons;
	[SerializeField] Text[] DayText;
	[SerializeField] GameObject[] DailyBonusObjects;

	[SerializeField] Text CoinsText;

	DateTime lasttime;

	public static DailyBonusPage Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType<DailyBonusPage>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Written only by CheckDailyBonus. Open shows nothing while it is false.
	/// </summary>
	bool openThis;

	void Start()
	{
		_instance = this;

		gameObject.SetActive(false);

		// Runs after hiding the page, so a due bonus only enables its button and sets openThis
		// until Open is called.
		CheckDailyBonus();
	}

	/// <summary>
	/// funtion call to show perticular page
	/// </summary>
	public void Open()
	{	
		if (openThis)
		{
			// Scales every piece to zero before activation, so nothing shows until the coroutine
			// reveals it.
			ResetDailyBonusPage();
			gameObject.SetActive(true);
			StartCoroutine(Open(0));
		}
	}

	void ResetDailyBonusPage()
	{
		TopPatch.transform.localScale = Vector3.zero;
		BottomPatch.transform.localScale = Vector3.zero;

		for (int i = 0; i < DailyBonusObjects.Length; i++)
		{
			DailyBonusObjects[i].transform.localScale = Vector3.zero;
		}
	}

	IEnumerator Open(float delay = 0)
	{
		yield return new WaitForSeconds(delay);

		TopPatch.transform.localScale = Vector3.one;
		iTween.MoveFrom(TopPatch, iTween.Hash("y", 60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));

		BottomPatch.transform.localScale = Vector3.one;
		iTween.MoveFrom(BottomPatch, iTween.Hash("y", -60f, "time", 1, "islocal", true, "easeType", iTween.EaseType.easeOutBack));

		// Lets the patches start sliding before the day tiles begin, each 0.1 seconds after the
		// previous one.
		yield return new WaitForSeconds(0.5f);

		for (int i = 0; i < DailyBonusObjects.Length; i++)
		{
			DailyBonusObjects[i].transform.localScale = Vector3.one;
			iTween.MoveFrom(DailyBonusObjects[i], iTween.Hash("y", -500, "time", 0.6f, "islocal", true, "easeType", iTween.EaseType.easeOutElastic));
			yield return new WaitForSeconds(0.1f);
		}

	}

	/// <summary>
	/// function call to close perticular page
	/// </summary>
	public void Close()
	{
		gameObject.SetActive(false);
	}

	void OnEnable()
	{
		// Subscribing while enabled and unsubscribing in OnDisable keeps a hidden page from
		// reacting to coin changes.
		GlobalVariables.CoinsAddedEvent += UpdateCashText;
		UpdateCashText(GameDataHandler.Instance.GameData.GameCoins);

		AnimateButtons();
	}

	void OnDisable()
	{
		GlobalVariables.CoinsAddedEvent -= UpdateCashText;

	}

	void UpdateCashText(int cashAmount)
	{
		// Counts the display up from 0 to the total over half a second. iTween calls AnimateCash
		// by its name string, so renaming that method stops the text updating.
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", cashAmount, "time", 0.5f, "OnUpdate", "AnimateCash", "easeType", iTween.EaseType.linear));
	}

	void AnimateCash(int value)
	{
		CoinsText.text = value.ToString();
	}

	void AnimateButtons()
	{
		for (int i = 0; i < ClaimButtons.Length; i++)
		{
			iTween.ScaleFrom(ClaimButtons[i].gameObject, iTween.Hash("scale", Vector3.zero, "time", 0.5f, "easeType", iTween.EaseType.spring));
		}
	}

	void SetDetails()
	{
		for (int i = 0; i < DailyBonusPriceText.Length; i++)
		{
			DailyBonusPriceText[i].text = DailyCashAmount[i].ToString();
		}

		for (int i = 0; i < DayText.Length; i++)
		{
			// Only the last label gets a plus. With seven labels, index 6 shows "DAY 7+".
			if (i >= DayText.Length - 1)
			{
				DayText[i].text = "DAY " + (i + 1) + "+";
			}
			else 
			{
				DayText[i].text = "DAY " + (i + 1);
			}
			
		}
	}

	void SetClaimButton(int index)
	{
		for (int i = 0; i < ClaimButtons.Length; i++)
		{
			ClaimButtons[i].interactable = false;
		}
		// Only one day can be claimed at a time.
		ClaimButtons[index].interactable = true;

		SetDetails();
	}


	public void StartTimer()
	{
		lasttime = DateTime.Now;
		// Stored as local time text in the invariant culture, so a later change of the device's
		// culture still reads it back.
		GameDataHandler.Instance.GameData.DailyBonusTime = lasttime.ToString(CultureInfo.InvariantCulture);
	}

	public TimeSpan GetFromLastTimer()
	{
		string value = "n";
		TimeSpan timecount = new TimeSpan();

		// With no stored time the span stays zero, which CheckDailyBonus treats as a first run.
		if (GameDataHandler.Instance.GameData.DailyBonusTime != string.Empty)
		{
			value = GameDataHandler.Instance.GameData.DailyBonusTime;
			Debug.Log("Value : " + value);

			DateTime savedTime = DateTime.Parse(value, CultureInfo.InvariantCulture);
			// A span under 24 hours has Days of 0, so the bonus is not yet due.
			timecount = DateTime.Now - savedTime;
		}

		return timecount;
	}

	public void CheckDailyBonus()
	{
		TimeSpan ts = GetFromLastTimer();

		// Once the count reaches 6, each later day offers the last button, DAY 7+, again.
		if (GameDataHandler.Instance.GameData.DailyBonusDayCount >= 6 && ts.Days >= 1)
		{
			GameDataHandler.Instance.GameData.DailyBonusDayCount = 6;
			SetClaimButton(6);

			openThis = true;
		}
		else if (ts.Minutes == 0 && ts.Seconds == 0 && ts.Hours == 0 && ts.Days == 0)
		{
			// A zero span means no claim time is stored. Button 0 opens, and the count is set to
			// 1.
			GameDataHandler.Instance.GameData.DailyBonusDayCount = 1;
			SetClaimButton(0);
			openThis = true;
		}
		else if (ts.Days >= 1)
		{
			// The count is the zero-based index of the next day. A count of 2 opens button 2, and
			// claiming it stores 3. A gap longer than a day does not reset it.
			int count = GameDataHandler.Instance.GameData.DailyBonusDayCount;
			SetClaimButton(count);
			openThis = true;
		}
		else
		{
			// Less than a day since the last claim: the page stays hidden and Open does nothing.
			Close();
			openThis = false;
		}
	}

	public void ClaimButtonClick(int index)
	{
		// The next bonus is due 24 hours after this claim, and offers the day after this one.
		StartTimer();
		GameDataHandler.Instance.GameData.DailyBonusDayCount = index + 1;

		if (GlobalVariables.Instance)
		{
			// Pays the amount for this day. For index 2 that is 750.
			GlobalVariables.Instance.AddCash(DailyCashAmount[index], true);
		}

		ClaimButtons[index].interactable = false;
		Close();
	}
}
