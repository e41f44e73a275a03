/*
 * Command that records an owned small furniture item, applies that item's configured buff, and
 * then publishes the new owned count.
 */
using QFramework;

namespace FindingLoveGame
{
    public class AddSmallFurnitureAndBuffCommand : AbstractCommand
    {
        int mSmallId;
        public AddSmallFurnitureAndBuffCommand(int smallId)
        {
            mSmallId = smallId;
        }

        protected override void OnExecute()
        {
            var smallFurnitureConfig = this.GetModel<IReadOnlySmallFurnitureModel>();
            var smallFurnitureModel = this.GetModel<ISmallFurnitureModel>();
            var buffModel = this.GetModel<IBuffModel>();
            smallFurnitureModel.AddSmallFurniture(mSmallId);
            // The config lookup happens after the add, so an id that is missing from
            // SmallFurnitureDictById throws here after the item has already been added.
            var data = smallFurnitureConfig.SmallFurnitureDictById[mSmallId];
            buffModel.CreateOrUpdateBuff(data.BuffId, data.BuffValue);
            // The count is read from the list after the add, so listeners on SmallFurnitureCount
            // see the new size.
            smallFurnitureModel.SmallFurnitureCount.Value = smallFurnitureModel.SmallFurnitureList.Count;
        }
    }
}
