/// <summary>
/// CSS unit codes numbered from 1 with no zero member, so a default LengthUnit2 value matches none
/// of them. Length, angle, time, frequency and resolution units follow in that order, ending with
/// percentage.
/// </summary>
internal enum LengthUnit2 {
    Em = 0x00000001,
    Ex = 0x00000002,
    Ch = 0x00000003,
    Rem = 0x00000004,
    Vw = 0x00000005,
    Vh = 0x00000006,
    Vmin = 0x00000007,
    Vmax = 0x00000008,
    Cm = 0x00000009,
    Mm = 0x0000000A,
    Q = 0x0000000B,
    In = 0x0000000C,
    Pc = 0x0000000D,
    Pt = 0x0000000E,
    Px = 0x0000000F,
    Deg = 0x00000010,
    Grad = 0x00000011,
    Rad = 0x00000012,
    Turn = 0x00000013,
    S = 0x00000014,
    Ms = 0x00000015,
    Hz = 0x00000016,
    KHz = 0x00000017,
    Dpi = 0x00000018,
    Dpcm = 0x00000019,
    Dppx = 0x0000001A,
    Percentage = 0x0000001B,
}
