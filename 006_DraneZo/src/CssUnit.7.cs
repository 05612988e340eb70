/// <summary>
/// Lists CSS length, angle, time and frequency units plus None and Percent; members take implicit
/// values from 0.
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
