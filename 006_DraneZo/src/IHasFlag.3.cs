/// <summary>
/// Exposes one boolean flag; its meaning depends on the implementer.
/// </summary>
internal interface IHasFlag
{
    bool GetFlag();
}
