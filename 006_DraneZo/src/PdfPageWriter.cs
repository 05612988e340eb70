/// <summary>
/// Emits a structured description of a page through an IContentWriter. WritePage writes a root with
/// six name/value pairs, then three feature blocks, two derived from pageSize and one from
/// optionEnabled, and finishes with dmdf; WriteHeader writes only the root and dmdf. Each block is
/// nested through the WriteFeature, WriteOption, WriteScoredProperty and WriteValue helpers. Each
/// helper issues a dmdg call and leaves the matching dmdh to its caller, except WriteValue, which
/// closes itself.
/// </summary>
internal static class PdfPageWriter
{
    public static void WritePage(IContentWriter writer, System.Drawing.SizeF pageSize, bool optionEnabled)
    {
        WriteRoot(writer);
        WriteMediaSize(writer, pageSize);
        WriteOrientation(writer, pageSize);
        WriteOptionFeature(writer, optionEnabled);
        // dmdf comes last, after every block's dmdg calls have been matched by dmdh.
        writer.dmdf();
    }

    public static void WriteHeader(IContentWriter writer)
    {
        WriteRoot(writer);
        writer.dmdf();
    }

    private static void WriteRoot(IContentWriter writer)
    {
        writer.dmde(StringTable5.Lookup(-845076424));
        writer.dmdp(StringTable5.Lookup(-844710750), StringTable5.Lookup(-844736497));
        writer.dmdp(StringTable5.Lookup(-845076270), StringTable5.Lookup(-845076254));
        writer.dmdp(StringTable5.Lookup(-844998924), StringTable5.Lookup(-844731797));
        writer.dmdp(StringTable5.Lookup(-845076303), StringTable5.Lookup(-845076159));
        writer.dmdp(StringTable5.Lookup(-845076118), StringTable5.Lookup(-845076217));
        writer.dmdp(StringTable5.Lookup(-845075988), StringTable5.Lookup(-845075972));
    }

    private static void WriteMediaSize(IContentWriter writer, System.Drawing.SizeF pageSize)
    {
        // A width strictly greater than the height counts as landscape, so a square page takes the
        // portrait branch.
        bool isLandscape = pageSize.Width > pageSize.Height;
        int shortSide = (isLandscape ? UnitConverter2.cgbf(pageSize.Height) : UnitConverter2.cgbf(pageSize.Width));
        WriteFeature(writer, StringTable5.Lookup(-845075892));
        WriteOption(writer, PageSizes.FindSizeName(pageSize));
        WriteScoredProperty(writer, StringTable5.Lookup(-845075868));
        // The first value is always the shorter side and the second the longer: an 842 x 595 page
        // is landscape, so 595 is converted through cgbf here and 842 below.
        WriteValue(writer, StringTable5.Lookup(-845075845), shortSide.ToString());
        writer.dmdh();
        WriteScoredProperty(writer, StringTable5.Lookup(-845075959));
        WriteValue(writer, StringTable5.Lookup(-845075845), (isLandscape ? UnitConverter2.cgbf(pageSize.Width) : UnitConverter2.cgbf(pageSize.Height)).ToString());
        writer.dmdh();
        // These two dmdh calls close the option and feature opened at the top, balancing the four
        // dmdg calls made outside WriteValue.
        writer.dmdh();
        writer.dmdh();
    }

    private static void WriteOrientation(IContentWriter writer, System.Drawing.SizeF pageSize)
    {
        bool isLandscape = pageSize.Width > pageSize.Height;
        WriteFeature(writer, StringTable5.Lookup(-845075921));
        WriteOption(writer, isLandscape ? StringTable5.Lookup(-845075758) : StringTable5.Lookup(-845075771));
        writer.dmdh();
        writer.dmdh();
    }

    private static void WriteOptionFeature(IContentWriter writer, bool optionEnabled)
    {
        WriteFeature(writer, optionEnabled ? StringTable5.Lookup(-845075720) : StringTable5.Lookup(-845075730));
        WriteOption(writer, StringTable5.Lookup(-845075823));
        writer.dmdh();
        writer.dmdh();
    }

    private static void WriteFeature(IContentWriter writer, string name)
    {
        writer.dmdg(StringTable5.Lookup(-845075796));
        writer.dmdp(StringTable5.Lookup(-844749392), name);
    }

    private static void WriteOption(IContentWriter writer, string name)
    {
        writer.dmdg(StringTable5.Lookup(-845075782));
        writer.dmdp(StringTable5.Lookup(-844749392), name);
    }

    private static void WriteScoredProperty(IContentWriter writer, string name)
    {
        writer.dmdg(StringTable5.Lookup(-845075639));
        writer.dmdp(StringTable5.Lookup(-844749392), name);
    }

    private static void WriteValue(IContentWriter writer, string type, string value)
    {
        writer.dmdg(StringTable5.Lookup(-845075616));
        writer.dmdp(StringTable5.Lookup(-844998852), type);
        writer.dmdo(value);
        writer.dmdh();
    }
}
