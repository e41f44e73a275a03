/*
 * Runs one story stage as a chat: each step reads the story entry for the current id, adds a chat
 * row and follows its link to the next entry. SetData or NewSetData fill the stage fields, and
 * Exec starts the Taking coroutine. Taking repeats itself until it reaches a choice entry, where
 * ChooseEvent waits for a button press, or an ending entry, where GameOver shows the result band,
 * any ads, and the fail or pass window. Those windows call back into AgainEvent, SkipEvent or
 * NextEvent, which update chapter progress in the story model, spend strength, pick the next
 * GroupConfig and reload the stage through RefreshData or NewRefreshData. Every field below,
 * _chatIndex most of all, is shared by these coroutines and callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using FindingLoveGame;
using Game.View;
using QFramework;
using UnityEngine.UI;

namespace Story
{
    public class Chat : AbstractFindLoveGameController
    {
        public StartCrossBand startCrossBand;
        public StartCrossBand successCrossBand;
        public StartCrossBand failCrossBand;
        public ChatScrollerController chatScrollerController;
        public Transform bottom;
        public Text girlName;
        public Image girlIcon;
        public Image bgIcon;
        public GameObject EQIQWindow;
        /// <summary>
        /// Delay in seconds before each step of Taking; being static, it is shared by every Chat
        /// instance.
        /// </summary>
        public static float ANI_TIME = 1f;

        /// <summary>
        /// Id of the story entry that Taking reads next; it is advanced along To1 links and set by
        /// choice buttons.
        /// </summary>
        private int _chatIndex;
        /// <summary>
        /// Chapter id of the stage being played; 1 skips every ad in GameOver.
        /// </summary>
        private int belong;
        /// <summary>
        /// One-based stage number inside the chapter; AgainEvent turns it into a list index with
        /// part - 1.
        /// </summary>
        private int part;
        ChatExtendData _extendData;

        /// <summary>
        /// Kept so OnDestroy can kill the choice panel slide-in tween.
        /// </summary>
        private Sequence _sequence;

        /// <summary>
        /// One loader per window; all sprites and prefabs go through it, and OnDestroy recycles it.
        /// </summary>
        ResLoader mResLoader = ResLoader.Allocate();
        Sprite mGirlSprite;

        /// <summary>
        /// Full stage setup: sets the goal band, story start id and chapter/part, shows the NPC
        /// name and both images, and sends the guide message one frame later.
        /// </summary>
        public void SetData(ChatExtendData data)
        {
            startCrossBand.InitData("目标：" + data.Target);

            _chatIndex = data.StoryId;
            part = data.Part;
            belong = data.Belong;
            _extendData = data;

            var storyDict = LoadingChapterConf.Instance.StoryConfigDictById[_chatIndex];

            girlName.text = storyDict.NpcName;


            // The guide message is sent after one frame, not right away.
            AllSgltSc.Instance.WaitOneFrame(() =>
            {
                GuideSgltSc.Instance.SendMsg(GuideMsg.ChatWinOpen, transform);
            });

            updateGirlIco();
        }
        /// <summary>
        /// Lighter setup used by NewRefreshData: same fields and name, but it uses NewInitData,
        /// sets only the background, leaves the NPC head icon unchanged and sends no guide message.
        /// </summary>
        public void NewSetData(ChatExtendData data)
        {
            startCrossBand.NewInitData("目标：" + data.Target);
            _chatIndex = data.StoryId;
            part = data.Part;
            belong = data.Belong;
            _extendData = data;

            var storyDict = LoadingChapterConf.Instance.StoryConfigDictById[_chatIndex];

            girlName.text = storyDict.NpcName;

            bgIcon.sprite = mResLoader.LoadSync<Texture2D>("bg", _extendData.BgIcon).CreateSprite();
        }

        private void Start()
        {
            // The EQIQWindow prefab is loaded before the first step, because choice buttons
            // instantiate it when they are clicked.
            EQIQWindow = mResLoader.LoadSync<GameObject>("EQIQWindow");

            Exec();
        }

        private void Exec()
        {
            // The coroutine is started by name, and Taking and ChooseEvent restart it the same
            // way.
            StartCoroutine("Taking");
        }

        /// <summary>
        /// Sets the head icon from the entry at _chatIndex, so it must run after _chatIndex and
        /// _extendData are set.
        /// </summary>
        private void updateGirlIco()
        {
            var storyDict = LoadingChapterConf.Instance.StoryConfigDictById[_chatIndex];

            // The previous created sprite is destroyed before it is replaced, so repeated stages
            // do not pile up sprites.
            if (mGirlSprite) Destroy(mGirlSprite);
            girlIcon.sprite = mGirlSprite = mResLoader.LoadSync<Texture2D>("headicon", storyDict.NpcIcon).CreateSprite();

            bgIcon.sprite = mResLoader.LoadSync<Texture2D>("bg", _extendData.BgIcon).CreateSprite();
        }

        /// <summary>
        /// One chat step: waits ANI_TIME, then handles the entry at _chatIndex by its Event value.
        /// Values other than 0, 1 and 2 end the chain without adding a row.
        /// </summary>
        private IEnumerator Taking()
        {
            WaitForSeconds timer = new WaitForSeconds(ANI_TIME);
            yield return timer;
            var storyDict = LoadingChapterConf.Instance.StoryConfigDictById[_chatIndex];
            // A non-empty tag is uploaded on every step, and an empty one is skipped.
            string Tag = this.GetSystem<IBuryPointSystem>().FirstBelongPart(belong, part);
            if (Tag != "")
            {
                this.GetSystem<IBuryPointSystem>().UpLoadData(Tag, false);
            }

            //event 0 普通 1 选择 2 结局
            switch (storyDict.Event)
            {
                case 0:
                    var normalData = CombineData(_chatIndex, storyDict);
                    // An NPC line swaps the head icon to that line's icon, so the header follows
                    // whoever is speaking.
                    if (normalData.CellType == ChatCellData.CellTypes.OtherText)
                    {
                        if (mGirlSprite) Destroy(mGirlSprite);
                        girlIcon.sprite = mGirlSprite = mResLoader.LoadSync<Texture2D>("headicon", normalData.Icon).CreateSprite();
                    }
                    chatScrollerController.AddNewRow(normalData);
                    // The chain follows To1 and starts a new Taking for the next entry. With
                    // ANI_TIME at 1, three normal lines in a row appear about one second apart.
                    _chatIndex = storyDict.To1;
                    StartCoroutine("Taking");
                    break;
                case 1:
                    // Ending the coroutine here leaves the chain paused until a choice button
                    // starts Taking again.
                    ChooseEvent(storyDict);
                    break;
                case 2:
                    // _chatIndex is left on this ending entry, because GameOver reads its To1 to
                    // choose the result.
                    var overallData = CombineData(_chatIndex, storyDict);
                    chatScrollerController.AddNewRow(overallData);
                    StartCoroutine("GameOver");
                    break;
            }
        }

        /// <summary>
        /// Shows the outcome of the ending entry: To1 of -1 means failure, and 1 or 2 mean success.
        /// Any other value shows the success band, but no window follows.
        /// </summary>
        private IEnumerator GameOver()
        {
            // The same 1.5 second wait is used twice, before the band and before the ads and
            // windows.
            WaitForSeconds timer = new WaitForSeconds(1.5f);
            yield return timer;
            var storyDict = LoadingChapterConf.Instance.StoryConfigDictById[_chatIndex];
            if (storyDict.To1 == -1)
            {
                failCrossBand.InitData(_extendData.LoseDesc ?? "");
            }
            else
            {
                successCrossBand.InitData(_extendData.WinDesc ?? "");
            }

            yield return timer;


            // Order for chapters other than 1: full-screen video, then showCallback, then
            // interstitial, then CallBack, which opens the result window. Chapter 1 calls both
            // directly.
            Action showCallback = () =>
            {
                Action CallBack = () =>
                {
                    Log.I("storyDict.To1{0}", storyDict.To1);
                    switch (storyDict.To1)
                    {
                        case -1:
                            // The retry and skip buttons of the fail window are wired to this
                            // controller.
                            var failWindow = (FailWindow)WindowManager.Instance.OpenWindow(WindowType.FailWindow);
                            failWindow.SetData(belong, part);
                            failWindow.AgainEvent = AgainEvent;
                            failWindow.SkipEvent = SkipEvent;

                            break;
                        case 1:
                        case 2:
                            // The pass state is read before the flower command for this result is
                            // sent.
                            var isPass = this.GetModel<IStoryModel>().IsOnePass(belong.ToString(), part.ToString());
                            string Tag = this.GetSystem<IBuryPointSystem>().BelongPart(belong, part);

                            if (Tag != "")
                            {
                                this.GetSystem<IBuryPointSystem>().UpLoadData(Tag, false);
                            }


                            if (storyDict.To1 == 1)
                            {
                                // Ending 1 records flower value 3 and ending 2 records 4, while
                                // SkipEvent and NextEvent(true) record 1.
                                this.SendCommand(new SetFlowerCommand(belong.ToString(), part.ToString(), 3));
                             
                            }
                            else
                            {
                                this.SendCommand(new SetFlowerCommand(belong.ToString(), part.ToString(), 4));
                                
                            }

                            var passWindow = (PassWindow)WindowManager.Instance.OpenWindow(WindowType.PassWindow);
                            SingleChapterData chapterData = this.GetModel<IStoryModel>().GetOneChapterDict(belong.ToString());
                            // The PassWindow gets its pass-part data while part still names the
                            // stage just finished, so this must come before part is reassigned
                            // below.
                            passWindow.SetData(_extendData, isPass, chapterData.PassPart[part.ToString()]);

                            var allChapter = this.GetModel<IStoryModel>().GetChapterDataDict();
                            int chapterIndex = this.GetModel<IStoryModel>().GetChapterIndex();
                            // part now points to the JumpTo stage of the model's current chapter.
                            // NextEvent without the special flag does not read part.
                            this.part =  allChapter[chapterIndex.ToString()].JumpTo;
                            
                            passWindow.NextLevelEvent = () =>
                            {
                                NextEvent();
                                
                            };

  
                            break;

                    }

                };


                if (belong != 1)
                {
     

                    // Set before the interstitial is shown, so closing that ad turns the feed ad
                    // back on.
                    RewardListener.CloseCallBack = () =>
                    {
                        this.GetSystem<IADSystem2>().ShowFeedAdForVisibility(true);
                    };
                    
                    this.GetSystem<IADSystem2>().ShowInterstitialAd(CallBack);
                }
                else
                {
                    CallBack();
                }
            };

            if (belong != 1)
            {
                Log.I("展示全屏广告");
                this.GetSystem<IADSystem2>().ShowFullVideoAd(showCallback);
            }
            else
            {
                showCallback();
            }
        }


        /// <summary>
        /// Retries the same stage: one strength point is spent first, and if that fails the ad
        /// offer opens instead. If no StrengthGOSc exists, the retry goes ahead for free.
        /// </summary>
        private void AgainEvent(bool sp = true)
        {
            if (MonoSingleton<StrengthGOSc>.Instance != null && !MonoSingleton<StrengthGOSc>.Instance.changeStrenNum(-1))
            {
                OpenWatchAd();
                return;
            }

                    GroupConfig info;
                    // part is one-based and the group list is zero-based, so part 3 loads element
                    // 2.
                    info = LoadingChapterConf.Instance.GroupConfigDictById[belong][part-1];
            
                    RefreshData(info);
        }


        /// <summary>
        /// Skips the current stage: logs it, records flower value 1, advances chapter progress in
        /// the model, spends strength, then loads the stage the model now points to.
        /// </summary>
        private void SkipEvent()
        {
            string Tag = this.GetSystem<IBuryPointSystem>().BelongPart(belong, part);

            if (Tag != "")
            {
                this.GetSystem<IBuryPointSystem>().UpLoadData(Tag, false);
            }


            
            this.SendCommand(new SetFlowerCommand(belong.ToString(), part.ToString(), 1));
            
            // The last part of a chapter unlocks the next story chapter instead of incrementing
            // part. This happens only if this chapter is not in UnlockFbIds.
            if (part == LoadingChapterConf.Instance.GroupConfigDictById[belong].Count)
            {

                if (this.GetModel<IStoryModel>().UnlockFbIds == null ||
                    !this.GetModel<IStoryModel>().UnlockFbIds.Contains(belong))
                {
                    
                    
                    int nextChapterId = 0;
                   // Takes the first chapter, in dictionary order, with a higher id and Plot_Fb
                   // set to 1. If none is found, nextChapterId stays 0.
                   foreach (KeyValuePair<int, ChapterConfig> keyValuePair in LoadingChapterConf.Instance.ChapterConfigDictById)
                   {
                       if (keyValuePair.Value.Id > belong&&keyValuePair.Value.Plot_Fb==1)
                       {
                           nextChapterId = keyValuePair.Value.Id;
                           break;
                       }
                   }
                   
                   
                    // If the search found nothing, nextChapterId is 0 and this check fails unless
                    // 0 is itself a key. The player level must also reach the chapter's
                    // SceneValue.
                    if (LoadingChapterConf.Instance.ChapterConfigDictById.Keys.ToList().Contains(nextChapterId)
                        && LoadingChapterConf.Instance.ChapterConfigDictById[nextChapterId].SceneValue <=
                        this.GetSystem<IPlayerBaseSystem>().GetLevel())
                    {
                        // The new chapter starts at part 1 and becomes the model's current
                        // chapter.
                        this.GetModel<IStoryModel>().SetOneChapterIndex(nextChapterId.ToString(), "1");
                        this.GetModel<IStoryModel>().SetChapterIndex(nextChapterId);
                    }
                }
               

            }
            else
            {
                // Otherwise the next part of the same chapter is stored as its progress. For
                // example, with part 2 of 5, part 3 is saved.
                part++;
                this.GetModel<IStoryModel>().SetOneChapterIndex(belong.ToString(), part.ToString());

            }
            // The progress above is already saved when this returns early for lack of strength.
            if (MonoSingleton<StrengthGOSc>.Instance != null && !MonoSingleton<StrengthGOSc>.Instance.changeStrenNum(-1))
            {
                OpenWatchAd();
                return;
            }

            var allChapter = this.GetModel<IStoryModel>().GetChapterDataDict();
            int chapterIndex = this.GetModel<IStoryModel>().GetChapterIndex();
            // If the model has no chapter data yet, the first stage is used.
            int jump = 1;
            if (allChapter.Keys.Count != 0)
            {
                jump = allChapter[chapterIndex.ToString()].JumpTo;
            }

            GroupConfig info;
            // The stage comes from the model's current chapter and its JumpTo, not from belong and
            // part. So after a chapter unlock above it loads the new chapter.
            info = LoadingChapterConf.Instance.GroupConfigDictById[chapterIndex][jump-1];

            NewRefreshData(info);
        }

        /// <summary>
        /// Loads the model's current stage after spending strength. With special set, it first does
        /// the same progress update as SkipEvent, without the burying-point upload.
        /// </summary>
        private void NextEvent(bool special = false)
        {
            if (special)
            {
                this.SendCommand(new SetFlowerCommand(belong.ToString(), part.ToString(), 1));
                if (part == LoadingChapterConf.Instance.GroupConfigDictById[belong].Count)
                {


                    if (this.GetModel<IStoryModel>().UnlockFbIds == null ||
                        !this.GetModel<IStoryModel>().UnlockFbIds.Contains(belong))
                    {
                        
                        int nextChapterId = 0;
                        foreach (KeyValuePair<int, ChapterConfig> keyValuePair in LoadingChapterConf.Instance.ChapterConfigDictById)
                        {
                            if (keyValuePair.Value.Id > belong&&keyValuePair.Value.Plot_Fb==1)
                            {
                                nextChapterId = keyValuePair.Value.Id;
                                break;
                            }
                        }
                        if (LoadingChapterConf.Instance.ChapterConfigDictById.Keys.ToList().Contains(nextChapterId)
                            && LoadingChapterConf.Instance.ChapterConfigDictById[nextChapterId].SceneValue <=
                            this.GetSystem<IPlayerBaseSystem>().GetLevel())
                        {
                            this.GetModel<IStoryModel>().SetOneChapterIndex(nextChapterId.ToString(), "1");
                            this.GetModel<IStoryModel>().SetChapterIndex(nextChapterId);
                        }
                    
                    }

                }

                else
                {
                    part++;
                    this.GetModel<IStoryModel>().SetOneChapterIndex(belong.ToString(), part.ToString());
                }
            }



            if (MonoSingleton<StrengthGOSc>.Instance != null && !MonoSingleton<StrengthGOSc>.Instance.changeStrenNum(-1))
            {
                OpenWatchAd();
                return;
            }

            var allChapter = this.GetModel<IStoryModel>().GetChapterDataDict();
            int chapterIndex = this.GetModel<IStoryModel>().GetChapterIndex();
            int jump = 1;
            if (allChapter.Keys.Count != 0)
            {
                jump = allChapter[chapterIndex.ToString()].JumpTo;
            }

            GroupConfig info;
            info = LoadingChapterConf.Instance.GroupConfigDictById[chapterIndex][jump-1];

            // Unlike SkipEvent, this uses RefreshData, so the full SetData runs with the head icon
            // and guide message.
            RefreshData(info);
        }


        /// <summary>
        /// Clears the chat list, copies the group row into a ChatExtendData, runs SetData on it and
        /// starts a new Taking chain from the stage's first story id.
        /// </summary>
        private void RefreshData(GroupConfig data)
        {
            chatScrollerController.CleanAll();
            ChatExtendData extendData = new ChatExtendData
            {
                Belong = data.Belong,
                Part = data.Part,
                BgIcon = data.BgIcon,
                StoryId = data.StoryId,
                BasicItemId = data.BasicItemId,
                BasicItemNum = data.BasicItemNum,
                ItemId1 = data.ItemId1,
                ItemId2 = data.ItemId2,
                ItemId3 = data.ItemId3,
                ItemId4 = data.ItemId4,
                ItemId5 = data.ItemId5,
                ItemNum1 = data.ItemNum1,
                ItemNum2 = data.ItemNum2,
                ItemNum3 = data.ItemNum3,
                ItemNum4 = data.ItemNum4,
                ItemNum5 = data.ItemNum5,
                Target = data.Target,
                WinDesc = data.WinDesc,
                LoseDesc = data.LoseDesc
            };

            SetData(extendData);
            Exec();
        }

        /// <summary>
        /// The same as RefreshData but uses NewSetData, which does not change the head icon or send
        /// the guide message.
        /// </summary>
        private void NewRefreshData(GroupConfig data)
        {
            chatScrollerController.CleanAll();
            ChatExtendData extendData = new ChatExtendData
            {
                Belong = data.Belong,
                Part = data.Part,
                BgIcon = data.BgIcon,
                StoryId = data.StoryId,
                BasicItemId = data.BasicItemId,
                BasicItemNum = data.BasicItemNum,
                ItemId1 = data.ItemId1,
                ItemId2 = data.ItemId2,
                ItemId3 = data.ItemId3,
                ItemId4 = data.ItemId4,
                ItemId5 = data.ItemId5,
                ItemNum1 = data.ItemNum1,
                ItemNum2 = data.ItemNum2,
                ItemNum3 = data.ItemNum3,
                ItemNum4 = data.ItemNum4,
                ItemNum5 = data.ItemNum5,
                Target = data.Target,
                WinDesc = data.WinDesc,
                LoseDesc = data.LoseDesc
            };

            NewSetData(extendData);
            Exec();
        }
        
        
        /// <summary>
        /// Shown when strength runs out: an interstitial plays, then the watch-ad window opens.
        /// Closing the ad turns the feed ad back on through IADSystem.
        /// </summary>
        private void OpenWatchAd()
        {

            Action closeCallBack = () =>
            {
                this.GetSystem<IADSystem>().ShowFeedAdForVisibility(true, null);
            };
            
            Action callBack = () =>
            {
                WindowManager.Instance.OpenWindow(WindowType.WatchAdWindow);
            };
            
            RewardListener.CloseCallBack = closeCallBack;

            this.GetSystem<IADSystem2>().ShowInterstitialAd(callBack);
        }

        
        
        
        /// <summary>
        /// Shows up to two answer buttons for a choice entry and slides the panel up. The loop
        /// indexes two-entry arrays, so bottom must have at most two children.
        /// </summary>
        private void ChooseEvent(StoryConfig storyDict)
        {
            bottom.parent.gameObject.SetActive(true);
            string[] msg = new[] {storyDict.Msg1, storyDict.Msg2};
            int[] to = new[] {storyDict.To1, storyDict.To2};
            for (int i = 0; i < bottom.childCount; i++)
            {
                var child = bottom.GetChild(i);

                //动态设置下按钮的隐藏和显示，并动态调整大小
                if (!string.IsNullOrEmpty(msg[i]))
                {
                    child.gameObject.SetActive(true);
                    var btn = child.GetComponent<Button>();
                    // The buttons are reused for every choice entry. Old listeners are removed so
                    // one click does not run earlier choices too.
                    btn.onClick.RemoveAllListeners();
                    child.GetChild(0).GetComponent<Text>().text = msg[i];
                    // The target id and the Msg2 flag are copied into locals for each pass, so
                    // each listener keeps its own button's values.
                    var storyId = to[i];
                    var isMsg2 = i % 2 != 0;
                    btn.onClick.AddListener(() =>
                    {
                        this.GetSystem<IBuryPointSystem>().UpLoadData("xqnew_4");
                        // The picked target becomes the next entry, but the row text comes from
                        // the current choice entry: Msg1 for the first button and Msg2 for the
                        // second.
                        _chatIndex = storyId;
                        var data = CombineData(_chatIndex, storyDict, isMsg2);
                        if (bottom.childCount == 2)
                        {
                            int toId = storyDict.To1;
                            if (isMsg2)
                            {
                                toId = storyDict.To2;
                            }
                            var chatDict = LoadingChapterConf.Instance.StoryConfigDictById;

                            // If the picked target's own To1 is 1, the window is shown with 1, and
                            // if it is 2, with 2. The window goes under the notice station.
                            if (chatDict[toId].To1 == 1)
                            {

                                Transform noticeStation = UIRoot.GetNoticeStation();

                                GameObject g = GameObject.Instantiate(EQIQWindow, noticeStation);
                                Log.I("加情商");

                                g.GetComponent<Base.EQIQWindow>().ShowEQIQ(1);


                            }
                            else if (chatDict[toId].To1 == 2)
                            {
                                Transform noticeStation = UIRoot.GetNoticeStation();

                                GameObject g = GameObject.Instantiate(EQIQWindow, noticeStation);
                                Log.I("加智商");
                                g.GetComponent<Base.EQIQWindow>().ShowEQIQ(2);
                            }
                        }





                        chatScrollerController.AddNewRow(data);
                        StartCoroutine("Taking");
                        // The panel is hidden after the next step is scheduled. That step waits
                        // ANI_TIME before it shows anything.
                        bottom.parent.gameObject.SetActive(false);
                    });
                }
                else
                {
                    child.gameObject.SetActive(false);
                }
            }

            // The canvas is updated so the label rects report the height of the new text before
            // the buttons are sized.
            Canvas.ForceUpdateCanvases();
            for (int i = 0; i < bottom.childCount; i++)
            {
                var child = bottom.GetChild(i);
                float height = child.GetChild(0).GetComponent<RectTransform>().rect.height;
                var childRect = child.GetComponent<RectTransform>();
                // A label 60 or more units tall makes its button 111 high, and a shorter one makes
                // it 81. Hidden buttons are resized too.
                if (height >= 60)
                {
                    childRect.sizeDelta = new Vector2(childRect.rect.width, 111);
                }
                else
                {
                    childRect.sizeDelta = new Vector2(childRect.rect.width, 81);
                }
            }
            // The panel is moved down 500 and then tweened back up. With y at 0 it jumps to -500
            // and slides back to 0 in 0.3 seconds.
            bottom.localPosition = new Vector3(0, bottom.localPosition.y -500, 0);
            
            _sequence = DOTween.Sequence();
            _sequence.Append(bottom.DOLocalMoveY(bottom.localPosition.y + 500, 0.3f));
        }

        /// <summary>
        /// Builds one chat row from a story entry: a player line with the current job's Job_Desc as
        /// icon (or an empty string), or, when Position is 1, an NPC line with the entry's NpcIcon.
        /// </summary>
        private ChatCellData CombineData(int index, StoryConfig storyDict,bool isMsg2 = false)
        {
            var cellType = ChatCellData.CellTypes.MyText;
            var icon = MonoSingleton<JobSgltSc>.Instance.JobDicById[this.GetModel<IWorkModel>().NowWorkID.Value].Job_Desc ?? "";
            //对话数据类型 0 我的 1 Ta的
            if (storyDict.Position == 1)
            {
                cellType = ChatCellData.CellTypes.OtherText;
                icon = storyDict.NpcIcon;
            }

            var msg = storyDict.Msg1;
            if (isMsg2)
            {
                msg = storyDict.Msg2;
            }

            ChatCellData result = new ChatCellData
            {
                CellType = cellType,
                Icon = icon,
                SomeText = msg
            };

            return result;
        }

        private void OnDestroy()
        {
            // Running tweens on the panel are killed before the object goes away, and then the
            // loader is recycled.
            bottom.DOKill();

            _sequence?.Kill();

            mResLoader.Recycle2Cache();
            mResLoader = null;
        }
    }
}
