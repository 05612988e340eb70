internal enum CssUnit3
{
    Pt, // Points
    Em, // Font Size
    Ex, // Height of letter 'x'
    Percents,
    Px, // Pixels (px), relative to the viewing device.
    In, // Inches
    Cm, // Centimeters
    Mm, // Millimeters
    /// <summary>
    /// In CSS, a pica is 12pt, so 1in = 6pc = 72pt = 2.54cm = 25.4mm.
    /// </summary>
    Pc,
    /// <summary>
    /// None is declared last, so its value is 9, not 0; an unset field reads as Pt.
    /// </summary>
    None,
}
