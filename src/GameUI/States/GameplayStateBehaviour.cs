/*
 * A gameplay state that handles only its pause button: a click asks the state machine for "Pause",
 * but only while this state is active.
 */
using UnityEngine.UI;

namespace GameUI.States
{
	public class GameplayStateBehaviour : StateBehaviour
	{
		public Button pauseButton;

		void Awake ()
		{
			pauseButton.onClick.AddListener (OnClickPauseButton);
		}

		void OnClickPauseButton ()
		{
			if (active) {
				MonoBehaviourSingleton<StateMachine>.get.ChangeStateTo ("Pause");
			}
		}

		public override void StartState ()
		{
		}

		public override void UpdateState ()
		{
		}

		public override void FinishState ()
		{
		}
	}
}
