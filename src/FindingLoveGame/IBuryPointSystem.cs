/*
 * Declares an event-upload call whose isRep flag defaults to true, plus helpers that build string
 * ids from belong and part numbers or an info id.
 */
using QFramework;

namespace FindingLoveGame
{
	public interface IBuryPointSystem : ISystem
	{
        void UpLoadData(string eventId, bool isRep=true);
        string BelongPart(int belong, int part);
        string FirstBelongPart(int belong, int part);
        string InfoId(int infoId);
    }
}
