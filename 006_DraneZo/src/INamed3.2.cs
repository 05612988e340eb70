/// <summary>
/// Declares a single accessor returning a title string.
/// </summary>
internal interface INamed3
{
    string GetTitle();
}
