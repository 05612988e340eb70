/// <summary>
/// Names CSS units for length, angle, time, frequency, resolution and percentage. Numbering starts
/// at one, so the default value of zero matches no unit.
/// </summary>
internal enum CssUnit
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
