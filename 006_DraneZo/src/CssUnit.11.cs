/// <summary>
/// CSS unit names as enum constants. None is first, so default(CssUnit) and an unset field read as
/// None.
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
