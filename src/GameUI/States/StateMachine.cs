/*
 * Runs exactly one current screen state at a time. State changes go into a queue and are applied
 * at the start of Update, before the current state's UpdateState. Each switch finishes and hides
 * the old state, then shows and starts the new one. It then runs an optional callback and logs the
 * screen name to analytics. Awake also starts the analytics session, initializes the ad helper,
 * limits autorotation to landscape and enters the starting state at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameUI.States
{
	public class StateMachine : MonoBehaviourSingleton<StateMachine>
	{
		public delegate void OnStateChanged ();

		public GoogleAnalyticsV3 googleAnalitycs;
		public string startingStateName;
		public List<StateBehaviour> states = new List<StateBehaviour> ();
		Dictionary<string, StateBehaviour> stateNamesToStates = new Dictionary<string, StateBehaviour> ();

		void Awake ()
		{
			foreach (var state in states) {
				// Dictionary.Add throws if two states share a stateName, so names must be unique.
				stateNamesToStates.Add (state.stateName, state);
			
				// Every state starts hidden; only the one that is entered gets activated.
				state.active = false;
			}
			
			googleAnalitycs.StartSession ();

			HeyzapHelper.Initialize();

			Screen.autorotateToLandscapeLeft = true;
			Screen.autorotateToLandscapeRight = true;
			Screen.autorotateToPortrait = false;
			Screen.autorotateToPortraitUpsideDown = false;
			Screen.orientation = ScreenOrientation.AutoRotation;

			ChangeStateTo (startingStateName);

			// Applies the queued starting state right away, so a current state exists before the
			// first Update.
			ProcessNextState (stateChangesInfos.Dequeue ());
		}

		public StateBehaviour currentState { get; private set; }

		Queue<StateChangeInfo> stateChangesInfos = new Queue<StateChangeInfo> ();

		class StateChangeInfo
		{
			public StateBehaviour nextState;
			public OnStateChanged onNextStateProcessed;
		}

		public T GetCurrentStateAs<T> () where T: StateBehaviour
		{
			return currentState as T;
		}

		public bool CurrentStateIs<T>() where T: StateBehaviour
		{	
			return currentState is T;
		}

		/// <summary>
		/// An unknown name logs a warning and changes nothing. Otherwise the request waits in the
		/// queue until the next Update or Awake processes it.
		/// </summary>
		public void ChangeStateTo (string stateName, OnStateChanged onStateChanged = null)
		{
			StateBehaviour newNextState;
						
			if (!stateNamesToStates.TryGetValue (stateName, out newNextState)) {
				Debug.LogWarning ("State " + stateName + " isn't defined!");
				return;
			}

			stateChangesInfos.Enqueue (new StateChangeInfo(){
				nextState = newNextState,
				onNextStateProcessed = onStateChanged
			});
		}

		void Update ()
		{		
			// The loop checks the count on every pass, so changes queued by a callback during
			// processing are applied in this same frame.
			while (stateChangesInfos.Count > 0) {
				ProcessNextState (stateChangesInfos.Dequeue ());
			}

			if (currentState != null) {
				currentState.UpdateState ();
			}

			// The Escape key is forwarded to the ad SDK's back-press handling.
			if (Input.GetKeyUp(KeyCode.Escape)) {
				Heyzap.HeyzapAds.OnBackPressed();
			}
		}

		void ProcessNextState (StateChangeInfo info)
		{
			if (currentState != null) {
				currentState.FinishState ();
				// The old state finishes before it is hidden, and the new one is activated before
				// StartState, so each hook runs on an active object.
				currentState.active = false;
			}
		
			currentState = info.nextState;
			info.nextState = null;
		
			currentState.active = true;
			currentState.StartState ();
		
			// The callback runs after the new state's StartState, so it sees that state as current
			// and may queue a further change.
			if (info.onNextStateProcessed != null) {
				info.onNextStateProcessed ();
				info.onNextStateProcessed = null;
			}

			googleAnalitycs.LogScreen(currentState.stateName);
			googleAnalitycs.DispatchHits();
		}
	}
}
