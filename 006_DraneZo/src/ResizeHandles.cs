/// <summary>
/// Byte flags naming which parts of a box's position and size are covered.
/// </summary>
[System.Flags]
internal enum ResizeHandles : byte
{
    None = 0,
    X = 1,
    Y = 2,
    /// <summary>
    /// Location is X combined with Y: 1 | 2 = 3.
    /// </summary>
    Location = 3,
    Width = 4,
    Height = 8,
    /// <summary>
    /// Size is Width combined with Height: 4 | 8 = 12.
    /// </summary>
    Size = 12,
    /// <summary>
    /// All is Location combined with Size: 3 | 12 = 15, which sets all four bits.
    /// </summary>
    All = 15,
}
