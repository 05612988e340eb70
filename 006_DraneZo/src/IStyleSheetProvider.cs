/// <summary>
/// Hands out an IStringFlags object.
/// </summary>
internal interface IStyleSheetProvider
{
    IStringFlags GetStringFlags();
}
