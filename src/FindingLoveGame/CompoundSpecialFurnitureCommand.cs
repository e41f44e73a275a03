/*
 * Command that tries to craft a special furniture piece by spending the required bag items. Only
 * if that spend succeeds does it unlock the piece, notify the caller, add the buff and open the
 * unlock window. It also uploads a tracking point for five specific suite ids and then sends the
 * furniture level and discount commands. When the items can't be spent, only a banner tip is
 * shown.
 */
using System;
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class CompoundSpecialFurnitureCommand : AbstractCommand
    {
        private string mKey;
        Action<string> mInitData;

        public CompoundSpecialFurnitureCommand(string key, Action<string> initData)
        {
            mKey = key;
            mInitData = initData;
        }
        protected override void OnExecute()
        {
            var specialSystem = this.GetSystem<ISpecialFurnitureSystem>();
            var data = specialSystem.GetSingleSpecialFurnitureData(mKey);
            // The config is looked up by the data's Id, not by mKey; CallreqItem and
            // CallreqItemCount give the crafting cost.
            var cfg = MonoSingleton<Hall.LoadingGameConf>.Instance.SpecialSuiteDictById[data.Id];
            // ReduceGoods works as both the check and the spend, and its true result gates the
            // whole unlock path.
            if (this.GetSystem<IBagSystem>().ReduceGoods(cfg.CallreqItem, cfg.CallreqItemCount))
            {
                specialSystem.Unlock(mKey);
                // mInitData runs right after Unlock, so the caller sees the unlocked state before
                // the buff, command and window below.
                mInitData(mKey);
                this.GetModel<IBuffModel>().CreateOrUpdateBuff(cfg.BuffId, cfg.BuffValue, isAdd: true);
                this.SendCommand(new UnlockSpecialFurnitureCommand(mKey));
                var ui = MonoSingleton<WindowManager>.Instance;
                // The cast result is used without a null check, so OpenWindow must return a
                // SpecialFurnitureUnlockWindow for this window type.
                var window =
                    ui.OpenWindow(WindowType.SpecialFurnitureUnlockWindow) as Game.View.SpecialFurnitureUnlockWindow;
                window.SetData(cfg.Name, cfg.Desc, cfg.Icon);
                // Only these five ids upload a tracking point; any other id falls through the
                // switch and nothing is uploaded.
                switch (data.Id)
                {
                    case 1101:
                        this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_17");
                        break;
                    case 1201:
                        this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_18");
                        break;
                    case 1301:
                        this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_19");
                        break;
                    case 1401:
                        this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_20");
                        break;
                    case 1501:
                        this.GetSystem<IBuryPointSystem>().UpLoadData("xqgame_21");
                        break;
                }

                // Both mKey and data.Id go to the level command, with the particle effect and the
                // carry animation both turned on.
                this.SendCommand(new NormalFurnitureLevelCommand(mKey, data.Id, true, true));
                this.SendCommand<UpdateFurnitureBuffToDiscountCommand>();
            }
            else
            {
                // Shown when ReduceGoods returns false; the text says the materials are
                // insufficient.
                MonoSingleton<Base.CommonUI>.Instance.ShowBannerTips("材料不足");
            }
        }
    }
}
