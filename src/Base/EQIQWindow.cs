using UnityEngine;
using UnityEngine.UI;

namespace Base
{
    /// <summary>
    /// Popup the chat puts under the notice station when an answer leads to a scored ending: it shows
    /// the EQ (type 1) or IQ (type 2) badge with "+1" and removes itself after a moment. The score
    /// itself is added when the level is won (SetFlowerCommand).
    /// </summary>
    public class EQIQWindow : MonoBehaviour
    {
        public GameObject eq;
        public GameObject iq;
        public Text msg;
        public float showTime = 1.5f;

        public void ShowEQIQ(int type)
        {
            eq.SetActive(type == 1);
            iq.SetActive(type == 2);
            msg.text = type == 1 ? "情商+1" : "智商+1";
            Destroy(gameObject, showTime);
        }
    }
}
