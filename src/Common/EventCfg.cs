namespace Common
{
    /// <summary>
    /// One row of the "event" table: a random job event. Event_Reward is "rewardId|count";
    /// Is_Unique 1 shows the event once ever; AD_Support 0 reward button only, 2 ad button only,
    /// else both.
    /// </summary>
    public class EventCfg
    {
        public int Event_ID { get; set; }
        public string Event_Name { get; set; }
        public string Event_Desc { get; set; }
        public string Event_Icon { get; set; }
        public string Bg_Icon { get; set; }
        public string Event_Reward { get; set; }
        public int Is_Unique { get; set; }
        public int AD_Support { get; set; }
    }
}
