/// <summary>
/// Box alignment choices; a default-initialized value reads as Center.
/// </summary>
internal enum BoxAlignment : int
{
Center = 0,
Inset = 1,
Outset = 2,
Left = 3,
Right = 4,
}
