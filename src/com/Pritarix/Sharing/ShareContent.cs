/*
 * Shares the game's name and promotional text through Android's send mechanism. Share builds an
 * ACTION_SEND intent with a plain-text subject and body taken from Constants, then starts it from
 * Unity's current activity.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using com.Pritarix.Sharing;

namespace com.Pritarix.Sharing
{
internal class ShareContent : MonoBehaviour {

    [DllImport("__Internal")]
	private static extern string NativeShareiOS (string content, string imagePath);


	public void Share()
	{
        AndroidSharing(Constants.GAME_NAME , Constants.SHARE_MSG_ANDROID);
	}

	void AndroidSharing(string gameName, string content)
	{
		//create intent object

		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

		//instantiate intent object

		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");

		//call setAction method

		intentObject.Call<AndroidJavaObject>("setAction",intentClass.GetStatic<string>("ACTION_SEND"));
		// The text/plain type limits receivers to apps that accept plain-text sends.
		intentObject.Call<AndroidJavaObject>("setType","text/plain");
		// The game name becomes the standard subject extra and the message becomes the text extra.
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_SUBJECT"),gameName);
		intentObject.Call<AndroidJavaObject>("putExtra",intentClass.GetStatic<string>("EXTRA_TEXT"),content);

		//get unity activity

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");

		//get current activity

		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

		//Call intent object

		currentActivity.Call("startActivity",intentObject);

	}
}
}
