/// <summary>
/// Path fill rules, either alternate or winding.
/// </summary>
internal enum PathFillMode : int
{
    Alternate = 1,
    Winding = 2,
}
