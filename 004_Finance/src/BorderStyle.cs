using System;

/// <summary>
/// The declaration order differs from the numeric order. Values run from 0 to 13, and code should
/// rely on the values, not the order.
/// </summary>
internal enum BorderStyle
{
    /// <summary>
    /// The DashDot.
    /// </summary>
    DashDot = 9,

    /// <summary>
    /// The DashDotDot.
    /// </summary>
    DashDotDot = 11,

    /// <summary>
    /// The Dashed.
    /// </summary>
    Dashed = 3,

    /// <summary>
    /// The Dotted.
    /// </summary>
    Dotted = 4,

    /// <summary>
    /// The Double.
    /// </summary>
    Double = 6,

    /// <summary>
    /// The Hair.
    /// </summary>
    Hair = 7,

    /// <summary>
    /// The MediumDashDot.
    /// </summary>
    MediumDashDot = 10,

    /// <summary>
    /// The MediumDashDotDot.
    /// </summary>
    MediumDashDotDot = 12,

    /// <summary>
    /// The MediumDashed.
    /// </summary>
    MediumDashed = 8,

    /// <summary>
    /// The None.
    /// </summary>
    None = 0,

    /// <summary>
    /// The Medium Border.
    /// </summary>
    Medium = 2,

    /// <summary>
    /// The SlantedDashDot.
    /// </summary>
    SlantedDashDot = 13,

    /// <summary>
    /// The Thick.
    /// </summary>
    Thick = 5,

    /// <summary>
    /// The Thin.
    /// </summary>
    Thin = 1,
}
