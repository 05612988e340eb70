/// <summary>
/// Length units with Pt as 0, which is the default, and None as 9.
/// </summary>
internal enum LengthUnit2
{
    Pt = 0,
    Em = 1,
    Ex = 2,
    Percents = 3,
    Px = 4,
    In = 5,
    Cm = 6,
    Mm = 7,
    Pc = 8,
    None = 9,
}
