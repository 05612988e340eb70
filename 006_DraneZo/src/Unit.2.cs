/// <summary>
/// Ten units with values 0 to 9; Point is the default and None comes last.
/// </summary>
internal enum Unit
{
    Point,
    Em,
    Ex,
    Percents,
    Px,
    Inch,
    Centimeter,
    Millimeter,
    Pica,
    None,
}
