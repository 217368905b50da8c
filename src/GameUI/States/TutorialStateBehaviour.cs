/*
 * Tutorial screen state: on entry it dims the background and plays the window's Show animation,
 * and on exit it hides the background. The OK button returns to Gameplay, but only while this
 * state is current.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GameUI.States
{
	public class TutorialStateBehaviour : StateBehaviour
	{
		public Button okButton;
		public Animator windowAnimatorToShowOnStart;

		void Awake ()
		{
			okButton.onClick.AddListener (OnClickOK);
		}

		public override void StartState ()
		{
			MonoBehaviourSingleton<BlackBackgroundControllerBehaviour>.get.Show ();
			windowAnimatorToShowOnStart.SetTrigger ("Show");
		}

		public override void UpdateState ()
		{
		}

		public override void FinishState ()
		{
			MonoBehaviourSingleton<BlackBackgroundControllerBehaviour>.get.Hide ();
		}

		void OnClickOK ()
		{
			if (active) {
				MonoBehaviourSingleton<StateMachine>.get.ChangeStateTo ("Gameplay");
			}
		}
	}
}
