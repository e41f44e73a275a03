/*
 * Command that bundles a target position, a completion callback and the triggering level event
 * into one FurnitureUpdateAnimEvent, for listeners that play the upgrade animation.
 */
using System;
using QFramework;
using UnityEngine;
using Game.View;

namespace FindingLoveGame
{
    public class FurnitureUpdateAnimCommand : AbstractCommand
    {
        private Vector3 mAimPos;
        System.Action mCb;
        NormalFurnitureLevelEvent mLevelEvent;
        public FurnitureUpdateAnimCommand(Vector3 aimPos, Action cb, NormalFurnitureLevelEvent levelEvent)
        {
            mAimPos = aimPos;
            mCb = cb;
            mLevelEvent = levelEvent;
        }

        protected override void OnExecute()
        {
            Debug.Log("敲打升级动画命令");
            // mCb is passed through unchanged; invoking it is left to whoever handles the event.
            this.SendEvent(new FurnitureUpdateAnimEvent(){ AimPos = mAimPos,Cb = mCb,LevelEvent = mLevelEvent });
        }
    }
}
