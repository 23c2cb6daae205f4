using UnityEngine;
using UnityEngine.SceneManagement;

public class GameData : MonoBehaviour
{
	public static int UnlockedVehicles;
	public static int UnlockedLevels;
		
	// Getter or Setter functions for Currencies using PlayerPrefs
	public static int GetTotalCoins()
	{
		// These key strings are what is saved on the device; renaming any of them loses existing
		// players' values.
		return PlayerPrefs.GetInt ("TotalCoins", 0);
	}
	public static void SetTotalCoins(int mCoins)
	{
		PlayerPrefs.SetInt ("TotalCoins", mCoins);
		// Build index 0 is treated as the menu: there GameMenu.agent is refreshed, in any other
		// scene GameManager.instance, so the matching one must exist before this is called.
		if (SceneManager.GetActiveScene().buildIndex == 0)
		{
			GameMenu.agent.UpdateCurrency();
		}
		else
		{
			GameManager.instance.UpdateCurrency();
		}
	}
	public static int GetTotalDiamonds()
	{
		return PlayerPrefs.GetInt ("TotalDiamonds", 0);
	}
	public static void SetTotalDiamonds(int mDiamonds)
	{
		PlayerPrefs.SetInt ("TotalDiamonds", mDiamonds);
		// Same scene rule as the coin setter.
		if (SceneManager.GetActiveScene().buildIndex == 0)
		{
			GameMenu.agent.UpdateCurrency();
		}
		else
		{
			GameManager.instance.UpdateCurrency();
		}
	}
    // Getter or Setter functions for Rate Time using PlayerPrefs
    public static int GetRateTime()
	{
		return PlayerPrefs.GetInt ("RateTime", 0);
	}
	public static void SetRateTime(int rate)
	{
		PlayerPrefs.SetInt ("RateTime", rate);
	}
	// Getter or Setter functions for OverAll Coins using PlayerPrefs
	public static int GetOverallCoins()
	{
		return PlayerPrefs.GetInt ("OverallCoins", 0);
	}
	public static void SetOverallCoins(int totalCoins)
	{
		PlayerPrefs.SetInt ("OverallCoins", totalCoins);
	}
	// Getter or Setter functions for OverAll Diamonds using PlayerPrefs
	public static int GetOverallDiamonds()
	{
		return PlayerPrefs.GetInt ("OverallDiamonds", 0);
	}
	public static void SetOverallDiamonds(int totalDiamonds)
	{
		PlayerPrefs.SetInt ("OverallDiamonds", totalDiamonds);
	}
	// Getter or Setter functions for OverAll Skulls using PlayerPrefs
	public static void SetOverallSkulls(int mStars)
	{
		PlayerPrefs.SetInt ("OverallSkulls", mStars);
	}
	public static int GetOverallSkulls()
	{
		// No default is passed, so a missing key reads as 0, as PlayerPrefs does.
		return PlayerPrefs.GetInt ("OverallSkulls");
	}
	// Getter or Setter functions for Mission Finishes using PlayerPrefs
	public static int GetMissionFinishes()
	{
		return PlayerPrefs.GetInt ("LevelCompleteTimes");
	}
	public static void SetMissionFinishes(int totalFinishes)
	{
		PlayerPrefs.SetInt ("LevelCompleteTimes", totalFinishes);
	}
	// Getter or Setter functions for Mission Fails using PlayerPrefs
	public static int GetMissionFails()
	{
		return PlayerPrefs.GetInt ("LevelFailTimes");
	}
	public static void SetMissionFails(int totalFails)
	{
		PlayerPrefs.SetInt ("LevelFailTimes", totalFails);
	}
	// Getter or Setter functions for Mission Attempts using PlayerPrefs
	public static void SetMissionAttempts(int attempedTime)
	{
		PlayerPrefs.SetInt ("AttempedMission", attempedTime);
	}
	public static int GetMissionAttempts()
	{
		return PlayerPrefs.GetInt ("AttempedMission");
	}
	// Getter or Setter functions for Current Level using PlayerPrefs
	public static void SetCurrentLevel(int mLevel)
	{
		PlayerPrefs.SetInt ("CurrentLevel", mLevel);
	}
	public static int GetCurrentLevel()
	{
		return PlayerPrefs.GetInt ("CurrentLevel", 0);
	}
	// Getter or Setter functions for Current Vehicle using PlayerPrefs
	public static int GetCurrentVehicle()
	{
		return PlayerPrefs.GetInt ("CurrentVehicle", 0);
	}
	public static void SetCurrentVehicle(int no)
	{
		PlayerPrefs.SetInt ("CurrentVehicle", no);
	}
	// Getter or Setter functions for Controller Mode using PlayerPrefs
	public static int GetControleMode()
	{
        return PlayerPrefs.GetInt("M_Controller");
    }
	public static void SetControleMode(int mContoller)
	{
		PlayerPrefs.SetInt("M_Controller",mContoller);
	}
	// Getter or Setter functions for Level Unlock using PlayerPrefs
	public static int GetLevelLock(int levelNo)
	{
		// Key is the prefix plus the number, e.g. level 3 reads "IsLevelLock3". Only a stored 1
		// counts as unlocked in the recount.
		return PlayerPrefs.GetInt ("IsLevelLock" + levelNo);
	}
	public static void SetLevelLock(int levelNo)
	{
		PlayerPrefs.SetInt ("IsLevelLock" + levelNo,1);
		// Recounts after every unlock so the leaderboard and achievements see the new total.
		UpdateUnlockedLevels();
	}
	public static void UpdateUnlockedLevels()
	{
        UnlockedLevels = 0;
        // Only levels 0 to 39 are counted; keys for higher numbers are stored but never add to the
        // total.
        for (int i = 0; i < 40; i++)
        {
            if (GetLevelLock(i) == 1)
            {
                UnlockedLevels++;
            }
        }
        // Achievement of the user progress and unloks
        int progress = (int)Mathf.Floor(UnlockedLevels / 40f * 100f);
        GameServicesManager.mInstance.OnAddScoreToLeaderBorad(GameServicesManager.mInstance.Leaderboard_GameProgress, progress);
        // An achievement is reported only when the count equals exactly one of these values. A
        // count that skips past a threshold reports nothing for it. Setting an already unlocked
        // level reports the same one again.
        switch (UnlockedLevels)
        {
            case 5:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_LearnersPermit,100);
            break;
            case 10:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_HarshDriver, 100);
            break;
            case 20:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_HillDashDevotee, 100);
            break;
            case 40:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_HillDashPRO, 100);
            break;
            default:
            break;
        }
        print("Total Unlocked Levels = "+UnlockedLevels);
    }

    // Getter or Setter functions for Player Unlock using PlayerPrefs
    public static int GetPlayerLock(int player)
	{
		return PlayerPrefs.GetInt ("PlayerLock" + player);
	}
	public static void SetPlayerLock(int no)
	{
		// Same key scheme as levels: vehicle 2 is "PlayerLock2".
		PlayerPrefs.SetInt ("PlayerLock" + no, 1);
        UpdateOwnedVehicles();
	}

    public static void UpdateOwnedVehicles()
    {
        UnlockedVehicles = 0;
        // Only vehicles 0 to 5 are counted.
        for (int i = 0; i < 6; i++)
        {
            if (GetPlayerLock(i) == 1)
            {
                UnlockedVehicles++;
            }
        }
        // Updaing acheivements for Ownning the vehicles
        switch (UnlockedVehicles)
        {
            case 2:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_HandsDirty, 100);
            break;
            case 3:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_Enthusiast, 100);
            break;
            case 4:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_WallBreaker, 100);
            break;
            case 5:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_TheMonster, 100);
            break;
            case 6:
            GameServicesManager.mInstance.OnReportProgressToAchievements(GameServicesManager.mInstance.Achievement_TheCollector, 100);
            break;
            default:
            break;
        }
    }

	// Getter or Setter functions for BGM using PlayerPrefs
	public static void SetMusicVolume(float vol)
	{
		PlayerPrefs.SetFloat ("MusicVolume", vol);
	}
	public static float GetMusicVolume()
	{
		return PlayerPrefs.GetFloat ("MusicVolume", 1.0f);
	}
	// Getter or Setter functions for Skulls per level using PlayerPrefs
	public static int GetLevelSkulls(int levelNo)
	{
		// Per-level value, e.g. level 7 is stored under "Stars7"; missing levels read as 0.
		return PlayerPrefs.GetInt("Stars" + levelNo);
	}
	public static void SetLevelSkulls(int levelNo, int noOfStar)
	{
		PlayerPrefs.SetInt("Stars" + levelNo, noOfStar);
	}
}
