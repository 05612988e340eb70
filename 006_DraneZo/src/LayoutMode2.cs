/// <summary>
/// An enum backed by int with values from 0 to 2. Because Any is 0, it is the default value.
/// </summary>
internal enum LayoutMode2 : int
{
    Any = 0,
    Block = 1,
    Flow = 2,
}
