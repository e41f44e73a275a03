/*
 * Declares the events that views listen for and the commands that drive gameplay changes. Most
 * commands only copy their constructor arguments into a matching event and send it. The others
 * change models and systems and then send follow-up commands and events: rewards for passing a
 * story part, starting a chapter chat, saving and uploading data, recording a part's result,
 * unlocking an NPC and upgrading special furniture. Commands read their fields only in OnExecute,
 * so a command's arguments are fixed when it is constructed.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using QFramework;

namespace FindingLoveGame
{
    #region Event

    public class CurrencyCollectEvent
    {
    }

    public class GameStartEvent
    {
    }

    public class InitTwoDEvent
    {
    }

    /// <summary>
    /// Both senders in this file raise this through UpdateBookRedPointCommand with a value of 0.
    /// </summary>
    public class UpdateBookRedPointEvent
    {
        public int Value;
    }

    public class UnlockNormalFurnitureEvent
    {
        public string FurnitureName;
    }

    public class UnlockSpecialFurnitureEvent
    {
        public string FurnitureName;
    }

    public class FurnitureUpdateAnimEvent
    {
        public Vector3 AimPos;
        public Action Cb;
        public NormalFurnitureLevelEvent LevelEvent;
    }

    /// <summary>
    /// Raised by SpawnCarryAnimCommand. Unlike FurnitureUpdateAnimEvent's plain Action, Cb receives
    /// a NormalFurnitureLevelEvent.
    /// </summary>
    public class SpawnCarryAnimEvent
    {
        public Vector3 AimPos;
        public Action<NormalFurnitureLevelEvent> Cb;
        public NormalFurnitureLevelEvent LevelEvent;
    }

    public class BackChapterPageEvent
    {
    }

    public class SpawnSmallAmphitheaterEvent
    {
        public SmallAmphitheaterInfo Info;
    }

    public class UpdateFurnitureBuffToDiscountEvent
    {
    }

    public class SmallAmphitheaterLeaveEvent
    {
        public int Id;
        public Vector3 StartPoint;
    }

    public class UpdateProfessionPhotoEvent
    {
    }

    public class SmallAmphitheaterOverEvent
    {
        public int Id;
    }

    public class PlaySoundEvent
    {
        public SoundType Type;
    }
    public class PlayBGMusicEvent
    {
    }

    public class NormalFurnitureLevelEvent
    {
        public string Furniture;
        public int Id;
        public bool IsPlayParticle;
        /// <summary>
        /// Defaults to false, so senders that do not set it get no carry animation flag.
        /// </summary>
        public bool NeedCarryAnim = false;
    }

    #endregion
    #region Command

    /// <summary>
    /// Grants one reward by type. Type 1 adds small furniture and its buff, type 2 or 3 adds goods
    /// to the bag, and type 4 adds money. Any other type grants nothing.
    /// </summary>
    public class PassAddRewardCommand : AbstractCommand
    {
        private int mRewardType;
        private int mItemId;
        private int mCount;

        public PassAddRewardCommand(int rewardType, int itemId, int count)
        {
            mRewardType = rewardType;
            mItemId = itemId;
            mCount = count;
        }

        protected override void OnExecute()
        {
            // Types 1 to 3 create a red-point entry in the story model, so only those types also
            // refresh the book red point.
            var bookList = new List<int>(){1,2,3};
            switch (mRewardType)
            {
                case 1:
                    // Type 1 re-initialises the 2D view and refreshes the buff-to-discount display
                    // after adding the furniture. It then records red-point category 3 for the
                    // item.
                    this.SendCommand(new AddSmallFurnitureAndBuffCommand(mItemId));
                    //上新 
                    this.SendCommand<InitTwoDCommand>();
                    this.SendEvent<UpdateFurnitureBuffToDiscountEvent>();
                    
                    this.GetModel<IStoryModel>().AddRedEvent(3,mItemId);
                    break;
                case 2:
                    // Types 2 and 3 add goods the same way and differ only in red-point category:
                    // type 2 uses 1 and type 3 uses 2.
                    this.GetSystem<IBagSystem>().AddGoods(mItemId,mCount);
                    this.GetModel<IStoryModel>().AddRedEvent(1,mItemId);
                    break;
                case 3:
                    this.GetSystem<IBagSystem>().AddGoods(mItemId,mCount);
                    this.GetModel<IStoryModel>().AddRedEvent(2,mItemId);
                    break;
                case 4:
                    // Type 4 uses mCount as the amount and ignores mItemId.
                    this.GetSystem<IPlayerBaseSystem>().AddMoney(mCount, false);
                    break;
            }

            if (bookList.Contains(mRewardType))
            {
                this.SendCommand(new UpdateBookRedPointCommand(0));
            }
        }
    }

    /// <summary>
    /// Starts the current chapter's chat from its saved JumpTo group. If a strength check fails, it
    /// shows an ad instead.
    /// </summary>
    public class QuickGameCommand : AbstractCommand
    {
        protected override void OnExecute()
        {
            var chapterDataDict = this.GetModel<IStoryModel>().GetChapterDataDict();
            var chapterIndex = this.GetModel<IStoryModel>().GetChapterIndex();
            // With no saved chapter data at all, the chat starts at group 1.
            var jumpTo = 1;
            if (chapterDataDict.Keys.Count != 0)
            {
                jumpTo = this.GetModel<IStoryModel>().GetOneChapterDict(chapterIndex.ToString()).JumpTo;
            }

            // JumpTo is 1-based while the group list is 0-based. For example, JumpTo 3 reads the
            // group at index 2.
            Story.GroupConfig groupConfig = MonoSingleton<Story.LoadingChapterConf>.Instance.GroupConfigDictById[chapterIndex][jumpTo - 1];
            var chatData = new Story.ChatExtendData()
            {
                Belong = groupConfig.Belong,
                Part = groupConfig.Part,
                BgIcon = groupConfig.BgIcon,
                StoryId = groupConfig.StoryId,
                BasicItemId = groupConfig.BasicItemId,
                BasicItemNum = groupConfig.BasicItemNum,
                ItemId1 = groupConfig.ItemId1,
                ItemId2 = groupConfig.ItemId2,
                ItemId3 = groupConfig.ItemId3,
                ItemId4 = groupConfig.ItemId4,
                ItemId5 = groupConfig.ItemId5,
                ItemNum1 = groupConfig.ItemNum1,
                ItemNum2 = groupConfig.ItemNum2,
                ItemNum3 = groupConfig.ItemNum3,
                ItemNum4 = groupConfig.ItemNum4,
                ItemNum5 = groupConfig.ItemNum5,
                Target = groupConfig.Target,
                WinDesc = groupConfig.WinDesc,
                LoseDesc = groupConfig.LoseDesc,
            };

            // The check is skipped when no StrengthGOSc instance exists. If changeStrenNum(-1)
            // returns false, the chat is not opened.
            if (MonoSingleton<StrengthGOSc>.Instance != null && !MonoSingleton<StrengthGOSc>.Instance.changeStrenNum(-1))
            {
                Action closeCallBack = () =>
                {
                    this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true, null);
                };
                Action openWatchAdWindow = () =>
                {
                    MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.WatchAdWindow);
                };
                // The close callback is stored globally before the interstitial is shown. The
                // watch-ad window opens through the callback passed to ShowInterstitialAd.
                RewardListener.CloseCallBack = closeCallBack;
                this.GetSystem<IADSystem2>().ShowInterstitialAd(openWatchAdWindow);
                return;
            }

            MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.ChatWindow).GetRoot().GetComponent<Story.Chat>().SetData(chatData);
        }
    }

    /// <summary>
    /// Flushes the Easy Save cache to disk and stores the save time. When online, it uploads the
    /// whole save as well.
    /// </summary>
    public class SaveDataCommand : AbstractCommand
    {
        private IGameSaveSystem mGameSaveSystem;
        private NetStatus _onlineState;

        public SaveDataCommand(NetStatus onlineState)
        {
            _onlineState = onlineState;
        }

        protected override void OnExecute()
        {
            // Writes the cached ES3 data to its file first, so the raw string read in UploadData
            // includes the latest values.
            ES3.StoreCachedFile();
            mGameSaveSystem = this.GetSystem<IGameSaveSystem>();
            this.GetUtility<IStorage>().SaveUnixTime();
            if (NetStatus.Online == _onlineState)
            {
                UploadData();
            }
        }

        /// <summary>
        /// Wraps the raw ES3 save text in a JSON object under the key "GameData" and passes it to
        /// NetworkFun.
        /// </summary>
        private void UploadData()
        {
            var data = new Dictionary<string, string>();
            data.Add("GameData", ES3.LoadRawString());
            string json = LitJson.JsonMapper.ToJson(data);
            NetworkFun.GetIns.SaveData(json);
        }
    }

    /// <summary>
    /// Records a result value for part mPart of chapter mBelong, then awards hearts and stat
    /// bonuses.
    /// </summary>
    public class SetFlowerCommand : AbstractCommand
    {
        private string mBelong;
        private string mPart;
        private int mValue;

        public SetFlowerCommand(string belong, string part, int value)
        {
            mBelong = belong;
            mPart = part;
            mValue = value;
        }

        protected override void OnExecute()
        {
            var storyModel = this.GetModel<IStoryModel>();
            // Counts every execution, including re-passes that change nothing.
            storyModel.RandomPass.Value += 1;
            var chapterData = storyModel.GetOneChapterDict(mBelong);
            // First pass: the value is stored and the chapter index advances. Value 1 earns 1
            // heart and any other value earns 2.
            if (!chapterData.PassPart.ContainsKey(mPart))
            {
                PassChatAddEqOrIq(mValue);
                chapterData.PassPart.Add(mPart, mValue);
                chapterData.Index++;
                if (mValue == 1)
                {
                    storyModel.CollectHeart.Value += 1;
                }
                else
                {
                    storyModel.CollectHeart.Value += 2;
                }
                storyModel.SaveChapter();
                return;
            }

            var oldValue = chapterData.PassPart[mPart];
            // A part first passed with value 1 can be upgraded once to another value; this gives
            // 1 heart and the new value's stat bonus.
            if (oldValue == 1 && mValue != 1)
            {
                chapterData.PassPart[mPart] = mValue;
                PassChatAddEqOrIq(mValue);
                storyModel.CollectHeart.Value += 1;
            }
            else if (oldValue != mValue && oldValue != 0 && oldValue != 6)
            {
                // Any other change from a stored value other than 0 or 6 collapses to 6, giving 1
                // heart and the new value's bonus. For example, stored 3 then passed with 4 gives
                // 6 and Iq +1. A later pass finds 6 and changes nothing.
                chapterData.PassPart[mPart] = 6;
                PassChatAddEqOrIq(mValue);
                storyModel.CollectHeart.Value += 1;
            }
            // Saved on every path, even when nothing changed.
            storyModel.SaveChapter();
        }

        /// <summary>
        /// Value 3 adds 1 Eq and value 4 adds 1 Iq. Other values give no stat.
        /// </summary>
        private void PassChatAddEqOrIq(int value)
        {
            if (value == 3)
            {
                this.GetSystem<IPlayerBaseSystem>().AddEq(1);
            }
            else if (value == 4)
            {
                this.GetSystem<IPlayerBaseSystem>().AddIq(1);
            }
        }
    }

    /// <summary>
    /// Passes the image path to the INativeShare utility.
    /// </summary>
    public class ShareImageToIOS : AbstractCommand
    {
        private string mImagePath;

        public ShareImageToIOS(string imagePath)
        {
            mImagePath = imagePath;
        }

        protected override void OnExecute()
        {
            this.GetUtility<INativeShare>().ShareImage(mImagePath);
        }
    }

    /// <summary>
    /// Forwards the target position, callback and level event unchanged in a SpawnCarryAnimEvent.
    /// </summary>
    public class SpawnCarryAnimCommand : AbstractCommand
    {
        private Vector3 mAimPos;
        private Action<NormalFurnitureLevelEvent> mCb;
        private NormalFurnitureLevelEvent mLevelEvent;

        public SpawnCarryAnimCommand(Vector3 aimPos, Action<NormalFurnitureLevelEvent> cb, NormalFurnitureLevelEvent levelEvent)
        {
            mAimPos = aimPos;
            mCb = cb;
            mLevelEvent = levelEvent;
        }

        protected override void OnExecute()
        {
            this.SendEvent(new SpawnCarryAnimEvent()
            {
                AimPos = mAimPos,
                Cb = mCb,
                LevelEvent = mLevelEvent,
            });
        }

    }
 
    /// <summary>
    /// Views update on the event, so this command only relays it.
    /// </summary>
    public class UpdateFurnitureBuffToDiscountCommand : AbstractCommand
    {
        protected override void OnExecute()
        {
            this.SendEvent<UpdateFurnitureBuffToDiscountEvent>();
        }
    }


    public class UpdateProfessionPhotoCommand : AbstractCommand
    {
        protected override void OnExecute()
        {
            this.SendEvent<UpdateProfessionPhotoEvent>();
        }
    }

    public class SmallAmphitheaterLeaveCommand : AbstractCommand
    {
        private int mId;
        private Vector3 mStartPoint;
        public SmallAmphitheaterLeaveCommand(int id, Vector3 startPoint)
        {
            mId = id;
            mStartPoint = startPoint;
        }

        protected override void OnExecute()
        {
            this.SendEvent(new SmallAmphitheaterLeaveEvent()
            {
                Id = mId,
                StartPoint = mStartPoint,
            });
        }
    }
    public class SmallAmphitheaterOverCommand : AbstractCommand
    {
        private int mId;

        public SmallAmphitheaterOverCommand(int id)
        {
            mId = id;
        }

        protected override void OnExecute()
        {
            this.SendEvent(new SmallAmphitheaterOverEvent()
            { 
                Id = mId
            });
        }
    }

    /// <summary>
    /// Carries mValue into UpdateBookRedPointEvent for listeners.
    /// </summary>
    public class UpdateBookRedPointCommand : AbstractCommand
    {
        private int mValue;

        public UpdateBookRedPointCommand(int value)
        {
            mValue = value;
        }

        protected override void OnExecute()
        {
            this.SendEvent(new UpdateBookRedPointEvent()
            {
                Value = mValue
            });
        }
    }
    public class UnlockNormalFurnitureCommand : AbstractCommand
    {
        private string mFurnitureName;

        public UnlockNormalFurnitureCommand(string furnitureName)
        {
            mFurnitureName = furnitureName;
        }

        protected override void OnExecute()
        {
            this.SendEvent(new UnlockNormalFurnitureEvent()
            {
                FurnitureName = mFurnitureName
            });
        }
    }

    /// <summary>
    /// Unlocking takes these steps in order: pay the call items, mark the NPC status 1, add its
    /// feedback story, record red-point category 4, refresh the book red point, then open the
    /// unlock window with the NPC's name, description and icon.
    /// </summary>
    public class UnlockNpcCommand : AbstractCommand
    {
        private Common.NpcConfig mNpcConfig;

        public UnlockNpcCommand(Common.NpcConfig npcConfig)
        {
            mNpcConfig = npcConfig;
        }

        protected override void OnExecute()
        {
            this.GetSystem<IBagSystem>().ReduceGoods(mNpcConfig.CallreqItem, mNpcConfig.CallreqItemCount);
            // NpcModel.UnlockNpc uses Dictionary.Add, so an id that is already unlocked throws
            // here, after the items have been reduced.
            this.GetModel<INpcModel>().UnlockNpc(mNpcConfig.Id.ToString(), 1);
            this.GetModel<IStoryModel>().AddNpcFbStory(mNpcConfig.FbId);
            this.GetModel<IStoryModel>().AddRedEvent(4, mNpcConfig.FbId);
            this.SendCommand(new UpdateBookRedPointCommand(0));
            (MonoSingleton<WindowManager>.Instance.OpenWindow(WindowType.NpcUnlockWindow) as Game.View.NpcUnlockWindow).SetData(mNpcConfig.Name, mNpcConfig.Desc, mNpcConfig.Icon2);
        }
    }

    public class UnlockSpecialFurnitureCommand : AbstractCommand
    {
        private string mFurnitureName;

        public UnlockSpecialFurnitureCommand(string furnitureName)
        {
            mFurnitureName = furnitureName;
        }

        protected override void OnExecute()
        {
            this.SendEvent(new UnlockSpecialFurnitureEvent()
            {
                FurnitureName = mFurnitureName
            });
        }
    }

    /// <summary>
    /// Upgrades one special furniture to its config's NextId. The upgrade happens only when the
    /// config lists a next level and the bag can pay UpLevelItem × UpLevelVount.
    /// </summary>
    public class UpSpecialFurnitureCommand : AbstractCommand
    {
        private string _key;
        private Action<string> mInitData;

        public UpSpecialFurnitureCommand(string key, Action<string> initData)
        {
            _key = key;
            mInitData = initData;
        }

        protected override void OnExecute()
        {
            var specialFurnitureSystem = this.GetSystem<ISpecialFurnitureSystem>();
            SingleSpecialFurniture furnitureData = specialFurnitureSystem.GetSingleSpecialFurnitureData(_key);
            Common.SpecialSuite suite = MonoSingleton<Hall.LoadingGameConf>.Instance.SpecialSuiteDictById[furnitureData.Id];
            // A zero cost or a zero NextId means the furniture is at its top level. In that case
            // only the second banner is shown.
            if (suite.UpLevelVount != 0 && suite.NextId != 0)
            {
                // ReduceGoods returning false means the items were too few. In that case only the
                // first banner is shown and nothing changes.
                if (this.GetSystem<IBagSystem>().ReduceGoods(suite.UpLevelItem, suite.UpLevelVount))
                {
                    specialFurnitureSystem.UpdateFurniture(_key, suite.NextId);
                    mInitData.Invoke(_key);
                    Common.SpecialSuite upgradedSuite = MonoSingleton<Hall.LoadingGameConf>.Instance.SpecialSuiteDictById[furnitureData.Id];
                    // isAdd is true, so the buff value is added to the buff's current intensity
                    // rather than replacing it.
                    this.GetModel<IBuffModel>().CreateOrUpdateBuff(upgradedSuite.BuffId, upgradedSuite.BuffValue, true);
                    this.SendCommand(new NormalFurnitureLevelCommand(_key, suite.NextId, true, true));
                    this.SendCommand(new UnlockSpecialFurnitureCommand(_key));
                    this.SendCommand<UpdateFurnitureBuffToDiscountCommand>();
                    return;
                }
                MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("材料不足", false, 0.8f, 141f);
                return;
            }
            MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("已经处于max", false, 0.8f, 141f);
        }
    }

    public class PlaySoundCommand : AbstractCommand
    {
        private SoundType mType;
      
        public PlaySoundCommand(SoundType type)
        {
            mType = type;
        }
 
        /// <summary>
        /// Leaves mType at its default, the first SoundType member, ClickSound.
        /// </summary>
        public PlaySoundCommand()
        {
 
        }

        protected override void OnExecute()
        {
            this.SendEvent<PlaySoundEvent>(new PlaySoundEvent()
            {
                Type = mType
            });
        }
    }
    
    public class PlayBGMusicCommand : AbstractCommand
    {
        protected override void OnExecute()
        {
            this.SendEvent<PlayBGMusicEvent>();
        }
    }
    #endregion
}
