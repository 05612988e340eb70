/// <summary>
/// Writes a gradient's colour table through the snapshot writer: two 2-byte fields holding 2 and 0,
/// a 4-byte entry count, then each entry as a ratio byte followed by its colour. Without stops it
/// writes two entries, the start colour at ratio 0 and the end colour at 255; otherwise each stop
/// offset is scaled by 255 and truncated, so 0.5 becomes 127.
/// </summary>
internal sealed class PaletteEncoder2 : SessionHolder
{
    public void WritePalette(LinearGradientSource navpoint)
    {
        GetSnapshot().WriteUnsigned(2, 2, false);
        GetSnapshot().WriteUnsigned(0, 2, false);
        if (navpoint.GetStops() == null)
        {
            GetSnapshot().WriteUnsigned(2, 4, false);
            WriteEntry(navpoint.GetStartColor(), 0);
            WriteEntry(navpoint.GetEndColor(), 255);
        }
        else
        {
            GetSnapshot().WriteUnsigned(navpoint.GetStops().Length, 4, false);
            for (int index = 0; index < navpoint.GetStops().Length; index++)
            {
                ColorValue9 color = navpoint.GetStops()[index].GetColor();
                byte ratio = (byte)(navpoint.GetStops()[index].GetOffset() * 255f);
                WriteEntry(color, ratio);
            }
        }
    }

    private void WriteEntry(ColorValue9 color, byte ratio)
    {
        GetSnapshot().WriteByte((int)ratio);
        GetSnapshot().WriteFlagsWithTrailer(color);
    }
}
