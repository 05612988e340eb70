/// <summary>
/// Supplies a title string through its single GetTitle method.
/// </summary>
internal interface IStringSource
{
    string GetTitle();
}
