/// <summary>
/// Lists the cmap subtable formats of a font, each value equal to its format number.
/// </summary>
internal enum CmapFormat
{
    Format0 = 0,
    Format2 = 2,
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    Format12 = 12,
    Format13 = 13,
    Format14 = 14
}
