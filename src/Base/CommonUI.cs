using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Base
{
    /// <summary>
    /// The HUD over every window (on the UI root's notice station): banner tips, the gold tip, the input mask,
    /// and the coins or sparks that fly to a counter.
    /// </summary>
    public class CommonUI : MonoSingleton<CommonUI>
    {
        private GameObject mask;

        /// <summary>
        /// A line of text at height posY that stays for duration seconds, then fades. With only set, banners
        /// still showing are taken away first.
        /// </summary>
        public void ShowBannerTips(string msg, bool only = false, float duration = 0.8f, float posY = 141f)
        {
            var station = UIRoot.GetNoticeStation();
            if (only)
                foreach (Transform t in station)
                    if (t.name == "BannerTips") Destroy(t.gameObject);
            var banner = New<Text>("BannerTips", station);
            banner.text = msg;
            banner.transform.localPosition = new Vector3(0, posY, 0);
            DOTween.Sequence().AppendInterval(duration).Append(banner.DOFade(0, 0.3f))
                .OnComplete(() => Destroy(banner.gameObject));
        }

        public void ShowShareImgTips(string msg)
        {
            ShowBannerTips(msg, true);
        }

        /// <summary>The floating "+N" gold tip.</summary>
        public void ShowGoldTip(int count)
        {
            var tip = Instantiate(Resources.Load<GameObject>("GoldCoinWindow"), UIRoot.GetNoticeStation());
            tip.GetComponent<GoldCoinTipWindow>().ShowGold($"+{count}");
        }

        /// <summary>A full-screen mask that takes the touches while something loads.</summary>
        public void ShowMaskUI()
        {
            if (!mask) mask = New<Image>("MaskUI", UIRoot.GetNoticeStation()).gameObject;
            mask.transform.SetAsLastSibling();
            mask.SetActive(true);
        }

        public void HideMaskUI()
        {
            if (mask) mask.SetActive(false);
        }

        /// <summary>count coins fly from one place to the other, one after another, each in duration seconds.</summary>
        public void CurrencyCollect(Transform from, Transform to, int count, float duration)
        {
            Fly("common_icon3", from, to, count, duration);
        }

        /// <summary>Sparks fly from a furniture to the house level.</summary>
        public void FurnitureParticleGroup(Transform from, Transform to)
        {
            Fly("particle_star", from, to, 5, 0.8f);
        }

        private void Fly(string sprite, Transform from, Transform to, int count, float duration)
        {
            for (int i = 0; i < count; i++)
            {
                var icon = New<Image>(sprite, UIRoot.GetNoticeStation());
                icon.sprite = Resources.Load<Sprite>(sprite);
                icon.transform.position = from.position;
                var seq = DOTween.Sequence();
                seq.AppendInterval(i * 0.05f);
                seq.Append(icon.transform.DOMoveX(to.position.x, duration));
                seq.Join(icon.transform.DOMoveY(to.position.y, duration));
                seq.OnComplete(() => Destroy(icon.gameObject));
            }
        }

        private static T New<T>(string name, Transform parent) where T : Component
        {
            var go = new GameObject(name, typeof(RectTransform));
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }
    }
}
