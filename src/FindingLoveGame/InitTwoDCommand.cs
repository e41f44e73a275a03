/*
 * Command that raises InitTwoDEvent and then GameStartEvent, in that order.
 */
using QFramework;
using DG.Tweening;

namespace FindingLoveGame
{
    public class InitTwoDCommand : AbstractCommand
    {
        protected override void OnExecute()
        {
            this.SendEvent<InitTwoDEvent>();
            this.SendEvent<GameStartEvent>();
        }
    }
}
