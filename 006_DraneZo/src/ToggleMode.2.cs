/// <summary>
/// Four toggle modes that combine any or all with on or off.
/// </summary>
internal enum ToggleMode
{
    AnyOn,
    AllOn,
    AnyOff,
    AllOff
}
