/// <summary>
/// Enumerates CSS measurement units, with None as zero, so an unset CssUnit reads as None.
/// </summary>
internal enum CssUnit
{
    None,
    Percent,
    EM,
    EX,
    PX,
    GD,
    REM,
    VW,
    VH,
    VM,
    CH,
    MM,
    CM,
    IN,
    PT,
    PC,
    DEG,
    GRAD,
    RAD,
    TURN,
    MS,
    S,
    Hz,
    kHz
}
