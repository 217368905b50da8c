using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Calls back once after a delay in real time, so planned calls still come at a time scale of zero.
/// </summary>
public class RealtimeDelayDelegator : MonoBehaviourSingleton<RealtimeDelayDelegator>
{
	readonly List<(float atRealtime, Action callback)> plannedCalls = new List<(float, Action)> ();

	public void Plan (float seconds, Action callback)
	{
		plannedCalls.Add ((Time.realtimeSinceStartup + seconds, callback));
	}

	/// <summary>
	/// Due calls are taken out before any runs, so a callback may plan another.
	/// </summary>
	void Update ()
	{
		var dueCalls = plannedCalls.FindAll (call => Time.realtimeSinceStartup >= call.atRealtime);
		plannedCalls.RemoveAll (dueCalls.Contains);

		foreach (var call in dueCalls) {
			call.callback ();
		}
	}
}
