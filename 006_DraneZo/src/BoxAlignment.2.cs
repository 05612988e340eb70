/// <summary>
/// Five box alignment choices numbered zero to four, with Center as the default zero value.
/// </summary>
internal enum BoxAlignment : int
{
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
