/*
 * Gives the current time shifted by an adjustable number of seconds, computed at most once per
 * frame. Now recomputes only when invalidated. Start, Update and the timeOffset setter all set
 * that flag, so repeated reads between updates return the same value. The instance registers
 * itself on Awake and removes itself on OnDestroy.
 */
using System;
using System.Collections;
using Utils;

public class DateTimeManager : SingletonBehaviour, IDateTimeProvider {

    public static DateTimeManager instance {
        get {
            return GetInstance<DateTimeManager>();
        }
    }

    private void Awake()
    {
        RegisterInstance();
    }

    private float _timeOffset = 0f;
    private DateTime _now;
    private bool invalidated = true;

    private void Start() {
        invalidated = true;
    }

    private void Update() {
        invalidated = true;
    }
		
	public float timeOffset {
		get {
			return _timeOffset;
		}
		set {
			_timeOffset = value;
            invalidated = true;
		}
	}

	public DateTime Now {
		get {
            if (invalidated)
            {
                invalidated = false;
                // For example, a timeOffset of 3600 puts Now one hour ahead of the local system
                // time.
                _now = GetOffsetedDateTimeNow();
            }
            return _now;
		}
	}

    private DateTime GetOffsetedDateTimeNow() {
        if (timeOffset != 0f) {
            return DateTime.Now.AddSeconds(timeOffset);
        } else {
            return DateTime.Now;
        }
    }

    // A coroutine that waits until a certain date and time
    public IEnumerator WaitUntilDateTime(DateTime dateTime) {
        // The coroutine checks this once per frame against the cached Now.
        while (dateTime > Now) {
            yield return null;
        }
    }

    void OnDestroy()
    {
        RemoveInstance();
    }
}
