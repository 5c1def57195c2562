/*
 * Hands purchase restores, rewarded-video completions and sign-in results on to game systems
 * through static Instance singletons. RestorePurchases turns a product index into a cash grant or
 * an unlock, then refreshes the store page buttons if the menu exists.
 * MainThreadOnRewardedFinished reads the placement stored on PluginManager.Instance to decide
 * which reward to give. Awake must run before any of these calls, because other code reaches this
 * component through Instance.
 */
using UnityEngine;


public class BridgeManager_Caltavo : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if a second component wakes up, it replaces the first.
    /// </summary>
    public static BridgeManager_Caltavo Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Index 0 to 4 adds cash (10000, 25000, 50000, 75000, 100000) with false as the second AddCash
    /// argument, 5 sets the no-ads flag, 6 unlocks vehicle slot 1, 7 unlocks all levels, 8 unlocks
    /// all vehicles, and 9 and 10 unlock both; any other index grants nothing but still refreshes
    /// the store.
    /// </summary>
    public void RestorePurchases(int index)
	{
		switch(index)
		{
			case 0:
                GlobalVariables.Instance.AddCash (10000, false); 
			break;

			case 1:
                GlobalVariables.Instance.AddCash (25000, false); 
			break;
		
			case 2:
                GlobalVariables.Instance.AddCash (50000, false); 
			break;

			case 3:
                GlobalVariables.Instance.AddCash (75000, false); 
			break;

			case 4:
                GlobalVariables.Instance.AddCash (100000, false); 
			break;
            case 5:
                GameDataHandler.Instance.GameData.NoadsPurchased = true;
			break;
			case 6:
				if(GameDataHandler.Instance)
				{
					GameDataHandler.Instance.GameData.VehicleUnlockSystem[1] = 1;
				}
				PluginManager.Instance.ShowToast("Vehicle Unlocked Successfully!");
			break;
				case 7:
				if (GlobalVariables.Instance) 
				{
					GlobalVariables.Instance.UnlockAllLevels ();
				}
			break;
				case 8:
					if(GlobalVariables.Instance)
					{
						GlobalVariables.Instance.UnlockAllVehicles();
					}
			break;
				case 9:
					if(GlobalVariables.Instance)
					{
						GlobalVariables.Instance.UnlockAllVehicles();
						GlobalVariables.Instance.UnlockAllLevels();
					}
			break;
				case 10:
					if(GlobalVariables.Instance)
					{
						GlobalVariables.Instance.UnlockAllVehicles();
						GlobalVariables.Instance.UnlockAllLevels();
					}
			break;
		}
		// Runs after every index so the store buttons reflect the new state; it is skipped when no
		// menu handler is present.
		if (TruckSimulatorMenuHandler.Instance) 
		{
			TruckSimulatorMenuHandler.Instance.StorePageRef.CheckButtonVisibility ();
		}
	}
	#region RewardedVideoEvents
    /// <summary>
    /// RewardPlacement must already be set on PluginManager when the video ends. Each branch checks
    /// that its target singleton exists, so a reward whose screen is gone is dropped without error.
    /// </summary>
    public void MainThreadOnRewardedFinished()
    {
		switch (PluginManager.Instance.RewardPlacement) 
		{
		case RewardType_CaltaVo.Revive:
			if (ResumePanalScript.Instance) 
			{
				ResumePanalScript.Instance.WatchvideoToResumeSuccess ();
			}
			if (AnalyticsHandler_CaltaVo.Instance) 
			{
				AnalyticsHandler_CaltaVo.Instance.SetReachedPage (AnalyticsHandler_CaltaVo.Page.Revive_Success);
			}
			break;
		case RewardType_CaltaVo.DoubleReward:
			if (Truck2019LevelComplete.Instance) 
			{
				Truck2019LevelComplete.Instance.RewardSuccess ();
			}
		break;
			// Rewarded cash passes true as the second AddCash argument, while the restore path
			// passes false.
			case RewardType_CaltaVo.Get500Cash:
				if (GlobalVariables.Instance) 
				{
					GlobalVariables.Instance.AddCash (500, true);
				}
			break;
			case RewardType_CaltaVo.Unlock:
			break;

			case RewardType_CaltaVo.shopPack:
				if(GlobalVariables.Instance)
				{
					GlobalVariables.Instance.AddCash(1000, true);
				}
			break;
		}
    }
	#endregion
	#region Facebook Events
	public void OnFacebookShare(FacebookHandler_CaltaVo.SignIn signIn)
	{
		switch (signIn) 
		{
			case FacebookHandler_CaltaVo.SignIn.SHARE:
				
				break;
			case FacebookHandler_CaltaVo.SignIn.SHAREPOPUP:
				
				break;
		}
	}

	/// <summary>
	/// Passes the sign-in state to the menu so it can update its text; nothing happens when the
	/// menu is absent.
	/// </summary>
	public void OnSignInEvent(bool isSignIn){
		if (TruckSimulatorMenuHandler.Instance) {
			TruckSimulatorMenuHandler.Instance.CheckSignInText (isSignIn);
		}
	}
	#endregion
}
