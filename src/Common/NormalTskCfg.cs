namespace Common
{
    /// <summary>
    /// One row of the "NormalTask" table: one task of the task chain. The first row is the first
    /// task and every NextId must be a row. TaskType is TaskSlgtSc.TaskType; ItemId holds the
    /// rewards as "id|count;id|count"; the gold reward is the salary per second times GoldFactor.
    /// </summary>
    public class NormalTskCfg
    {
        public int Id { get; set; }
        public int TaskType { get; set; }
        public int ConditionId { get; set; }
        public int ConditionNum { get; set; }
        public string Desc { get; set; }
        public string ItemId { get; set; }
        public int GoldFactor { get; set; }
        public int NextId { get; set; }
    }
}
