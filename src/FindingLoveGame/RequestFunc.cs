/*
 * Scene component that fetches ad-control settings from the server at startup and copies them into
 * IADSystem2. Awake builds a request naming the channel, the control ids in stagesID, and any
 * sookie value stored earlier in PlayerPrefs. It then starts a coroutine that POSTs this request
 * as JSON. On a reply, the returned sookie is saved back to PlayerPrefs, and the flags and rates
 * in the xqnxsr_tjjl and xqnxsr_AD sections are parsed into the ad system.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Config;
using LitJson;
using Network;
using QFramework;
using UnityEngine;
using UnityEngine.Networking;

namespace FindingLoveGame
{
    public class RequestFunc : MonoBehaviour, IController
    {
        /// <summary>
        /// These ids are sent as controlIds; only the xqnxsr_tjjl and xqnxsr_AD sections of the
        /// reply are read below.
        /// </summary>
        public string[] stagesID = new string[] { "xqnxsr_tjjl", "xqnxsr_fc", "xqnxsr_zysj", "xqnxsr_ksgj", "xqnxsr_lxsy", "xqnxsr_jssb", "xqnxsr_AD" };
        private void Awake()
        {
            var channelId = this.GetSystem<IADSystem>().GetChannelId();
            // An empty channel id from IADSystem falls back to douyinh5.
            if(channelId == ""){
                channelId = "douyinh5";
            }
            Debug.Log("ChannelId : " + channelId);
            var storedSookie = PlayerPrefs.GetString("sookie");
            Log.I("soookiiiiieeeee" + storedSookie);
            // sookieData stays a bare object unless the stored string is longer than one
            // character, in which case it is parsed into a sookie.
            var sookieData = new object();
            if (storedSookie.Length > 1)
			{
                sookieData = JsonMapper.ToObject<sookie>(storedSookie);
            }
            Log.I(sookieData);
            var messageBO = new NetData()
            {
                version = "1.0.0",
                channelId = channelId,
                controlIds = stagesID,
                userId = "1234567891234567",
                sookie = sookieData
            };
            // LitJson serializes the public fields of NetData as the request body.
            var messageJson = JsonMapper.ToJson(messageBO);
            Log.I("sooooo111" + messageJson);
            var url = NetworkSglt.ServerUrl + "ad-control";
            StartCoroutine(PostRequest(url, messageJson));
        }
        /// <summary>
        /// Coroutine that sends one POST and applies the reply; the using declaration disposes the
        /// request when the coroutine ends.
        /// </summary>
        IEnumerator PostRequest(string url, string json)
        {
            using var uwr = new UnityWebRequest(url, "POST");
            byte[] jsonToSend = new UTF8Encoding().GetBytes(json);
            uwr.uploadHandler = new UploadHandlerRaw(jsonToSend);
            uwr.downloadHandler = new DownloadHandlerBuffer();
            uwr.SetRequestHeader("Content-Type", "application/json");
            uwr.SetRequestHeader("ec", "false");
            uwr.SetRequestHeader("appid", "YOUR_APP_ID");

            //Send the request then wait here until it returns
            yield return uwr.SendWebRequest();

            // Only a network error takes this branch; any other completion, including an HTTP
            // error status, goes on to be parsed below.
            if (uwr.isNetworkError)
            {
                Log.I("Error While Sending: " + uwr.error);
            }
            else
            {
                //if request successed
                Log.I("Received: " + uwr.downloadHandler.text);
                // Each lookup below assumes the key exists: data, its sookie and params entries,
                // and both sections inside params.
                var jsonObj = JsonMapper.ToObject(uwr.downloadHandler.text);
                var data = jsonObj["data"];
                var returnedSookie = data["sookie"];
                // The returned sookie is stored as JSON text so the next Awake can send it back.
                PlayerPrefs.SetString("sookie",returnedSookie.ToJson());
                PlayerPrefs.Save();
                var config = data["params"];
                var adData = config["xqnxsr_AD"];
                var adSystem = this.GetSystem<IADSystem2>();
                // Each value is parsed from its JSON text; scaleAnima reads a01 to show the guide
                // hand and a02 to enable pulsing.
                adSystem.a01 = bool.Parse(config["xqnxsr_tjjl"]["a01"].ToString());
                adSystem.a02 = bool.Parse(config["xqnxsr_tjjl"]["a02"].ToString());
                adSystem.a14 = bool.Parse(config["xqnxsr_tjjl"]["a14"].ToString());

                // scaleAnima multiplies j07 by 100 to get the icon's percent chance, and
                // RewardListener uses k01 and k03 to gate splash ads when the app resumes.
                adSystem.c02 = float.Parse(adData["c02"].ToString());
                adSystem.c03 = float.Parse(adData["c03"].ToString());
                adSystem.j07 = float.Parse(adData["j07"].ToString());
                adSystem.j08 = float.Parse(adData["j08"].ToString());
                adSystem.q01 = float.Parse(adData["q01"].ToString());
                adSystem.q02 = float.Parse(adData["q02"].ToString());
                adSystem.k01 = bool.Parse(adData["k01"].ToString());
                adSystem.k03 = float.Parse(adData["k03"].ToString());
                // Logs each raw value next to its parsed result.
                Log.I("a01 :" + config["xqnxsr_tjjl"]["a01"] +"-----"+ adSystem.a01);
                Log.I("a02 :" + config["xqnxsr_tjjl"]["a02"]+"-----"+ adSystem.a02);
                Log.I("a14 :" + config["xqnxsr_tjjl"]["a14"]+"-----"+ adSystem.a14);

                Log.I("c02 :" + adData["c02"] + "-----" + adSystem.c02);
                Log.I("c03 :" + adData["c03"] + "-----" + adSystem.c03);
                Log.I("j07 :" + adData["j07"] + "-----" + adSystem.j07);
                Log.I("j08 :" + adData["j08"] + "-----" + adSystem.j08);
                Log.I("q01 :" + adData["q01"] + "-----" + adSystem.q01);
                Log.I("q02 :" + adData["q02"] + "-----" + adSystem.q02);
                Log.I("k01 :" + adData["k01"] + "-----" + adSystem.k01);
                Log.I("k03 :" + adData["k03"] + "-----" + adSystem.k03);
                
            }
        }
        /// <summary>
        /// This lets the IController extension methods used above get their systems from
        /// FindingLoveGame.
        /// </summary>
        public QFramework.IArchitecture GetArchitecture()
		{
			return FindingLoveGame.Interface;
		}
    }
    /// <summary>
    /// Request body for ad-control; LitJson uses the field names as the JSON keys.
    /// </summary>
    public class NetData
    {
        public string version;
        public string channelId;
        public string[] controlIds;
        public string userId;
        /// <summary>
        /// Either a bare object or a parsed sookie, as set in Awake.
        /// </summary>
        public object sookie;
    }
    public class sookie
    {
        public string uid;
    }
}
