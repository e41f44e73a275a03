/*
 * Tracks an int status per NPC by string id, with an observable count of unlocked NPCs.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface INpcModel : IModel
	{
        Dictionary<string, int> NpcDict { get; }
        BindableProperty<int> UnlockNpcCount { get; }
        void UnlockNpc(string id, int count);
        int GetNpcStatus(string id);
    }
}
