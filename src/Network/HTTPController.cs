using System;
using System.Collections;
using Google.Protobuf;
using UnityEngine;
using UnityEngine.Networking;

namespace Network
{
    /// <summary>
    /// POSTs a serialized Flove message to NetworkSglt.ServerUrl + the endpoint and hands the answer's bytes
    /// back on the main thread, from a coroutine on a hidden object. A failed request goes to NetworkSglt's CB
    /// instead of the callback.
    /// </summary>
    public static class HTTPController
    {
        private static HttpRunner runner;

        public static void SendHttpReq(string api, IMessage msg, Action<byte[]> callBack)
        {
            if (runner == null)
            {
                GameObject go = new GameObject("HTTPController");
                go.hideFlags = HideFlags.HideInHierarchy;
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<HttpRunner>();
            }

            runner.StartCoroutine(post(api, msg.ToByteArray(), callBack, NetworkSglt.GetIns.Session));
        }

        private static IEnumerator post(string api, byte[] body, Action<byte[]> callBack, int session)
        {
            using (UnityWebRequest uwr = new UnityWebRequest(NetworkSglt.ServerUrl + api, "POST"))
            {
                uwr.uploadHandler = new UploadHandlerRaw(body);
                uwr.downloadHandler = new DownloadHandlerBuffer();
                uwr.SetRequestHeader("Content-Type", "application/x-protobuf");
                yield return uwr.SendWebRequest();

                if (session != NetworkSglt.GetIns.Session)
                {
                    yield break;
                }

                if (uwr.isNetworkError || uwr.isHttpError)
                {
                    Debug.LogWarning(api + ": " + uwr.error);
                    NetworkSglt.GetIns.CB?.Invoke();
                    yield break;
                }

                callBack?.Invoke(uwr.downloadHandler.data);
            }
        }
    }

    internal class HttpRunner : MonoBehaviour
    {
    }
}
