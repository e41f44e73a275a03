using UnityEngine;
using UnityEngine.UI;

namespace Base
{
    /// <summary>
    /// The floating "+gold" tip on prefab "GoldCoinWindow": shows the text for a moment, then removes itself.
    /// </summary>
    public class GoldCoinTipWindow : MonoBehaviour
    {
        public void ShowGold(string text)
        {
            GetComponentInChildren<Text>().text = text;
            Destroy(gameObject, 1.5f);
        }
    }
}
