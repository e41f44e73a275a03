/*
 * Declares the operations callers use to read and change the player's base stats, money, hang
 * number, strength and its countdown timer.
 */
using Common;
using QFramework;

namespace FindingLoveGame
{
	public interface IPlayerBaseSystem : ISystem
	{
        void SetLastTime(string timeStr);
        string GetLastTime();
        int GetEq();
        void AddEq(int eq);
        int GetIq();
        void AddIq(int iq);
        int GetHangNumber();
        void SubHangNumber(int number);
        int GetStrength();
        void SetStrength(int value);
        void SetStrenCountTime(int second);
        int GetLevel();
        void SetLevel(int level);
        void AddExperience(int experience);
        int GetExperience();
        string GetSkin();
        void AddMoney(int money, bool anim = false);
        /// <summary>
        /// Unlike AddMoney, which returns nothing and takes an anim flag defaulting to false, this
        /// returns a bool that callers can test.
        /// </summary>
        bool ReduceMoney(int money);
        int GetMoney();
        string GetFormatMoney();
    }
}
