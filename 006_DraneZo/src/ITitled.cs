/// <summary>
/// Returns a title string.
/// </summary>
internal interface ITitled
{
    string GetTitle();
}
