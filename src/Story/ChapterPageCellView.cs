/*
 * Fills one reusable chapter row from a chapter config and its groups. It loads background and
 * portrait sprites, then sets the lock, description, red dot and star progress from the player
 * level, NPC configs and the story model. It also keeps the list, title and progress that
 * OpenLevelPage passes to ChapterPage's handler, so SetData must run first.
 */
using System.Collections.Generic;
using Common;
using DG.Tweening;
using FindingLoveGame;
using Hall;
using QFramework;
using Story;
using UnityEngine;
using UnityEngine.UI;

namespace Story
{
    public class ChapterPageCellView : ChapterBaseCellView, IController
    {
        public Transform title;
        public GameObject lockBox;
        public Text effort;
        public Image descImage;
        public Image halfbodyicon;
        public GameObject effortBg;
        public GameObject redPoint;
        private List<GroupConfig> _list;
        private readonly ResLoader mResLoader = ResLoader.Allocate();
        /// <summary>
        /// Sprites made by the last SetData, kept so that the next call on a recycled cell can
        /// destroy them first.
        /// </summary>
        private Sprite _bgSprite, _halfBodySprite;

        private string _titleName;

        private SingleChapterData _sin;
        public ChapterConfig Info;
        public int SumNum;


        public override void SetData(ChapterConfig info, List<GroupConfig> list)
        {
            Info = info;
            _list = list;
            _titleName = info.Title;
            // Progress is looked up by the chapter id as a string; it feeds the star count and the
            // click delegate.
            _sin = this.GetModel<IStoryModel>().GetOneChapterDict(info.Id.ToString());
            if (_bgSprite) Destroy(_bgSprite);
            if (_halfBodySprite) Destroy(_halfBodySprite);
            transform.Find("BgImg").GetComponent<Image>()
                .sprite = _bgSprite = mResLoader.LoadSync<Texture2D>("ChapterBg", Info.BgIcon).CreateSprite();
            title.GetChild(0).GetComponent<Text>().text = info.Title;
            halfbodyicon.sprite = _halfBodySprite =
                mResLoader.LoadSync<Texture2D>("halfbodyicon", info.ModelIcon).CreateSprite();

            // A chapter unlocks once its SceneValue is at most the player's level; SceneValue 5 at
            // level 5 unlocks. Special chapters override this below.
            var lv = this.GetSystem<IPlayerBaseSystem>().GetLevel();
            // Set both ways, so a recycled cell does not keep the lock state of its previous
            // chapter.
            if (info.SceneValue <= lv)
                lockBox.SetActive(false);
            else
                lockBox.SetActive(true);
            var isSpecial = false;
            // Every NPC config whose FbId matches writes the description, so the last match in
            // enumeration order wins.
            foreach (var item in MonoSingleton<LoadingGameConf>.Instance.GetNpcConfigDict())
                if (item.Value.FbId == info.Id)
                    descImage.transform.Find("Viewport/Content/Text").GetComponent<Text>().text = item.Value.Desc;
            // Plot_Fb 1 marks the chapters that ChapterPage's normal toggle lists; any other value
            // takes the special branch.
            if (info.Plot_Fb == 1)
            {
                var stars = 0;
                // A part value of 1 scores 1 star, 3 or 4 score 2, and any other value scores 3.
                // Parts {1, 3, 2} give 6 stars.
                foreach (var item in _sin.PassPart.Values)
                    if (item == 1)
                        stars++;
                    else if (item == 3 || item == 4)
                        stars += 2;
                    else
                        stars += 3;

                // Each group is worth at most 3 stars, so with 3 groups the label reads 6/9.
                effort.text = $"{stars}/{list.Count * 3}";
                SumNum = stars;
            }
            else
            {
                isSpecial = true;
                // Only ids in UnlockFbIds unlock here, and a null list locks the chapter.
                var unlockFbIds = this.GetModel<IStoryModel>().UnlockFbIds;
                if (unlockFbIds != null && unlockFbIds.Contains(info.Id))
                    lockBox.SetActive(false);
                else
                    lockBox.SetActive(true);
                // The red dot shows when this id is in red list 4, the same list ChapterPage
                // checks for the special toggle.
                var redList = this.GetModel<IStoryModel>().GetOneRedListData(4);
                if (redList != null && redList.Count > 0 && redList.Contains(info.Id))
                    redPoint.SetActive(true);
                else
                    redPoint.SetActive(false);
            }

            // Normal rows show star progress and hide the description; special rows do the
            // reverse.
            effortBg.SetActive(!isSpecial);
            descImage.gameObject.SetActive(isSpecial);
        }

        /// <summary>
        /// Passes the data captured by the last SetData to the handler set in
        /// ChapterPage.GetCellView; with no handler set, it does nothing.
        /// </summary>
        public void OpenLevelPage()
        {
            if (CellStartGameBtnClickedDelegate != null)
                CellStartGameBtnClickedDelegate(_list, _titleName, _sin);
        }

        private void OnDestroy()
        {
            mResLoader.Recycle2Cache();
        }

        public IArchitecture GetArchitecture()
        {
            return FindingLoveGame.FindingLoveGame.Interface;
        }
    }
}
