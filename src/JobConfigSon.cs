/*
 * Copies every public property of a JobConfig by reflection, then parses the requirement strings
 * into IQNeed and EQNeed and the event string into a cumulative probability table.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common;
using QFramework;
using static SomeUtils;
public class JobConfigSon : JobConfig
{
    public int EQNeed;
    public int IQNeed;
    public Dictionary<int, float> RandomEvtDic = new Dictionary<int, float>();
    public JobConfigSon(JobConfig jc)
    {
        foreach (var item in typeof(JobConfig).GetProperties())
        {
            item.SetValue(this, item.GetValue(jc));
        }
        addNeed(Job_Req1);
        addNeed(Job_Req2);
        float prob = 0;
        foreach (string item in jc.Job_Event.Split(';'))
        {
            var tmp = item.Split('|');
            // Each weight is divided by 10000 and added to the running total, e.g. "5|2500;6|5000"
            // gives {5: 0.25, 6: 0.75}.
            float curr = int.Parse(tmp[1]) / 10000f;
            RandomEvtDic[int.Parse(tmp[0])] = curr + prob;
            prob = curr + prob;
        }
    }
    void addNeed(string str)
    {
        if (str == "0")
        {
            return;
        }
        string[] tmp = str.Split('|');
        if (tmp[0] == "1")
        {
            IQNeed += int.Parse(tmp[1]);
        }
        else
        {
            EQNeed += int.Parse(tmp[1]);
        }
    }
}
