/// <summary>
/// Returns one IFlagState2 style object.
/// </summary>
internal interface IStyleProvider
{
    IFlagState2 GetStyle();
}
