/// <summary>
/// Units start at one, so default(LengthUnit) is zero and matches no named member; Percentage ends
/// the list at 27.
/// </summary>
internal enum LengthUnit
{
    Em = 1,
    Ex = 2,
    Ch = 3,
    Rem = 4,
    Vw = 5,
    Vh = 6,
    Vmin = 7,
    Vmax = 8,
    Cm = 9,
    Mm = 10,
    Q = 11,
    In = 12,
    Pc = 13,
    Pt = 14,
    Px = 15,
    Deg = 16,
    Grad = 17,
    Rad = 18,
    Turn = 19,
    S = 20,
    Ms = 21,
    Hz = 22,
    KHz = 23,
    Dpi = 24,
    Dpcm = 25,
    Dppx = 26,
    Percentage = 27,
}
