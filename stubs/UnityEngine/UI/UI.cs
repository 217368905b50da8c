// Stand-in for the Unity engine's UI: Text, Image and Button. Nothing is drawn; a click is the
// stand-in's call to onClick.Invoke.
using System;

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Color color = new Color (1, 1, 1);
	}

	public class Button : Behaviour
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent
		{
			Action listeners = () => { };

			public void AddListener (Action listener) => listeners += listener;
			public void Invoke () => listeners ();
		}
	}
}
