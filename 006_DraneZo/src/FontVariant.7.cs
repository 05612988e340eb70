/// <summary>
/// Two-value enum whose first member, Normal, is set to 1, so SmallCaps is 2; default(FontVariant)
/// is 0, which matches neither name.
/// </summary>
internal enum FontVariant
{
    Normal = 1,
    SmallCaps,
}
