/*
 * Fires onEnableEvent when enabled, but only if the remove-ads PlayerPrefs value isn't 1, and
 * fires onDisableEvent on every disable.
 */
using UnityEngine;
using UnityEngine.Events;

public class mActionOnEnable : MonoBehaviour
{
	public UnityEvent onEnableEvent;
	public UnityEvent onDisableEvent;
	public bool isAdCheck;

	private void OnEnable()
	{
		// Both branches invoke the event when ads are not removed, so isAdCheck doesn't change the
		// result.
		if (PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs,0) != 1 && !isAdCheck)
		{
			onEnableEvent.Invoke();
		}
		else if (isAdCheck && PlayerPrefs.GetInt(AdsPlugin._RemoveAdPrefs, 0) != 1)
		{
			onEnableEvent.Invoke();
		}
	}

    private void OnDisable()
    {
		onDisableEvent.Invoke();
	}
}
