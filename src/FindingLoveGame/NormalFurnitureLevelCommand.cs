/*
 * Command that packs a furniture key, its id and two animation flags into a
 * NormalFurnitureLevelEvent for listeners that apply the level change.
 */
using QFramework;
using UnityEngine;

namespace FindingLoveGame
{
    public class NormalFurnitureLevelCommand : AbstractCommand
    {

        private string mFurniture;
        private int mId;
        private bool mIsPlayParticle;
        private bool mNeedCarryAnim;

        /// <summary>
        /// By default the particle effect plays and the carry animation is skipped;
        /// CompoundSpecialFurnitureCommand passes true for both.
        /// </summary>
        public NormalFurnitureLevelCommand(string furniture, int id, bool isPlayParticle = true, bool needCarryAnim = false)
        {
            mFurniture = furniture;
            mId = id;
            mIsPlayParticle = isPlayParticle;
            mNeedCarryAnim = needCarryAnim;
        }

        protected override void OnExecute()
        {
            this.SendEvent(new NormalFurnitureLevelEvent
            {
                Furniture = mFurniture, Id = mId, IsPlayParticle = mIsPlayParticle, NeedCarryAnim = mNeedCarryAnim
            });
        }
    }
}
