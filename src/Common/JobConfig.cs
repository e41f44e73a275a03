namespace Common
{
    /// <summary>
    /// One row of the "job" table: one level of one job type. A first level has Job_LV 1 and
    /// Job_Req_Exp 0; Next_ID 0 marks the top level. Job_Req1/Job_Req2 are "0" or "type|amount"
    /// (type 1 IQ, else EQ); Job_Event is "eventId|weight;..." with weights out of 10000.
    /// JobConfigSon derives from it and copies every property.
    /// </summary>
    public class JobConfig
    {
        public int Job_ID { get; set; }
        public string Job_Desc { get; set; }
        public int Job_LV { get; set; }
        /// <summary>
        /// 日薪（金币/天）
        /// </summary>
        public int Job_Salary { get; set; }
        public string Job_Req1 { get; set; }
        public string Job_Req2 { get; set; }
        public int Job_Req_Exp { get; set; }
        public string Job_Event { get; set; }
        public int Next_ID { get; set; }
    }
}
