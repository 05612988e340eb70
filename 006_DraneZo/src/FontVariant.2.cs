/// <summary>
/// Defines Normal as 1 and SmallCaps as 2. A zeroed or default value of this enum matches no
/// member.
/// </summary>
internal enum FontVariant
{
    Normal = 1,
    SmallCaps = 2,
}
