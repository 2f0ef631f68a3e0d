/*
 * Runs a countdown for each timed power-up and ties it to the buff UI and the player's end
 * handlers. Init builds one PowerUpTimeListener per item type, with start, per-frame fill and end
 * callbacks. UsePowerUp starts the matching timer with its duration from GeneralDataManager, and
 * Update ticks every timer while the game is not paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemPowerUpManager : MonoBehaviourSingleton<ItemPowerUpManager> {

	public List<PowerUpTimeListener> PowerUpTimeListeners = new List<PowerUpTimeListener>();

	void Start ()
	{
		Init();
	}

	public void Init()
	{
		InitTimeListener(ItemType.Magnet,MonoBehaviourSingleton<PlayerController>.Instance.EndMagnet);
		InitTimeListener(ItemType.Shield,MonoBehaviourSingleton<PlayerController>.Instance.EndShield);
		InitTimeListener(ItemType.DoubleCoin,MonoBehaviourSingleton<PlayerController>.Instance.EndDoubleCoin);
		InitTimeListener(ItemType.SuperShield,MonoBehaviourSingleton<PlayerController>.Instance.EndSuperShield);
		InitTimeListener(ItemType.Accelerator,MonoBehaviourSingleton<PlayerController>.Instance.EndAccelerator);
		InitTimeListener(ItemType.Jetpack,MonoBehaviourSingleton<PlayerController>.Instance.EndJetpack);
		InitTimeListener(ItemType.Giant,MonoBehaviourSingleton<PlayerController>.Instance.EndGiant);
	}

	void InitTimeListener(ItemType type,System.Action<bool> endAction=null)
	{
		PowerUpTimeListener powerUp = new PowerUpTimeListener((int)type);
		// Shield_End is false from the moment a shield timer starts until it ends.
		powerUp.OnTimeStart += delegate 
		{
			MonoBehaviourSingleton<UIToolBuff>.Instance.StartBuffItem(type);
			if(type.Equals(ItemType.Shield))
				GameUIController.Shield_End = false;
		};
		// Receives the remaining fraction on each running frame, from 1 down to 0; the cooldown
		// displays follow it only while their matching Use flag is set.
		powerUp.LocalUpdateFillAmount += delegate (float fill) {
			UIControl.USEITEM = true;
			MonoBehaviourSingleton<UIToolBuff>.Instance.ShowBuffItem(type, fill);
			if (type.Equals (ItemType.SuperShield) && GameUIController.SuperShiled_Use) {
				MonoBehaviourSingleton<GameUIController>.Instance.ShowSuperShield_CD (fill);
			}
			if (type.Equals (ItemType.Magnet) && GameUIController.Magent_Use) {
				MonoBehaviourSingleton<GameUIController>.Instance.ShowMagent_CD (fill);
			}
		};
		// reset is passed on to the player's end handler: true from StopAllPowerUp, false when the
		// time runs out.
		powerUp.OnTimeEnd += delegate (bool reset) {
			MonoBehaviourSingleton<UIToolBuff>.Instance.EndBuffItem(type);
			if((type.Equals(ItemType.SuperShield))&& GameUIController.SuperShiled_Use)
			{
				GameUIController.SuperShiled_Use = false;
				MonoBehaviourSingleton<GameUIController>.Instance.EndTool_CD(0);
			}
			if((type.Equals(ItemType.Magnet))&& GameUIController.Magent_Use)
			{
				GameUIController.Magent_Use = false;
				MonoBehaviourSingleton<GameUIController>.Instance.EndTool_CD(2);
			}

			if(type.Equals(ItemType.Shield))
				GameUIController.Shield_End=true;
			if(endAction!=null)
			{
				endAction(reset);
			}
		};
		AddPowerUpTimeListener(powerUp);
	}

	/// <summary>
	/// Init must have run first, because the listener is used without a null check; calling this
	/// during a running power-up restarts its full duration.
	/// </summary>
	public void UsePowerUp(ItemType type)
	{
		PowerUpTimeListener listener = GetListener((int)type);
	
		listener.OnStart(SingletonObject<GeneralDataManager>.Instance.GetPowerUpLastTime(type));
	}

	/// <summary>
	/// The bought start sprint is a super shield for 10 s.
	/// </summary>
	public void UseStartSprint()
	{
		PowerUpTimeListener listener = GetListener((int)ItemType.SuperShield);
		
		listener.OnStart(10f);
	}

	public void StopPowerUp(ItemType type,bool reset = false)
	{
		PowerUpTimeListener listener = GetListener((int)type);

		if(listener!=null)
			listener.OnEnd(reset);
	}

	public void StopAllPowerUp()
	{
		// OnEnd fires for every listener, running or not, so every end callback and player end
		// handler runs with reset true.
		for(int i = 0;i<PowerUpTimeListeners.Count;i++)
		{
			PowerUpTimeListeners[i].OnEnd(true);
		}
	}
	
	public bool IsInSpecialSpeed()
	{
		return IsInPowerUp(ItemType.Accelerator)||IsInPowerUp(ItemType.Jetpack)||IsInPowerUp(ItemType.SuperShield)||IsInPowerUp(ItemType.Giant);
	}
	
	public bool IsInPowerUp(ItemType type)
	{
		PowerUpTimeListener listener = GetListener((int)type);

		if(listener!=null)
			return listener.IsPowerUp();

		return false;
	}

	public bool IsInShield()
	{
		return IsInPowerUp(ItemType.Shield)||IsInPowerUp(ItemType.SuperShield);
	}

	public PowerUpTimeListener GetListener(int listenerId)
	{
		PowerUpTimeListener listener = null;

		// Checks the whole list without breaking, so among duplicate ids the last one wins;
		// returns null when none match.
		for(int i = 0;i<PowerUpTimeListeners.Count;i++)
		{
			if(PowerUpTimeListeners[i].IsSamePowerUp(listenerId))
			{
				listener = PowerUpTimeListeners[i];
			}
		}

		return listener;
	}

	void AddPowerUpTimeListener(PowerUpTimeListener powerUpTimeListener)
	{
		PowerUpTimeListeners.Add(powerUpTimeListener);
	}

	void Update()
	{
		if(MonoBehaviourSingleton<GameController>.Instance.IsGamePaused)
		{
			return;
		}

		for(int i = 0;i<PowerUpTimeListeners.Count;i++)
		{
			PowerUpTimeListeners[i].OnUpdate(Time.deltaTime);
		}
	}
}


/// <summary>
/// One power-up countdown: _lastTime is the seconds left, and _totalTime is the full duration that
/// the fill fraction divides by.
/// </summary>
public class PowerUpTimeListener
{
	int _listenerId;

	bool _isRunning;
	float _lastTime;
	float _totalTime;


	public delegate void UpdateFillAmount(float fill);
	public event UpdateFillAmount LocalUpdateFillAmount;

	public System.Action<bool> OnTimeEnd;
	public System.Action OnTimeStart;

	public PowerUpTimeListener(int listenerId)
	{
		_isRunning = false;
		_listenerId = listenerId;
	}

	public void OnStart(float totaltime)
	{
		_isRunning = true;
        _lastTime = totaltime;
        _totalTime = totaltime;

		if(OnTimeStart!=null)
		{
			OnTimeStart();
		}

	}


	/// <summary>
	/// The end check runs before the subtraction, so 10 s at 0.5 s frames reports fills 1.0, 0.95
	/// down to 0.05, then 0 on the frame at exactly zero, and ends on the next frame.
	/// </summary>
	public void OnUpdate(float deltaTime)
	{
		if(_isRunning)
		{
			if(_lastTime<0)
			{
				OnEnd();
			}
			else
			{
				if(LocalUpdateFillAmount!=null)
				{
					LocalUpdateFillAmount(_lastTime/_totalTime);
				}

			}
			_lastTime-=Time.deltaTime;
		}
	}

	public void OnEnd(bool reset = false)
	{
		_lastTime = 0;
		_isRunning = false;

		if(OnTimeEnd!=null)
			OnTimeEnd(reset);
	}

	public bool IsSamePowerUp(int listenerId)
	{
		return _listenerId == listenerId;
	}

	/// <summary>
	/// Already false on the frame the time reaches exactly zero, although OnUpdate has not ended
	/// the timer yet.
	/// </summary>
	public bool IsPowerUp()
	{
		return _lastTime>0;
	}


}
