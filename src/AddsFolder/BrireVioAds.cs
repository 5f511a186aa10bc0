/*
 * Bridges Unity and a Java-side ad manager on Android. getInstance lazily builds one persistent
 * GameObject that carries this component. The public methods init, setlistener, videoAds,
 * interstitialAds and BannerAds each look up the current Unity activity and the ADManager
 * singleton through JNI, then invoke one Java method with that activity; on any other platform
 * they do nothing. The three callbacks at the top go the other way, forwarding ad events to
 * showAds or UIHandler when those singletons exist. Application pause and resume are relayed to
 * the Java side as well.
 */
using UnityEngine;
using System;


namespace com.brirevio.ad
{
	public class BrireVioAds : MonoBehaviour
	{
		/// <summary>
		/// Set only by getInstance; OnApplicationPause reaches the Java bridge through this field,
		/// not through this.
		/// </summary>
		private static BrireVioAds instance;

		/// <summary>
		/// Forwards a loaded rewarded video to showAds; the log line still runs when showAds has no
		/// instance.
		/// </summary>
		public void VideoAdsLoadSuccess(){
            if(showAds.Instance != null)
            {
				showAds.Instance.RewardBasedVideo_OnAdLoaded();
			}
			Debug.Log("VideoAdsLoadSuccess");
		}

		public void VideoAdsCallBack(){
            if (showAds.Instance != null)
            {
				showAds.Instance.HandleRewardBasedVideoCompleted();
			}
			Debug.Log("VideoAdsCallBack");
		}
		/// <summary>
		/// Takes no ad state; it only asks UIHandler to refresh the reward button, and only if a
		/// UIHandler exists.
		/// </summary>
		public void DisableADButton(){
			if (UIHandler.instance != null)
			{
				UIHandler.instance.updateRewardAdsButton();
			}
			Debug.Log("DisableADButton");
		}

		public static BrireVioAds getInstance()
		{
			// The bool test uses Unity's object check, so a destroyed component also counts as
			// absent and a fresh GameObject is built.
			if (!instance) {
				GameObject obj = new GameObject ("SuperADSDK");
				// Keeps the bridge object, and so the name later handed to setListener, alive
				// across scene loads.
				DontDestroyOnLoad (obj);
				instance = obj.AddComponent<BrireVioAds>();
				Debug.Log ("SuperADSDK-Version 6.0");
			}
			return instance;
		}

		private void OnApplicationPause(bool pauseStatus)
		{
			// The flag is true when the app goes to the background and false on return; either way
			// the Java ADManager receives the current activity.
			if(pauseStatus){

				instance.onPause();				
				return;
			}
			else{
				instance.onResume();
				return;
			}
		}

		private void onPause()
		{
			Debug.Log("onpause");
			// Logging happens first, so the message appears on every platform while the JNI call
			// is Android only.
			if (Application.platform != RuntimePlatform.Android)
			{
				return;
			}
			// The chained using blocks release each JNI reference, innermost first, once the call
			// returns; the activity and ADManager are fetched anew on every call rather than
			// cached.
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass cls_ADManager = new AndroidJavaClass("com.brirevio.ad.ADManager"))

			//调用java中的静态方法
			using (AndroidJavaObject obj_ADManager = cls_ADManager.CallStatic<AndroidJavaObject>("getInstance"))
			{
				obj_ADManager.Call("onPause",obj_Activity);
			}


		}
		private void onResume()
		{
			Debug.Log("onresume");
			if (Application.platform != RuntimePlatform.Android)
			{
				return;
			}
			using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			using (AndroidJavaClass cls_ADManager = new AndroidJavaClass("com.brirevio.ad.ADManager"))

			//调用java中的静态方法
			using (AndroidJavaObject obj_ADManager = cls_ADManager.CallStatic<AndroidJavaObject>("getInstance"))
			{
				obj_ADManager.Call("onResume",obj_Activity);
			}

		}
		public void init(){
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				using (AndroidJavaClass cls_ADManager = new AndroidJavaClass("com.brirevio.ad.ADManager"))
				using (AndroidJavaObject obj_ADManager = cls_ADManager.CallStatic<AndroidJavaObject>("getInstance"))
				{
					Debug.Log("Init");
					obj_ADManager.Call("initWithUnity",obj_Activity);
				}
			}
		}
		public void setlistener(){
			// Passes this GameObject's name; for the object built by getInstance that is the name
			// given there.
			SetListener(transform.name);
		}
		
		/// <summary>
		/// Hands the Java ADManager the activity plus a GameObject name, which identifies this
		/// Unity object to the native side.
		/// </summary>
		private void SetListener(string m_gameObject)
		{

			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				using (AndroidJavaClass cls_ADManager = new AndroidJavaClass("com.brirevio.ad.ADManager"))
				using (AndroidJavaObject obj_ADManager = cls_ADManager.CallStatic<AndroidJavaObject>("getInstance"))
				{
					Debug.Log("setListener");
					obj_ADManager.Call("setListener",obj_Activity,m_gameObject);
				}
			}
		}
		
		public void videoAds(){
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				using (AndroidJavaClass cls_ADManager = new AndroidJavaClass("com.brirevio.ad.ADManager"))
				using (AndroidJavaObject obj_ADManager = cls_ADManager.CallStatic<AndroidJavaObject>("getInstance"))
				{
					Debug.Log("load Video");
					// The ad methods differ only in the Java method name they call: video here,
					// Insvideo for interstitials, BannerAds for the banner.
					obj_ADManager.Call("video",obj_Activity);
				}
			}
		}

	    
		public void interstitialAds(){
			if (Application.platform == RuntimePlatform.Android)
			{
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				using (AndroidJavaClass cls_ADManager = new AndroidJavaClass("com.brirevio.ad.ADManager"))
				using (AndroidJavaObject obj_ADManager = cls_ADManager.CallStatic<AndroidJavaObject>("getInstance"))
				{
					Debug.Log("load Ins");
					obj_ADManager.Call("Insvideo",obj_Activity);
				}
			}
		}

		public void BannerAds()
		{
            if (Application.platform == RuntimePlatform.Android)
            {
				using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				using (AndroidJavaObject obj_Activity = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				using (AndroidJavaClass cls_ADManager = new AndroidJavaClass("com.brirevio.ad.ADManager"))
				using (AndroidJavaObject obj_ADManager = cls_ADManager.CallStatic<AndroidJavaObject>("getInstance"))
				{
					Debug.Log("show Banner");
					obj_ADManager.Call("BannerAds", obj_Activity);
				}
			}
		}

	}
}
