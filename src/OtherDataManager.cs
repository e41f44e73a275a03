/// <summary>
/// Singleton holder of a single flag, HotSwitch, which is set to true on creation.
/// </summary>
public sealed  class OtherDataManager : Singleton<OtherDataManager>
{
    public   bool HotSwitch = true;


    public OtherDataManager() { }
}
