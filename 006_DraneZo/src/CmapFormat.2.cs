/// <summary>
/// Enum whose members equal the numbers they name, so casting a raw format number gives the
/// matching member; numbers in the gaps, such as 1, 3 or 5, have no named member.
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
