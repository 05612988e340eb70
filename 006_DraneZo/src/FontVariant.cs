using DraneZo;

using DraneZo.Text;

/// <summary>
/// Values start at 1, so default(FontVariant) is zero and matches no member.
/// </summary>
internal enum FontVariant
{
    Normal = 1,
    SmallCaps = 2
}
