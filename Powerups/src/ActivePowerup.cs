/*
 * Base component for a timed effect on the player. Once it is enabled and Restart has been called,
 * Update moves a three-state machine from Starting through Normal to Ending and then calls Finish.
 * Subclasses override the per-state hooks and the two timing tests. Duration comes from
 * GetDuration, and startTime is set by Reset; both feed the end checks and GetTimeLeft. Elapsed
 * time is read from Time.time since Reset, not counted in updates.
 */
using UnityEngine;

public abstract class ActivePowerup : MonoBehaviour
{
	public enum State
	{
		Starting,
		Normal,
		Ending
	}
	
	public GameObject powerupEndEffectPrefab;
	public Powerups.PowerupDescription powerupDescription;
	public PowerupAnimation powerupStartAnimation;
	public MonsterController playerController;
	
	protected State state;
	private float duration;
	protected float startTime;
	
	public float endingDuration = 1f;
	
	protected ActivePowerup()
	{
	}
	
	public virtual void Awake()
	{
		// Starts disabled, so Update does nothing until CreateActivePowerup enables the component
		// and calls Restart.
		enabled = false;
	}
		
	public virtual void Restart()
	{
		state = State.Starting;
		duration = GetDuration();
		Reset();
	
		// Only a positive duration is shown on the countdown panel.
		if (duration > 0)
		{
			MainGame.instance.powerupCountDownPanel.ShowPowerup(this);
		}
	}
	
	public virtual void Reset()
	{
		startTime = Time.time;
	}
	
	public virtual void StartEnding()
	{
		state = State.Ending;
	}
	
	protected virtual float GetDuration()
	{
		return powerupDescription.duration;
	}
	
	protected virtual bool IsTimeToStartEnding()
	{
		// Ending begins endingDuration before the end. With duration 10 and endingDuration 1, it
		// starts 9 seconds after Reset. A permanent description never reaches it.
		return (!powerupDescription.IsPermanent()) && (Time.time - startTime >= duration - endingDuration);
	}
	
	protected virtual bool IsTimeToEnd()
	{
		return Time.time - startTime >= duration;
	}
	
	public float GetTimeLeft()
	{
		return duration - (Time.time - startTime);
	}
	
	public void Update()
	{
		if (MainGame.instance.gamePaused)
		{
			return;
		}
		
		if (playerController.IsDead())
		{
			return;
		}
	
		switch (state)
		{
		case State.Starting:
			{
				UpdateStarting();
			}
			break;
			
		case State.Normal:
			{
				UpdateNormal();
	
				// check end
				if (IsTimeToStartEnding())
				{
					StartEnding();
				}
			}
			break;
			
		case State.Ending:
			{
				UpdateEnding();
				
				if (IsTimeToEnd())
				{
					Finish();
				}
			}
			break;
		}
	}
	
	protected virtual void UpdateStarting()
	{
		state = State.Normal;
	}
	
	protected virtual void UpdateNormal()
	{
	}
	
	protected virtual void UpdateEnding()
	{
	}
	
	public virtual void Finish()
	{
		// Disabling stops Update, so the state machine halts after Finish until the next
		// activation.
		enabled = false;
		
		if (powerupEndEffectPrefab != null)
		{
			GameObject go = MainGame.instance.InstantiateEffectGameObject(powerupEndEffectPrefab);
			Utils.GameObjectUtils.AttachGameObjectToParent(go.transform, MainGame.instance.playerController.cachedTransform, true);
		}
	}
}
