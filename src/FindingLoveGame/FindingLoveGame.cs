/*
 * Architecture root that registers the game's systems, models and utilities in two stages. Init
 * registers the services and read-only config tables that are set up when the architecture is
 * built. InitData registers the save-backed models and the systems that use them.
 * LoadingCloudDataCommand calls InitData through RefreshSave after caching the save file, and
 * GetArchiveCallBack can reach it twice in one run.
 */
using QFramework;
using ShootingEditor2D;

namespace FindingLoveGame
{
    public class FindingLoveGame : Architecture<FindingLoveGame>
    {
        /// <summary>
        /// Registers the ad, time, tracking and storage services plus the read-only config models,
        /// before any save is chosen.
        /// </summary>
        protected override void Init()
        {
            RegisterSystem<IVersionSystem>(new mVersionSystem());
            RegisterSystem<IADSystem>(new ADSystem());
            // IADSystem and IADSystem2 are separate registrations with separate implementations;
            // RequestFunc fills IADSystem2 with the server's ad flags.
            RegisterSystem<IADSystem2>(new mADSystem());
            RegisterSystem<ITimeSystem>(new TimeSystem());
            RegisterSystem<IBuryPointSystem>(new BuryPointSystem());
            RegisterModel<IReadOnlyGlobalConfigModel>(new ReadOnlyGlobalConfigModel());
            RegisterModel<IReadOnlySmallFurnitureModel>(new ReadOnlySmallFurnitureModel());
            RegisterModel<IReadOnlyTheatreConfigModel>(new ReadOnlyTheatreConfigModel());
            RegisterUtility<IFileStorage>(new FileStorage());
            // IStorage is backed by EasySave3, and LoadingCloudDataCommand reads the UT key
            // through it to compare the local and cloud save versions.
            RegisterUtility<IStorage>(new EasySave3());
            RegisterUtility<INativeShare>(new NativeShare());
        }

		/// <summary>
		/// This is static so it can be called through Interface once the save file is cached, which
		/// means the models are built after ES3 has cached SaveData.es3.
		/// </summary>
		public static void InitData()
        {
            Interface.RegisterModel<IBagModel>(new BagModel());
            Interface.RegisterModel<ISpecialFurnitureModel>(new SpecialFurnitureModel());
            Interface.RegisterModel<INormalFurnitureModel>(new NormalFurnitureModel());
            Interface.RegisterModel<IPlayerBaseModel>(new PlayerBaseModel());
            Interface.RegisterModel<IBuffModel>(new BuffModel());
            Interface.RegisterModel<ISmallFurnitureModel>(new SmallFurnitureModel());
            Interface.RegisterModel<INpcModel>(new NpcModel());
            Interface.RegisterModel<IStoryModel>(new StoryModel());
            Interface.RegisterModel<ITaskModel>(new TaskModel());
            Interface.RegisterModel<IWorkModel>(new WorkModel());
            Interface.RegisterModel<IGameModel>(new GameModel());
            Interface.RegisterSystem<IGameSaveSystem>(new GameSaveSystem());
            Interface.RegisterSystem<IBagSystem>(new BagSystem());
            Interface.RegisterSystem<ISpecialFurnitureSystem>(new SpecialFurnitureSystem());
            Interface.RegisterSystem<INormalFurnitureSystem>(new NormalFurnitureSystem());
            Interface.RegisterSystem<IPlayerBaseSystem>(new PlayerBaseSystem());
            Interface.RegisterSystem<ISmallAmphitheaterSystem>(new SmallAmphitheaterSystem());
            // IBuryPointSystem is also registered in Init, so this line registers it a second time
            // with a new instance.
            Interface.RegisterSystem<IBuryPointSystem>(new BuryPointSystem());
        }
    }
}
