// Sign-in platform stand-in for Google Play Games: Activate makes the Social stand-in the active platform.
namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static void Activate ()
		{
			UnityEngine.Social.activated = true;
		}
	}
}
