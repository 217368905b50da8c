// Stand-in for the Google Analytics plug-in: it sends nothing, and prints the hits it dispatches.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	readonly List<string> hits = new List<string> ();

	public void StartSession () => Console.WriteLine ("Analytics: session started");
	public void LogScreen (string screenName) => hits.Add ("screen " + screenName);

	public void DispatchHits ()
	{
		hits.ForEach (hit => Console.WriteLine ("Analytics: " + hit));
		hits.Clear ();
	}
}
