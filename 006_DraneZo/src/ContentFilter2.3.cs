/// <summary>
/// Three filter choices: None, Small and All.
/// </summary>
internal enum ContentFilter2
{
    None,
    Small,
    All
}
