/// <summary>
/// Ten length units numbered 0 to 9, where Pt is 0 and therefore the default, and None is 9.
/// </summary>
internal enum LengthUnit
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
