/*
 * Pause screen state: on entry it dims the background, plays the window's Show animation and tries
 * to show an ad tagged for pausing; on exit it hides the background. The return button goes back
 * to Gameplay.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI.States
{
	public class PauseStateBehaviour : StateBehaviour
	{
		public Button returnButton;
		public Animator windowAnimatorToShowOnStart;

		void Awake ()
		{
			returnButton.onClick.AddListener (OnClickReturnButton);
		}

		void OnClickReturnButton ()
		{
			// The listener stays attached while the state is inactive, so a click counts only when
			// this state is shown.
			if (active) {
				MonoBehaviourSingleton<StateMachine>.get.ChangeStateTo ("Gameplay");
			}
		}

		public override void StartState ()
		{
			MonoBehaviourSingleton<BlackBackgroundControllerBehaviour>.get.Show ();
			windowAnimatorToShowOnStart.SetTrigger ("Show");

			HeyzapHelper.TryToShowAdOnState("pause");
		}
		
		public override void UpdateState ()
		{
		}
		
		public override void FinishState ()
		{
			MonoBehaviourSingleton<BlackBackgroundControllerBehaviour>.get.Hide ();
		}
	}
}
