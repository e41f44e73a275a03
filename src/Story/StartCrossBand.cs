/*
 * Plays a banner animation. It sets the message, places the moving node 720 units to the left,
 * slides it to x 0 over one second, holds for half a second, then fades the whole object out over
 * one second. InitData and NewInitData differ only in that InitData first forces a layout rebuild
 * on the text's parent. OnDestroy kills the tweens so none run on a destroyed object.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Story
{
    public class StartCrossBand : MonoBehaviour
    {
        public Text textMsg;
        public RectTransform actionNode;
        
        Sequence _sequence;
        public void InitData(string msg)
        {
            textMsg.text = msg;
            
            // Rebuilding now makes the text's parent take the size of the new message before the
            // slide starts.
            LayoutRebuilder.ForceRebuildLayoutImmediate(textMsg.transform.parent.GetComponent<RectTransform>());
            
            float startX = -720;
            
            var canvasGroup = transform.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 1;
            actionNode.localPosition = new Vector3(startX, actionNode.localPosition.y);
            
            _sequence = DOTween.Sequence();
            _sequence.Append(actionNode.DOLocalMoveX(0, 1));
            _sequence.AppendInterval(0.5f);
            _sequence.Append(canvasGroup.DOFade(0f, 1f));
        }
        
        
        public void NewInitData(string msg)
        {
            textMsg.text = msg;
            
            float startX = -720;
            
            var canvasGroup = transform.GetComponent<CanvasGroup>();
            canvasGroup.alpha = 1;
            actionNode.localPosition = new Vector3(startX, actionNode.localPosition.y);
            
            _sequence = DOTween.Sequence();
            _sequence.Append(actionNode.DOLocalMoveX(0, 1));
            _sequence.AppendInterval(0.5f);
            _sequence.Append(canvasGroup.DOFade(0f, 1f));
        }

        void Awake()
        {
            
        }

        private void OnDestroy()
        {
            actionNode.DOKill();
            _sequence.Kill();
        }
    }
}
