/// <summary>
/// Lists five alignment kinds, and Center = 0 is the default for an unset field.
/// </summary>
internal enum AlignmentKind
{
    Center = 0,
    Inset = 1,
    Outset = 2,
    Left = 3,
    Right = 4,
}
