/*
 * Shows one NPC card: name, portrait, a grey silhouette that shrinks as progress rises, and the
 * count of required items toward unlocking. InitData picks one of three states from the NPC model
 * status and the bag count, and wires the detail button to match. Unlocking sends a command and
 * switches the card to the unlocked state at once. The looping light tween is kept in sequence so
 * that unlocking or destruction can stop it.
 */
using System;
using FindingLoveGame;
using Common;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using QFramework;

namespace Game.Ctrl.Cell
{
    public class NpcCell : AbstractFindLoveGameController
    {
        /// <summary>
        /// Receives the NPC config and progress value when details are requested; it does nothing
        /// if unassigned.
        /// </summary>
        public SpawnNpcDetailDelegate SpawnNpcDetail;

        private IBagSystem mBagSystem;
        private Text _nickName;
        private Image _npcImage;
        private Image _npcImageGray;
        private Text _textProgress;
        private Slider _slider;
        private GameObject _lockNode;
        private Button _detailBtn;
        private NpcConfig _tmpInfo;
        private float _progressValue;
        
        private Sequence sequence;

        public void InitData(NpcConfig info, float progressValue)
        {
            this._progressValue = progressValue;
            _tmpInfo = info;
            _nickName.text = info.Name;
            _npcImage.sprite = mResLoader.LoadSync<Texture2D>("npc", info.Icon1 ?? "").CreateSprite();
            _npcImageGray.sprite = mResLoader.LoadSync<Texture2D>("npc", info.Icon1 + "_gray").CreateSprite();
            //剪影用填充
            _npcImageGray.fillAmount = 1.0f - progressValue; 


            mBagSystem = this.GetSystem<IBagSystem>();

            int currGoodsAmount = mBagSystem.GetGoodsCount(info.CallreqItem);
            // Status 1 means already unlocked. In that case UnlockEvent hides the lock UI and makes
            // the button open details.
            if (this.GetModel<INpcModel>().GetNpcStatus(""+info.Id) == 1)
            {
                UnlockEvent();
                _textProgress.text = TheGameUtils.MAX_TXT;
            }
            else
            {
                // Enough items gives state "2" with a pulsing light, and the button unlocks;
                // otherwise state "1" is shown, and the button opens details.
                if (currGoodsAmount >= info.CallreqItemCount)
                {
                    LockStatus(2);
                    _detailBtn.onClick.AddListener(UnlockNpc);
                }
                else
                {
                    LockStatus(1);
                    _detailBtn.onClick.AddListener(SpawnNpcDetailPanel);
                }

                if (currGoodsAmount >= info.CallreqItemCount)
                {
                    _slider.value = 1;
                    _textProgress.text = TheGameUtils.MAX_TXT;
                }
                else
                {
                    // The ratio is rounded to two decimals by the "F" format and parsed back, e.g.
                    // 1 of 3 gives 0.33. Both steps use the current culture, so the text converts
                    // back correctly.
                    double currProgress = (float) currGoodsAmount / info.CallreqItemCount;
                    string tmpTxt = currProgress.ToString("F");
                    _slider.value = (float) Convert.ToDouble(tmpTxt);
                    _textProgress.text = $"{currGoodsAmount}/{info.CallreqItemCount}";
                }
            }
        }


        private void Awake()
        {
            _nickName = transform.Find("NickName").GetComponent<Text>();
            _npcImage = transform.Find("NpcBustImage/Image").GetComponent<Image>();
            _npcImageGray = transform.Find("NpcBustImage/Progress").GetComponent<Image>();
            _textProgress = transform.Find("Progress/ProgressText").GetComponent<Text>();
            _slider = transform.Find("Progress").GetComponent<Slider>();
            _lockNode = transform.Find("Lock").gameObject;
            _detailBtn = transform.Find("DetailBtn").GetComponent<Button>();
        }

        // Start is called before the first frame update
        private void Start()
        {
        }

        /// <summary>
        /// Returns loaded textures to the loader cache and stops any running light pulse.
        /// </summary>
        private void OnDestroy()
        {
            mResLoader.Recycle2Cache();
            mResLoader = null;
            if (sequence != null)
            {
                sequence.Kill();
            }
        }

        /// <summary>
        /// The lock node's children named "1" and "2" are the two lock states; any other value
        /// changes nothing.
        /// </summary>
        private void LockStatus(int status)
        {
            
            Transform oneStatus = _lockNode.transform.Find("1");
            Transform twoStatus = _lockNode.transform.Find("2");
            switch (status)
            {
                case 1:
                    oneStatus.gameObject.SetActive(true);
                    twoStatus.gameObject.SetActive(false);
                    break;
                case 2:
                    oneStatus.gameObject.SetActive(false);
                    twoStatus.gameObject.SetActive(true);
                    var lightCanvasGroup = twoStatus.transform.Find("Light").GetComponent<CanvasGroup>();
                    sequence = DOTween.Sequence();
                    sequence.Append(lightCanvasGroup.DOFade(0.3f,1));
                    sequence.Append(lightCanvasGroup.DOFade(1,1));
                    sequence.SetLoops(-1);
                    sequence.Play();
                    break;
            }
        }

        /// <summary>
        /// RemoveAllListeners drops the UnlockNpc listener, so a second press opens details instead
        /// of unlocking again.
        /// </summary>
        private void UnlockEvent()
        {
            if (sequence != null)
            {
                sequence.Kill();
            }

            _lockNode.SetActive(false);
            _detailBtn.onClick.RemoveAllListeners();
            _detailBtn.onClick.AddListener(SpawnNpcDetailPanel);
        }

        public void SpawnNpcDetailPanel()
        {
            if (SpawnNpcDetail != null)
                SpawnNpcDetail.Invoke(_tmpInfo, _progressValue);
        }

        /// <summary>
        /// The card switches to the unlocked state right after the command is sent.
        /// </summary>
        void UnlockNpc()
        {
            this.SendCommand(new  UnlockNpcCommand(_tmpInfo));
            UnlockEvent();
        }

        private ResLoader mResLoader = ResLoader.Allocate();
    }
}
