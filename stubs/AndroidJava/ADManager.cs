// Stand-in for the Java side of the ad SDK, com.brirevio.ad.ADManager: no ads are fetched or
// shown. A reward video takes 3 seconds of game time to load; the game hears of it, and of a video
// watched to its end, through UnitySendMessage to the listener object it named.
using com.unity3d.player;
using UnityEngine;

namespace com.brirevio.ad
{
    public class ADManager
    {
        private const float loadSeconds = 3f;
        private static ADManager instance;
        private JavaThread thread;
        private string listener;
        private bool videoLoaded;
        private bool videoLoading;

        public static ADManager getInstance()
        {
            if (instance == null || instance.thread != JavaThread.Current)
            {
                instance = new ADManager { thread = JavaThread.Current };
            }
            return instance;
        }

        public void initWithUnity(object activity)
        {
            Debug.Log("ADManager init");
            loadVideo();
        }

        public void setListener(object activity, string gameObject)
        {
            listener = gameObject;
        }

        public void video(object activity)
        {
            if (videoLoaded)
            {
                Debug.Log("ADManager reward video shown to its end");
                videoLoaded = false;
                UnityPlayer.UnitySendMessage(listener, "VideoAdsCallBack", "");
                loadVideo();
            }
            else if (!videoLoading)
            {
                loadVideo();
            }
        }

        public void Insvideo(object activity)
        {
            Debug.Log("ADManager interstitial shown");
        }

        public void BannerAds(object activity)
        {
            Debug.Log("ADManager banner shown");
        }

        public void onPause(object activity)
        {
            Debug.Log("ADManager onPause");
        }

        public void onResume(object activity)
        {
            Debug.Log("ADManager onResume");
        }

        private void loadVideo()
        {
            videoLoading = true;
            thread.Post(loadSeconds, () =>
            {
                videoLoading = false;
                videoLoaded = true;
                UnityPlayer.UnitySendMessage(listener, "VideoAdsLoadSuccess", "");
            });
        }
    }
}
