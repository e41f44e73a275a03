/*
 * Command that only broadcasts BackChapterPageEvent; any reaction is up to the registered
 * listeners.
 */
using QFramework;

namespace FindingLoveGame
{
    public class BackChapterPageCommand : AbstractCommand
    {
        protected override void OnExecute()
        {
            this.SendEvent<BackChapterPageEvent>();
        }
    }
}
