/// <summary>
/// CSS value units numbered 0 to 23: None, percentage, lengths, angles, times and frequencies.
/// </summary>
internal enum CssUnit2
{
    None = 0,
    Percent = 1,
    EM = 2,
    EX = 3,
    PX = 4,
    GD = 5,
    REM = 6,
    VW = 7,
    VH = 8,
    VM = 9,
    CH = 10,
    MM = 11,
    CM = 12,
    IN = 13,
    PT = 14,
    PC = 15,
    DEG = 16,
    GRAD = 17,
    RAD = 18,
    TURN = 19,
    MS = 20,
    S = 21,
    Hz = 22,
    kHz = 23
}
