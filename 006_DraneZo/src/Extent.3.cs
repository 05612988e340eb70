/// <summary>
/// A three-level scale with None at 0, Small at 1 and All at 2.
/// </summary>
internal enum Extent
{
    None = 0,
    Small = 1,
    All = 2
}
