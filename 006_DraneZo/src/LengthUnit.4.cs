/// <summary>
/// Represents length units.
/// </summary>
internal enum LengthUnit : int
{
    /// <summary>
    /// A value in "pt" dimension.
    /// </summary>
    Point = 0,

    /// <summary>
    /// A value in "em" dimension.
    /// </summary>
    Em = 1,

    /// <summary>
    /// A value in "ex" dimension.
    /// </summary>
    Ex = 2,

    /// <summary>
    /// A value in percents.
    /// </summary>
    Percents = 3,

    /// <summary>
    /// A value in "px" dimension.
    /// </summary>
    Pixel = 4,

    /// <summary>
    /// A value in "in" dimension.
    /// </summary>
    Inch = 5,

    /// <summary>
    /// A value in "cm" dimension.
    /// </summary>
    Centimeter = 6,

    /// <summary>
    /// A value in "mm" dimension.
    /// </summary>
    Millimeter = 7,

    /// <summary>
    /// A value in "pc" dimension.
    /// </summary>
    Pica = 8,

    /// <summary>
    /// No units defined.
    /// </summary>
    None = 9,
}
