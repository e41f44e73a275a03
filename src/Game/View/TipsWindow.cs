/*
 * Resident message dialog with a title, a message and one Confirm button. Callers fill it through
 * ShowTips, optionally with an action for Confirm, and EnterBtnOnClick decides between running
 * that action and closing. The remaining lifecycle overrides only call the base implementation.
 */
using Common;
using Common.EventManager;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Game.View
{
    public class TipsWindow : BaseWindow
    {
        private Text _titleText;
        private Text _contentText;
        /// <summary>
        /// The Confirm button, kept after RegisterUIEvent finds it by name.
        /// </summary>
        private Button btn;
        /// <summary>
        /// Pending confirm action, set by ShowTips and cleared after it runs once.
        /// </summary>
        private Action EnterBtnAction;
        public TipsWindow()
        {
            selfType = WindowType.TipsWindow;
            scenesType = ScenesType.Lobby;
            resident = true;
            resName = "TipsWindow";
            animType = AnimType.Scale;
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }

        protected override void Awake()
        {
            base.Awake();
            _titleText = transform.Find("Panel/Title").GetComponent<Text>();
            _contentText = transform.Find("Panel/Msg").GetComponent<Text>();
        }
        protected override void OnAddListener()
        {
            base.OnAddListener();
        }

        protected override void OnDisable()
        {
            base.OnDisable();
        }

        protected override void OnEnable()
        {
            base.OnEnable();
        }

        protected override void OnRemoveListener()
        {
            base.OnRemoveListener();
        }

        protected override void RegisterUIEvent()
        {
            base.RegisterUIEvent();
            for (int i = 0; i < buttonList.Length; i++)
            {
                string buttonName = buttonList[i].name;
                switch (buttonName)
                {
                    case ButtonName.Confirm:
                        btn = buttonList[i];
                        btn.onClick.AddListener(EnterBtnOnClick);
                        break;
                }
            }
        }

        /// <summary>
        /// With an action set, Confirm runs it once and does not close the dialog; a later tap
        /// closes it. With no action, Confirm only closes.
        /// </summary>
        private void EnterBtnOnClick()
        {
            if (EnterBtnAction != null)
            {
                EnterBtnAction();
                EnterBtnAction = null;
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Each call replaces the previous action, so calling without one clears any pending action
        /// and makes Confirm just close. The text fields are cached in Awake, so this must come
        /// after it.
        /// </summary>
        public void ShowTips(string title, string msg, Action enterBtnAction = null)
        {
            _titleText.text = title;
            _contentText.text = msg;
            this.EnterBtnAction = enterBtnAction;
        }
    }
}
