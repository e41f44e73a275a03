/*
 * Holds music and sound-effect switches as int bindable properties that listeners can register on.
 */
using QFramework;

namespace FindingLoveGame
{
	public interface IGameModel : IModel
	{
        BindableProperty<int> MusicSwitch { get; set; }
        BindableProperty<int> SFXSwitch { get; set; }
    }
}
