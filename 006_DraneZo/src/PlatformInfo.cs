/*
 * Builds a PlatformInfo from the glyph table's platform when the reader context's table format is
 * 0, and otherwise from the name table's platform.
 */
using DraneZo.Text;

internal sealed partial class PlatformInfo : FontInfoBase
{
    public static PlatformInfo Create(BinaryDataReader2 reader)
    {
        if (reader.GetContext().GetTableFormat() == 0)
        {
            return new PlatformInfo(reader.ReadGlyphTable().GetPlatform());
        }
        return new PlatformInfo(reader.ReadNameTable().GetPlatform());
    }
}
