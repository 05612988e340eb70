/// <summary>
/// Three display kinds valued 0, 1 and 2; Any is the default value of an unassigned field.
/// </summary>
internal enum DisplayMode : int
{
    Any,
    Block,
    Flow
}
