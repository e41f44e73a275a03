/*
 * Holds buff intensities in a string-keyed dictionary, while every method here takes an int buff
 * id; isAdd defaults to false.
 */
using QFramework;
using System.Collections.Generic;

namespace FindingLoveGame
{
	public interface IBuffModel : IModel
	{
        Dictionary<string, int> Buffs { get; }
        void CreateOrUpdateBuff(int buffId, int intensity, bool isAdd = false);
        Dictionary<string, int> GetAllBuff();
        int GetBuffAddition(int buffId);
    }
}
