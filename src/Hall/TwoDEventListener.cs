/*
 * Keeps the 2D hall scene in step with game state. Init2D sets the background from the current
 * skin and sends a NormalFurnitureLevelCommand for each normal piece with Status 2 and each
 * unlocked special piece. UpdateSuite either updates a piece at once or hides the UI camera, moves
 * the 2D camera to the piece's screen and sends a carry animation command holding the delegate
 * that points at UpdateFurnitureEvent. That method shows the child matching the level, toggles its
 * buff marker and may play upgrade particles. Skin changes swap the background under a timed shine
 * effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QFramework;
using FindingLoveGame;
using DG.Tweening;
using System.Linq;
using Sirenix.OdinInspector;

namespace Hall
{
    public class TwoDEventListener : AbstractFindLoveGameController
    {
        [SerializeField] private Transform suite;

        [SerializeField] private SpriteRenderer bg;

        public GameObject m2DCamera;

        private GameObject mUICamera;

        private Dictionary<int, List<string>> mFurnitureSortByScreen;

        /// <summary>
        /// Set to UpdateFurnitureEvent in Awake so it can be handed to commands as a callback.
        /// </summary>
        public System.Action<NormalFurnitureLevelEvent> UpdateFurnitureDelegateEvent;

        private List<Vector3> mMainCameraPos = new List<Vector3>();

        #region path
        public static string Path = $"UI/Hall/2d/";

        #endregion


        #region 动画参数
        private Animator mAnimator;
        private static readonly int Up = Animator.StringToHash("Up");
        private static readonly int UpBefore = Animator.StringToHash("UpBefore");

        #endregion

        private void Awake()
        {
            // GameObject.Find matches only active objects, so the UI camera must be active when
            // this runs.
            mUICamera = GameObject.Find("UICamera");
            UpdateFurnitureDelegateEvent = UpdateFurnitureEvent;

            this.RegisterEvent<InitTwoDEvent>(Init2D).UnRegisterWhenGameObjectDestroyed(gameObject);
            this.RegisterEvent<NormalFurnitureLevelEvent>(UpdateSuite).UnRegisterWhenGameObjectDestroyed(gameObject);
            this.mAnimator = transform.GetComponent<Animator>();

            // TwoDConfig must sit on the same object; its dictionary and list are shared by
            // reference, not copied.
            mFurnitureSortByScreen = GetComponent<TwoDConfig>().FurnitureSortByScreen;
            mMainCameraPos = GetComponent<TwoDConfig>().MainCameraPos;
        }

        private void Start()
        {
            SpriteRenderer srr = bg.transform.GetComponent<SpriteRenderer>();
            // Renderer.material gives this renderer its own material instance, so the keyword
            // changes below affect only this background.
            Material m = srr.material;
            m.DisableKeyword("SHINE_ON");

            // On each skin change: shine on and the UpBefore trigger, then at the start of the
            // sequence the sprite swap and the Up trigger, and 2.5 seconds later shine off.
            this.GetModel<IPlayerBaseModel>().Skin.Register(bgStr =>
            {
                m.EnableKeyword("SHINE_ON");
                mAnimator.SetTrigger(UpBefore);
                Sequence s = DOTween.Sequence();
                s.AppendCallback(() =>
                {
                    UpdateBg(bgStr);
                    mAnimator.SetTrigger(Up);
                });

                s.AppendInterval(2.5f);

                s.AppendCallback(() =>
                {
                    m.DisableKeyword("SHINE_ON");
                });
            }).UnRegisterWhenGameObjectDestroyed(gameObject);
        }

        #region 屏幕查询
        public void Init2D(InitTwoDEvent msg)
        {
            UpdateBg(this.GetModel<IPlayerBaseModel>().Skin.Value);
            var normalSys = this.GetSystem<INormalFurnitureSystem>();
            //遍历普通家具可做什么操作
            foreach (var single in normalSys.GetNorSuiteDict())
            {
                // Status 2 for normal furniture and UnClock 1 for special furniture both lead to
                // the same command with both flags false.
                if (single.Value.Status == 2)
                {
                    this.SendCommand(new NormalFurnitureLevelCommand(single.Key, single.Value.Id, false, false));
                }
            }

            //遍历特殊家具可做什么操作
            var speSys = this.GetSystem<ISpecialFurnitureSystem>();
            foreach (var single in speSys.GetSpeSuiteDict())
            {
                if (single.Value.UnClock == 1)
                {
                    this.SendCommand(new NormalFurnitureLevelCommand(single.Key, single.Value.Id, false, false));
                }
            }
        }

        private void UpdateBg(string skin)
        {
            //更新背景
            var bgIcon = Resources.Load<Sprite>(Path + skin);
            bg.sprite = bgIcon;
        }

        private void UpdateSuite(NormalFurnitureLevelEvent obj)
        {
            var type = obj.Furniture;
            var furniture = suite.Find($"{type}");

            if (obj.NeedCarryAnim)
            {
                // The UI camera stays off until DisplayUI, 0.7 seconds after UpdateFurnitureEvent
                // finishes its loop.
                mUICamera.SetActive(false);
                var index = -1;
                // Finds the first screen whose list names this furniture, so a name in the list
                // under key 2 moves the camera to MainCameraPos[2]; with no match, index stays -1
                // and the list lookup below throws.
                foreach (var v in mFurnitureSortByScreen)
                {
                    if (v.Value.IndexOf(type) != -1)
                    {
                        index = v.Key;
                        break;
                    }
                }

                var pos = mMainCameraPos[index];
                m2DCamera.transform.position = pos;
                this.SendCommand(new SpawnCarryAnimCommand(furniture.position, UpdateFurnitureDelegateEvent, obj));
            }
            else
            {
                UpdateFurnitureDelegateEvent?.Invoke(obj);
            }
        }

        private void UpdateFurnitureEvent(NormalFurnitureLevelEvent obj)
        {
            var type = obj.Furniture;
            var level = obj.Id;
            var isOpenBuff=false;
            // The event's Id is used as a GuideId; an Id missing from the lookup throws
            // KeyNotFoundException.
            var config = LoadingGameConf.Instance.SmallFurnitureDictByGuideId[level];
            var allBuffs=this.GetModel<IBuffModel>().GetAllBuff();
            // Buff keys are strings, so the config's BuffId is compared as text.
            var keyList = allBuffs.Keys.ToList();
            if (keyList.Contains(config.BuffId.ToString()))
            {
                isOpenBuff = true;
            }
            var furniture = suite.Find(type);

            // Only the child named after the level stays shown; the others are hidden, except
            // Effect_ShenJi, whose visibility FurnitureUpParticle handles.
            for (int i = 0; i < furniture.childCount; i++)
            {
                //根据类型，找到对应家具
                var child = furniture.GetChild(i);

                if (child.name == level.ToString())
                {
                    child.gameObject.SetActive(true);
                    // The child's first child is the buff marker, shown only when the buff is
                    // active.
                    child.GetChild(0).gameObject.SetActive(isOpenBuff); //直接状态开启。
                    if (obj.NeedCarryAnim)
                    {
                        // With the carry animation, particles wait for the command's callback;
                        // without it, they play right away.
                        this.SendCommand(new FurnitureUpdateAnimCommand(child.position, () =>
                        {
                            if (obj.IsPlayParticle)
                            {
                                FurnitureUpParticle(furniture, child);
                            }
                            child.gameObject.SetActive(true);
                        }, obj));
                    }
                    else
                    {
                        if (obj.IsPlayParticle)
                        {
                            FurnitureUpParticle(furniture, child); //启动升级粒子特效
                        }
                        child.gameObject.SetActive(true);
                    }

                    child.GetChild(0).gameObject.SetActive(isOpenBuff); //直接状态开启。
                }
                else if (child.name != "Effect_ShenJi")
                {
                    child.gameObject.SetActive(false);
                }
            }

            if (obj.NeedCarryAnim)
            {
                // Invoke calls DisplayUI by name after 0.7 seconds, bringing back the UI camera
                // hidden in UpdateSuite.
                Invoke("DisplayUI", 0.7f);
            }
        }

        private void DisplayUI()
        {
            mUICamera.SetActive(true);
        }

        #endregion

        #region 辅助接口：  升级时，播放的特效

        public void FurnitureUpParticle(Transform furniture, Transform child)
        {
            var aimTrans = furniture.Find("Effect_ShenJi");
            // The first ParticleOver under the effect, inactive ones included, gates replays:
            // while it reports unfinished, the call returns and the running effect is left alone.
            if (!aimTrans.GetComponentsInChildren<ParticleOver>(true)[0].IsFinish)
            {
                return;
            }
            //特效开启。
            aimTrans.gameObject.SetActive(true);
            aimTrans.GetChild(0).GetComponent<ParticleSystem>().Play(); //闪光点
            aimTrans.GetChild(1).GetComponent<ParticleSystem>().Play(); //闪光面
            // FinishEvent is replaced on each play: it hides the effect, then passes the child and
            // the lobby window's scene level text transform to CommonUI.FurnitureParticleGroup.
            aimTrans.GetComponentsInChildren<ParticleOver>(true)[0].FinishEvent = () =>
            {
                aimTrans.gameObject.SetActive(false);
                var aimPos = MonoSingleton<WindowManager>.Instance.GetWindow<Game.View.LobbyWindow>(WindowType.LobbyWindow).GetRoot()
                    .Find("SafeArea/Top/SceneLevel/Progress/SceneLvText");
                MonoSingleton<Base.CommonUI>.Instance.FurnitureParticleGroup(child, aimPos);
            };
        }

        #endregion
    }
}
