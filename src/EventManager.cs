/*
 * Acts as a central hub where game code and UI buttons report gameplay, unlock and purchase
 * happenings, and where any number of listeners can subscribe without knowing who sent them. Each
 * delegate type backs one static event, and each public raise method invokes its event only when
 * at least one handler is attached. Because the events are static, subscriptions belong to the
 * class rather than to a particular manager object. Awake keeps one persistent object reachable
 * through Instance. The full-game unlock is done directly instead of through an event: it writes
 * player preferences and then refreshes any selection screens that exist.
 */
using UnityEngine;

public class EventManager : MonoBehaviour
{

	// the active EventManager object
	public static EventManager Instance;

	// define a collection of delegates for different raisable events
	public delegate void AbilityStartAction();
	public delegate void AbilityEndAction();
	public delegate void MedalCollectAction();
	public delegate void ClockCollectAction();
	public delegate void LevelCompleteAction();
	public delegate void LevelFailedAction();
	/// <summary>
	/// The three selection delegates carry a string chosen by the caller, and the raise methods
	/// pass it to every handler unchanged.
	/// </summary>
	public delegate void VaultSelectAction(string vault);
	public delegate void ClimbSelectAction(string climb);
	public delegate void SlideSelectAction(string slide);
	public delegate void GameplayReviveAction();
	public delegate void SprintBoostAction();
	public delegate void LevelUnlockAction();
	public delegate void AnimationUnlockAction();
	public delegate void EarnMedalsAction();
	public delegate void UnlockFullGameAction();
	public delegate void PurchaseMedalsAction();
	public delegate void HealthBoostersAction();
	public delegate void StaminaBoostersAction();


	// hook up UI event handlers in inspecter and link them to the event system's functions specified below
	public static event AbilityStartAction OnAbilityStart;
	public static event AbilityEndAction OnAbilityEnd;
	public static event MedalCollectAction OnMedalCollect;
	public static event ClockCollectAction OnClockCollect;
	public static event LevelCompleteAction OnLevelComplete;
	public static event LevelFailedAction OnLevelFailed;
	public static event VaultSelectAction OnVaultSelect;
	public static event ClimbSelectAction OnClimbSelect;
	public static event SlideSelectAction OnSlideSelect;
	public static event GameplayReviveAction OnRevive;
	public static event SprintBoostAction OnSprintBoost;
	public static event LevelUnlockAction OnLevelUnlock;
	public static event AnimationUnlockAction OnAnimationUnlock;
	public static event EarnMedalsAction OnEarnMedals;
	public static event UnlockFullGameAction OnUnlockFullGame;
	public static event PurchaseMedalsAction OnPurchaseMedals;
	public static event HealthBoostersAction OnHealthBooster;
	public static event StaminaBoostersAction OnStaminaBooster;
    

    void Awake()
	{
		// The first manager to wake becomes Instance. A later copy, for example one placed in a
		// newly loaded scene, finds Instance set to another object and destroys its own game
		// object.
		if (Instance == null)
		{
			Instance = this;
		}
		else
		if (Instance != this)
		{
			Destroy(gameObject);
		}
		DontDestroyOnLoad(gameObject);
	}
	/*Using the 'Raise' system, the EventManager can be told that a particular event has occured.

	 * This allows a lot of decoupling if used correctly because any number of event handlers can be attached on the 'receiving' 
	 * side/end - meaning a custom event callback handler can be code - without having to have any direct access to the
	 * code of the 'event origin' or 'raising' code.
	 * 
	 */
	public void AbilityStart()
	{
        // Invoking an event with no subscribers would throw a NullReferenceException, so every
        // raise method checks for null first. Attached handlers run in the order they were added.
        if (OnAbilityStart != null)
        {
            OnAbilityStart();
        }
	}
	public void AbilityEnd()
	{
        if (OnAbilityEnd != null)
        {
            OnAbilityEnd();
        }
	}
	public void MedalCollect()
	{
        if (OnMedalCollect != null)
        {
            OnMedalCollect();
        }
	}
	public void ClockCollect()
	{
        if (OnClockCollect != null)
        {
            OnClockCollect();
        }
	}
	public void LevelCompleteEvent()
	{
        if (OnLevelComplete != null)
        {
            OnLevelComplete();
        }
	}
	public void LevelFailedEvent()
	{
        if (OnLevelFailed != null)
        {
            OnLevelFailed();
        }
	}
	public void VaultSelectEvent( string vault )
	{
        if (OnVaultSelect != null)
        {
            OnVaultSelect(vault);
        }
	}
	public void ClimbSelectEvent( string climb )
	{
        if (OnClimbSelect != null)
        {
            OnClimbSelect(climb);
        }
	}
	public void SlideSelectEvent( string slide )
	{
        if (OnSlideSelect != null)
        {
            OnSlideSelect(slide);
        }
	}
    public void GameplayReviveEvent()
    {
        if (OnRevive != null)
        {
            OnRevive();
        }
    }
    public void SprintBoostEvent()
    {
        if (OnSprintBoost != null)
        {
            OnSprintBoost();
        }
    }

    public void LevelUnlockEvent()
    {
        if (OnLevelUnlock != null)
        {
            OnLevelUnlock();
        }
    }
    public void AnimationUnlockEvent()
    {
        if (OnAnimationUnlock != null)
        {
            OnAnimationUnlock();
        }
    }
    public void EarnMedalsEvent()
    {
        if (OnEarnMedals != null)
        {
            OnEarnMedals();
        }
    }
    public void UnlockFullGameEvent()
    {
        // Unlike the other raise methods, this one does not invoke OnUnlockFullGame and performs
        // the unlock itself.
        UnlockFullGame();
    }
    public void PurchaseMedalsEvent()
    {
        if (OnPurchaseMedals != null)
        {
            OnPurchaseMedals();
        }
    }
    public void HealthBoostersEvent()
    {
        if (OnHealthBooster != null)
        {
            OnHealthBooster();
        }
    }
    public void StaminaBoostersEvent()
    {
        if (OnStaminaBooster != null)
        {
            OnStaminaBooster();
        }
    }

    private void UnlockFullGame()
    {
        Debug.Log("Unlocking Missions");
        PlayerPrefs.SetInt("FullGameUnlocked", 1);

        // Each of the three mission keys is set to 5. Save then writes all the values to disk
        // immediately, rather than waiting for the application to quit.
        PlayerPrefs.SetInt("Mission1Levels", 5);
        PlayerPrefs.SetInt("Mission2Levels", 5);
        PlayerPrefs.SetInt("Mission3Levels", 5);


        PlayerPrefs.Save();

        // Each selection screen is refreshed only if its instance currently exists, so an unlock
        // made elsewhere still stores the preferences.
        if (MissionSelection.instance != null)
        {
            MissionSelection.instance.SetMissionsLock();
        }
        if (LevelSelection.instance != null)
        {
            LevelSelection.instance.SetLevelsLock();
        }

        // This runs after the preferences are saved, so the stored unlock persists whatever
        // happens in this final call.
        GameSettings.instance.UnlockAllAnimations();
    }

}
