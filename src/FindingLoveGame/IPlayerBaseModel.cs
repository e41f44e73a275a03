/*
 * Holds the player's profile values: a last-time string, level and experience, skin, strength and
 * its timer, Iq and Eq, money, guide step, real-name status and daily counters.
 */
using QFramework;

namespace FindingLoveGame
{
	public interface IPlayerBaseModel : IModel
	{
        string LastTime { get; set; }
        BindableProperty<int> Experience { get; set; }
        BindableProperty<int> Level { get; set; }
        BindableProperty<string> Skin { get; set; }
        /// <summary>
        /// Plain int rather than bindable, like StrenCountTime below, so writes here notify no
        /// listeners.
        /// </summary>
        int Strength { get; set; }
        int StrenCountTime { get; set; }
        BindableProperty<int> Iq { get; set; }
        BindableProperty<int> Eq { get; set; }
        BindableProperty<int> Money { get; set; }
        BindableProperty<int> GuideId { get; set; }
        BindableProperty<int> RealNameStatus { get; set; }
        BindableProperty<int> ChildGameTime { get; set; }
        BindableProperty<int> DailyBuyStrenTimes { get; set; }
        BindableProperty<int> HangNumber { get; set; }
    }
}
