/// <summary>
/// Numbering starts at 1, so the default value 0 matches no member.
/// </summary>
internal 
    enum FontVariant
    {
        Normal = 1,
        SmallCaps = 2
    }
