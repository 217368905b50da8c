/*
 * Base for the screens run by StateMachine: active mirrors the GameObject's own active flag, and
 * subclasses provide entry, per-frame and exit hooks.
 */
using UnityEngine;

namespace GameUI.States
{
	public abstract class StateBehaviour : MonoBehaviour
	{
		public string stateName;

		public bool active {
			get {
				return this.gameObject.activeSelf;
			}
			set {
				this.gameObject.SetActive (value);
			}
		}

		public abstract void StartState ();
		public abstract void UpdateState ();

		public abstract void FinishState ();
	}
}
