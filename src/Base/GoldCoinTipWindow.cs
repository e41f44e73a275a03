using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Base
{
    /// <summary>The "+N" gold tip (prefab GoldCoinWindow): it rises and fades, then goes.</summary>
    public class GoldCoinTipWindow : MonoBehaviour
    {
        public void ShowGold(string text)
        {
            var txt = GetComponentInChildren<Text>();
            txt.text = text;
            var seq = DOTween.Sequence();
            seq.Append(transform.DOLocalMoveY(transform.localPosition.y + 100, 1f));
            seq.Join(txt.DOFade(0, 1f));
            seq.OnComplete(() => Destroy(gameObject));
        }
    }
}
