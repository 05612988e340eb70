/// <summary>
/// Each member's value equals its format number, so casting a read number maps straight to it.
/// </summary>
internal enum CmapFormat : int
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
