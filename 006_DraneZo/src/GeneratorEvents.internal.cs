/// <summary>
///  Provided for internal purposes only.
/// </summary>
internal sealed class ResultCache
{
    /// <summary>
    /// Keyed by int; each key holds at most one element.
    /// </summary>
    private readonly System.Collections.Generic.Dictionary<int, StyledElement3> entries
        = new System.Collections.Generic.Dictionary<int, StyledElement3>();
}
