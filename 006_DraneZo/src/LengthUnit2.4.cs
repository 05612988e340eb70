/*
 * Enumerates units from 0 to 23 that mix lengths, percentages, angles, times and frequencies; Grad
 * at 5 and GRAD at 17 are separate members with distinct values.
 */
using DraneZo;

internal enum LengthUnit2
{
    None = 0,
    Percent = 1,
    Em = 2,
    Ex = 3,
    Px = 4,
    Grad = 5,
    REM = 6,
    ViewportWidth = 7,
    ViewportHeight = 8,
    ViewportMin = 9,
    CharWidth = 10,
    Millimeter = 11,
    Centimeter = 12,
    Inch = 13,
    Point = 14,
    Pica = 15,
    Degree = 16,
    GRAD = 17,
    Radian = 18,
    TURN = 19,
    Millisecond = 20,
    Second = 21,
    Hertz = 22,
    KiloHertz = 23,
}
