namespace Common
{
    /// <summary>
    /// One row of the "NpcConfig" table. CallreqItem x CallreqItemCount unlocks the NPC and the
    /// special chapter FbId.
    /// </summary>
    public class NpcConfig
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Desc { get; set; }
        public string Icon1 { get; set; }
        public string Icon2 { get; set; }
        public int FbId { get; set; }
        public int CallreqItem { get; set; }
        public int CallreqItemCount { get; set; }
    }
}
