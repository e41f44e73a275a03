/*
 * Passes the game's ad and analytics requests to static methods of a Java class, resolved once in
 * OnInit on Android. On Android, each public method calls the Java static method of matching name.
 * On other platforms most methods do nothing. In the Windows or macOS editor, the Show methods
 * that take a callback run it at once and return. On a device, those methods first store the
 * callback in a static field of RewardListener: RewardEvent, or WillShowEvent for interstitials. A
 * later show therefore replaces a callback that is still pending.
 */
using System;
using QFramework;
using UnityEngine;
namespace FindingLoveGame
{

    public class ADSystem : AbstractSystem, IADSystem
    {
        
        /// <summary>
        /// Stays null on every platform but Android, which is why each use below sits behind an
        /// Android platform check.
        /// </summary>
        private AndroidJavaClass mainActivityClass;
        /// <summary>
        /// Name handed to AndroidJavaClass; it must match the Java class that defines every static
        /// method called below.
        /// </summary>
        private string _className = "com.unity3d.player.GameMainActivity";

        protected override void OnInit()
        {
            Debug.Log("Start Running ADSystem");

            // Only Android builds create the Java handle, so the editor and iOS never touch it.
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass = new AndroidJavaClass(_className);
            }
        }

        public void ShowFeedAdForVisibility(bool isVisibility, Action cb = null)
        {
            // Editor shortcut: the callback runs synchronously, nothing is stored in
            // RewardListener, and no Java call is made.
            if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
                if(cb != null)
                {
                    cb();
                }
                return;
            }
            // The callback is only held here; running it is left to RewardListener. On iOS it is
            // still stored, but no ad call follows.
            RewardListener.RewardEvent = cb;
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("showFeedAdForVisibility", isVisibility);
            }
        }

        /// <summary>
        /// Load methods have no callback and no editor branch; off Android they do nothing.
        /// </summary>
        public void LoadFullVideoAd()
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("loadFullVideoAd");
            }
        }

        public void ShowFullVideoAd(Action cb = null)
        {
            if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
                if(cb != null)
                {
                    cb();
                }
                return;
            }
            RewardListener.RewardEvent = cb;
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("showFullVideoAd");
            }
        }

        public void LoadRewardVideoAd()
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("loadRewardVideoAd");
            }
        }

        public void ShowRewardVideoAd(Action cb = null)
        {
            if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
                if(cb != null)
                {
                    cb();
                }
                return;
            }
            RewardListener.RewardEvent = cb;
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("showRewardVideoAd");
            }
        }

        public void ShowInterstitialAd(Action cb = null)
        {  
            if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
                if(cb != null)
                {
                    cb();
                }
                return;
            }
            // Uses WillShowEvent rather than RewardEvent, so showing an interstitial does not
            // replace a pending reward callback.
            RewardListener.WillShowEvent = cb;
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("showInterstitialAd");
            }
        }

        public void ShowBannerAdForVisibility(bool isVisibility)
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("showBannerAdForVisibility", isVisibility);
            }
        }

        public void ShowInfeedAdForVisibility(bool isVisibility, Action cb = null)
        {
            if(Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor) {
                if(cb != null)
                {
                    cb();
                }
                return;
            }
            RewardListener.RewardEvent = cb;
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("showInfeedAdForVisibility", isVisibility);
            }
        }

        /// <summary>
        /// BuryPointSystem reaches the platform's event reporting through this method; off Android
        /// the event is dropped.
        /// </summary>
        public void OnEvent(string eventId)
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("onEvent", eventId);
            }
        }

        /**
         * 返回channelId
         */
        public string GetChannelId()
        {
            // Android asks the Java side, iOS gets the fixed value "appstore", and any other
            // platform, the editor included, gets an empty string.
            if(Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("渠道ID: ");
                Debug.Log(mainActivityClass.CallStatic<string>("getChannelId"));
                return mainActivityClass.CallStatic<string>("getChannelId");
            }
            else if(Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return "appstore";
            }
            return "";
        }

        /// <summary>
        /// Like the Load methods, this has no editor branch and no callback.
        /// </summary>
        public void ShowSplash()
        {
            if(Application.platform == RuntimePlatform.Android)
            {
                mainActivityClass.CallStatic("showSplash");
            }
        }
    }
}
