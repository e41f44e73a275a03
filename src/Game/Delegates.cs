using Common;

namespace Game.Ctrl.Cell
{
    /// <summary>A card asks its collection window to open its details.</summary>
    public delegate void SpawnNpcDetailDelegate(NpcConfig info, float progressValue);

    public delegate void SpawnSmallFurnitureDetailDelegate(SmallFurniture info);

    public delegate void SpawnSpecialFurnitureDetailDelegate(string key);
}

namespace Game.View
{
    /// <summary>FailWindow's retry and skip, given by the chat.</summary>
    public delegate void AgainEventDelegate(bool sp);

    public delegate void SkipEventDelegate();
}
