/// <summary>
/// Units for CSS lengths, angles, time and frequency, with None as the default zero.
/// </summary>
enum CssUnit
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
