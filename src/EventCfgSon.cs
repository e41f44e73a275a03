/*
 * Copies a base event config and splits its "id|count" Event_Reward string into RewardId and
 * RewardNum.
 */
using System;
using Common;
using QFramework;
using static SomeUtils;
public class EventCfgSon : EventCfg
{
    public int RewardId;
    public int RewardNum;
    public EventCfgSon(EventCfg data)
    {
        SomeUtils.CopyProp(data, this);
        RewardId = int.Parse(Event_Reward.Split('|')[0]);
        RewardNum = int.Parse(Event_Reward.Split('|')[1]);
    }
}
