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
    /// <summary>
    /// On Awake, posts the channel, control ids and saved sookie to the control endpoint, then
    /// copies the returned settings into IADSystem2.
    /// </summary>
    public class RequestFunc : MonoBehaviour, IController
    {
        /// <summary>
        /// These are sent as controlIds. The response parsing reads "xqnxsr_tjjl" and "xqnxsr_AD"
        /// under params, so those two ids must stay in step with it.
        /// </summary>
        public string[] stagesID = new string[] { "xqnxsr_tjjl", "xqnxsr_fc", "xqnxsr_zysj", "xqnxsr_ksgj", "xqnxsr_lxsy", "xqnxsr_jssb", "xqnxsr_AD" };
        private void Awake()
        {
            var kk = this.GetSystem<IADSystem>().GetChannelId();
            // An empty channel id is replaced with "douyinh5" before sending.
            if(kk == ""){
                kk = "douyinh5";
            }
            Debug.Log("ChannelId : " + kk);
            var soookie = PlayerPrefs.GetString("sookie");
            Log.I("soookiiiiieeeee" + soookie);
            var sookieData = new object();
            // Only a stored value longer than one character is parsed. Otherwise a bare object is
            // sent as sookie.
            if (soookie.Length > 1)
			{
                sookieData = JsonMapper.ToObject<sookie>(soookie);
            }
            Log.I(sookieData);
            var messageBO = new NetData()
            {
                version = "1.0.0",
                channelId = kk,
                controlIds = stagesID,
                userId = "1234567891234567",
                sookie = sookieData
            };
            var messageJson = JsonMapper.ToJson(messageBO);
            Log.I("sooooo111" + messageJson);
            var url = NetworkSglt.ServerUrl + "ad-control";
            StartCoroutine(PostRequest(url, messageJson));
        }
        /// <summary>
        /// Runs as a coroutine. IADSystem2 fields keep their earlier values until a response is
        /// parsed here.
        /// </summary>
        IEnumerator PostRequest(string url, string json)
        {
            using var uwr = new UnityWebRequest(url, "POST");
            byte[] jsonToSend = new UTF8Encoding().GetBytes(json);
            uwr.uploadHandler = (UploadHandler)new UploadHandlerRaw(jsonToSend);
            uwr.downloadHandler = (DownloadHandler)new DownloadHandlerBuffer();
            uwr.SetRequestHeader("Content-Type", "application/json");
            uwr.SetRequestHeader("ec", "false");
            uwr.SetRequestHeader("appid", "YOUR_APP_ID");

            //Send the request then wait here until it returns
            yield return uwr.SendWebRequest();

            // Only network errors take this branch. Any other reply, including an HTTP error
            // status, goes on to JSON parsing.
            if (uwr.isNetworkError)
            {
                Log.I("Error While Sending: " + uwr.error);
            }
            else
            {
                //if request successed
                Log.I("Received: " + uwr.downloadHandler.text);
                var jsonObj = JsonMapper.ToObject(uwr.downloadHandler.text);
                var Jdata = jsonObj["data"];
                var soookie = Jdata["sookie"];
                // The returned sookie is stored so the next launch sends it back.
                PlayerPrefs.SetString("sookie",soookie.ToJson());
                PlayerPrefs.Save();
                var config = Jdata["params"];
                var ADdata = config["xqnxsr_AD"];
                var res = this.GetSystem<IADSystem2>();
                // Each value is read as text and parsed. A non-boolean or non-numeric value throws
                // here, and every field after it stays unset.
                res.a01 = bool.Parse(config["xqnxsr_tjjl"]["a01"].ToString());
                res.a02 = bool.Parse(config["xqnxsr_tjjl"]["a02"].ToString());
                res.a14 = bool.Parse(config["xqnxsr_tjjl"]["a14"].ToString());

                // float.Parse follows the device's current culture for the decimal separator.
                res.c02 = float.Parse(ADdata["c02"].ToString());
                res.c03 = float.Parse(ADdata["c03"].ToString());
                res.j07 = float.Parse(ADdata["j07"].ToString());
                res.j08 = float.Parse(ADdata["j08"].ToString());
                res.q01 = float.Parse(ADdata["q01"].ToString());
                res.q02 = float.Parse(ADdata["q02"].ToString());
                res.k01 = bool.Parse(ADdata["k01"].ToString());
                res.k03 = float.Parse(ADdata["k03"].ToString());
                Log.I("a01 :" + config["xqnxsr_tjjl"]["a01"] +"-----"+ res.a01);
                Log.I("a02 :" + config["xqnxsr_tjjl"]["a02"]+"-----"+ res.a02);
                Log.I("a14 :" + config["xqnxsr_tjjl"]["a14"]+"-----"+ res.a14);

                Log.I("c02 :" + ADdata["c02"] + "-----" + res.c02);
                Log.I("c03 :" + ADdata["c03"] + "-----" + res.c03);
                Log.I("j07 :" + ADdata["j07"] + "-----" + res.j07);
                Log.I("j08 :" + ADdata["j08"] + "-----" + res.j08);
                Log.I("q01 :" + ADdata["q01"] + "-----" + res.q01);
                Log.I("q02 :" + ADdata["q02"] + "-----" + res.q02);
                Log.I("k01 :" + ADdata["k01"] + "-----" + res.k01);
                Log.I("k03 :" + ADdata["k03"] + "-----" + res.k03);
                
            }
        }
        public QFramework.IArchitecture GetArchitecture()
		{
			return FindingLoveGame.Interface;
		}
    }
    /// <summary>
    /// Request body for LitJson. The field names become the JSON keys.
    /// </summary>
    public class NetData
    {
        public string version;
        public string channelId;
        public string[] controlIds;
        public string userId;
        public object sookie;
    }
    public class sookie
    {
        public string uid;
    }
}
