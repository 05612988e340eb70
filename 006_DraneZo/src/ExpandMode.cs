/// <summary>
/// Three expansion levels: None (0), Small (1) and All (2).
/// </summary>
internal enum ExpandMode
{
    None = 0,
    Small = 1,
    All = 2
}
