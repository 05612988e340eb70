/// <summary>
/// Length units: points, em, ex, percent, pixels, inches, centimetres, millimetres, picas, or none.
/// </summary>
internal enum LengthUnit2 : int {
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
