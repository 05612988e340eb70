/// <summary>
/// Numbering starts at 1, so the default value 0 names no unit; Percentage is 27.
/// </summary>
internal enum CssUnit2
{
    Em = 1,
    Ex,
    Ch,
    Rem,
    Vw,
    Vh,
    Vmin,
    Vmax,
    Cm,
    Mm,
    Q,
    In,
    Pc,
    Pt,
    Px,
    Deg,
    Grad,
    Rad,
    Turn,
    S,
    Ms,
    Hz,
    KHz,
    Dpi,
    Dpcm,
    Dppx,
    Percentage
}
