internal enum CmapFormat
{
    Format0 = 0,
    Format2 = 2,
    Format4 = 4,
    Format6 = 6,
    Format8 = 8,
    Format10 = 10,
    /// <summary>
    /// 0xC equals 12, so each member's value matches its format number.
    /// </summary>
    Format12 = 0xC,
    Format13 = 13,
    Format14 = 14,
}
