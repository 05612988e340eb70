using System;

/// <summary>
/// The Number Format.
/// </summary>
internal enum CellFormatCategory
{
    /// <summary>
    /// The General.
    /// </summary>
    General = 0,

    /// <summary>
    /// The Text.
    /// </summary>
    Text = 1,

    /// <summary>
    /// The Number.
    /// </summary>
    Number = 2,

    /// <summary>
    /// The Date/Time.
    /// </summary>
    DateTime = 3,

    /// <summary>
    /// The Fraction.
    /// </summary>
    Fraction = 4,

    /// <summary>
    /// The Scientific.
    /// </summary>
    Scientific = 5,

    /// <summary>
    /// The Conditional.
    /// </summary>
    Conditional = 6,

    /// <summary>
    /// The None.
    /// </summary>
    None = 7
}
