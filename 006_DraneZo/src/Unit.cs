/// <summary>
/// Length units named as in CSS: points, em, ex, percents, pixels, inches, centimeters, millimeters
/// and picas, with None at 9.
/// </summary>
internal enum Unit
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

    None = 9
}
