/*
 * Runs a revive popup that pauses play after a crash or timeout and offers a rewarded video to
 * continue. Open checks connectivity and whether resuming is possible, then pauses the game and
 * starts a countdown that Update advances in unscaled time. When the countdown reaches zero, No
 * closes the popup and fails the level. WatchVideo halts the countdown, and
 * WatchvideoToResumeSuccess later resumes play according to the stored resume type.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResumePanalScript : MonoBehaviour
{
	private static ResumePanalScript _instance;

	public enum ResumeType
	{
		Timer,
		Crashed,
		TimerAndCrashed
	}

	public int ResumePopupCount;

	[HideInInspector]
	public bool OnResume;

	private float TargetTime = 5;

	ResumeType resumeType;

	public Text DiscriptionText;

	[SerializeField]
	private Text CounterText;

	[SerializeField]
	private GameObject watchVideoButton;

	public static ResumePanalScript Instance
	{ 
		get {
			if (_instance == null) {
				// Lazily finds the panel when accessed before Start has assigned it.
				_instance = FindObjectOfType<ResumePanalScript> ();
			}

			return _instance;
		}
	}

	private void Start ()
	{
		_instance = this;

		gameObject.SetActive (false);
	}

	bool startTimer;

	public void Open (ResumeType type)
	{
		if (!PluginManager.Instance.isInternetAvailable) {
			LevelFailScript.Instance.Open ();
			return;
		}

		startTimer = true;

		if(type == ResumeType.Crashed)
		{
			// A crash with no save point cannot be resumed, so the level fails at once.
			if(OffroadGameManager.Instance.SavePoint == null)
			{
				No();
				return;
			}
		}

		if(DiscriptionText)
		{
			if(type == ResumeType.Crashed)
				DiscriptionText.text = "Crashed!";
			else if(type == ResumeType.Timer)
			{
				DiscriptionText.text = "Time Up!";
			}
		}
		// OnResume blocks a second opening while the popup is already up.
		if (!GlobalVariables.Instance.LevelFailOrLevelComplete && !OnResume) 
		{
			OnResume = true;
			// Calls alternate: the first shows the popup and sets the count to 1, the next fails
			// directly and resets it to 0.
			if(ResumePopupCount == 1)
			{
				No();
				ResumePopupCount = 0;
			}
			else
			{
				ResumePopupCount++;

				// With time paused, the countdown and tween must use unscaled time.
				Time.timeScale = 0;

				gameObject.SetActive (true);
			}

			resumeType = type;

			RCC_MobileButtons.Instance.PlayAreaCanvas.enabled = false;
		}

		if (watchVideoButton)
			iTween.ScaleTo (watchVideoButton, iTween.Hash ("Scale", Vector3.one * 1.25f, "time", 0.75f, "EaseType", iTween.EaseType.linear, "loopType", iTween.LoopType.pingPong, "ignoreTimeScale", true));
	}

	void Update ()
	{
		if (startTimer) {
			TargetTime -= Time.unscaledDeltaTime;
			// F0 rounds, so 4.6 seconds shows "5".
			CounterText.text = TargetTime.ToString ("F0");


			if (TargetTime <= 0) {
				startTimer = false;
				No ();
			}
		}
	}


	public void Close ()
	{
		Time.timeScale = 1;

		gameObject.SetActive (false);

		OnResume = false;
	}

	public void WatchVideo ()
	{
		if (PluginManager.Instance) {
			PluginManager.Instance.ShowRewardedVideoAd (0, RewardType_CaltaVo.Revive);
		}
		if(AnalyticsHandler_CaltaVo.Instance)
		{
			AnalyticsHandler_CaltaVo.Instance.SetReachedPage(AnalyticsHandler_CaltaVo.Page.Revive_Clicked);
		}

		// Stops the countdown so watching the ad does not trigger No.
		startTimer = false;
	}

	public void No ()
	{
		Close ();

		OffroadGameManager.Instance.LevelFailed ();
	}

	public void WatchvideoToResumeSuccess()
	{
		Time.timeScale = 1;

		switch(resumeType)
		{
		case ResumeType.Timer:
			// CurrentLevel counts from one while Levels indexes from zero; a target of 120
			// restarts the timer at 60.
			LevelTimeManager.Instance.StartLevelTime (TruckLevelManager.Instance.Levels[GlobalVariables.Instance.CurrentLevel - 1].TargetTime / 2f);
			break;

		case ResumeType.Crashed:
			OffroadGameManager.Instance.ResumePlayer ();
			break;
		}

		Close ();

		// Restores the play controls hidden in Open.
		RCC_MobileButtons.Instance.PlayAreaCanvas.enabled = true;
	}
}
