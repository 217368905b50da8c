/*
 * A session-wide count of animals on screen, which Clear sets back to zero.
 */
namespace Gameplay
{
	public static class SessionInfo
	{
		public static int animalsOnScreen;

		public static void Clear ()
		{
			animalsOnScreen = 0;
		}
	}
}
