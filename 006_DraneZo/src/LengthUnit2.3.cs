/// <summary>
/// Ten length units numbered zero to nine, from Point to None.
/// </summary>
internal enum LengthUnit2
{
    Point = 0,
    Em = 1,
    Ex = 2,
    Percents = 3,
    Pixel = 4,
    Inch = 5,
    Centimeter = 6,
    Millimeter = 7,
    Pica = 8,
    None = 9
}
