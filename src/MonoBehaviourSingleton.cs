using UnityEngine;

/// <summary>
/// Gives the scene's one T through get. It is found on first use and kept, and found again once
/// the kept one is destroyed.
/// </summary>
public class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T get {
		get {
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			return instance;
		}
	}
}
