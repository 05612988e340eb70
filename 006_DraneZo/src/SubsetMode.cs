/// <summary>
/// Three-level subset choice, numbered 0 to 2: none, small or all.
/// </summary>
internal enum SubsetMode : int
{
    None = 0,
    Small = 1,
    All = 2,
}
