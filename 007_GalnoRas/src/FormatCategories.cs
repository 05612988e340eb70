/*
 * Assigns each supported DocumentFormat an integer category from 1 to 10 and answers lookups both
 * ways. The map is static and filled once by the static constructor before first use, so every
 * instance reads the same table; instances carry no state of their own. Forward lookups return -1
 * for formats with no entry, and the reverse lookup scans the whole map.
 */
using System.Collections.Generic;

internal sealed class FormatCategories
{
    /// <summary>
    /// The key is the format and the value is its category number. Each format may appear only
    /// once, because Dictionary.Add throws ArgumentException on a duplicate key.
    /// </summary>
    private static readonly Dictionary<DocumentFormat, int> categories =
        new
        Dictionary<DocumentFormat, int>();

    /// <summary>
    /// Runs once, before any static or instance member is used, so the map is complete for every
    /// lookup.
    /// </summary>
    static FormatCategories()
    {
        FormatCategories.FillCategories();
    }

    public FormatCategories()
    {
    }

    private static void FillCategories()
    {
        // Category 1 is the Doc, Dot, Rtf, Txt, Odt, Ott, Htm, Html and Mobi group.
        FormatCategories.categories.Add(DocumentFormat.Doc, 1);
        FormatCategories.categories.Add(DocumentFormat.Docm, 1);
        FormatCategories.categories.Add(DocumentFormat.Docx, 1);
        FormatCategories.categories.Add(DocumentFormat.Dot, 1);
        FormatCategories.categories.Add(DocumentFormat.Dotm, 1);
        FormatCategories.categories.Add(DocumentFormat.Dotx, 1);
        FormatCategories.categories.Add(DocumentFormat.Rtf, 1);
        FormatCategories.categories.Add(DocumentFormat.Txt, 1);
        FormatCategories.categories.Add(DocumentFormat.Odt, 1);
        FormatCategories.categories.Add(DocumentFormat.Ott, 1);
        FormatCategories.categories.Add(DocumentFormat.Htm, 1);
        FormatCategories.categories.Add(DocumentFormat.Html, 1);
        FormatCategories.categories.Add(DocumentFormat.Mobi, 1);
        // Category 4 holds the Xls variants, Csv, Ods and Ots.
        FormatCategories.categories.Add(DocumentFormat.Xls, 4);
        FormatCategories.categories.Add(DocumentFormat.Xlsx, 4);
        FormatCategories.categories.Add(DocumentFormat.Xlsm, 4);
        FormatCategories.categories.Add(DocumentFormat.Xlsb, 4);
        FormatCategories.categories.Add(DocumentFormat.Csv, 4);
        FormatCategories.categories.Add(DocumentFormat.Xls2003, 4);
        FormatCategories.categories.Add(DocumentFormat.Ods, 4);
        FormatCategories.categories.Add(DocumentFormat.Ots, 4);
        // Category 3 holds Ppt, Pps, Pptx, Ppsx, Odp and Otp.
        FormatCategories.categories.Add(DocumentFormat.Ppt, 3);
        FormatCategories.categories.Add(DocumentFormat.Pps, 3);
        FormatCategories.categories.Add(DocumentFormat.Pptx, 3);
        FormatCategories.categories.Add(DocumentFormat.Ppsx, 3);
        FormatCategories.categories.Add(DocumentFormat.Odp, 3);
        FormatCategories.categories.Add(DocumentFormat.Otp, 3);
        // Category 2 holds Pdf, Epub, Tex and Xml.
        FormatCategories.categories.Add(DocumentFormat.Pdf, 2);
        FormatCategories.categories.Add(DocumentFormat.Epub, 2);
        FormatCategories.categories.Add(DocumentFormat.Tex, 2);
        FormatCategories.categories.Add(DocumentFormat.Xml, 2);
        // Category 5 holds Xps and the formats from Tiff through Svg.
        FormatCategories.categories.Add(DocumentFormat.Xps, 5);
        FormatCategories.categories.Add(DocumentFormat.Tiff, 5);
        FormatCategories.categories.Add(DocumentFormat.Tif, 5);
        FormatCategories.categories.Add(DocumentFormat.Jpeg, 5);
        FormatCategories.categories.Add(DocumentFormat.Jpg, 5);
        FormatCategories.categories.Add(DocumentFormat.Png, 5);
        FormatCategories.categories.Add(DocumentFormat.Gif, 5);
        FormatCategories.categories.Add(DocumentFormat.Bmp, 5);
        FormatCategories.categories.Add(DocumentFormat.Ico, 5);
        FormatCategories.categories.Add(DocumentFormat.Psd, 5);
        FormatCategories.categories.Add(DocumentFormat.Djvu, 5);
        FormatCategories.categories.Add(DocumentFormat.Wmf, 5);
        FormatCategories.categories.Add(DocumentFormat.Emf, 5);
        FormatCategories.categories.Add(DocumentFormat.Dcm, 5);
        FormatCategories.categories.Add(DocumentFormat.Webp, 5);
        FormatCategories.categories.Add(DocumentFormat.Dng, 5);
        FormatCategories.categories.Add(DocumentFormat.Svg, 5);
        // Category 6 holds Msg, Eml, Emlx and Mht.
        FormatCategories.categories.Add(DocumentFormat.Msg, 6);
        FormatCategories.categories.Add(DocumentFormat.Eml, 6);
        FormatCategories.categories.Add(DocumentFormat.Emlx, 6);
        FormatCategories.categories.Add(DocumentFormat.Mht, 6);
        // Category 7 holds the thirteen Vs*, Vdw, Vdx and Vtx formats.
        FormatCategories.categories.Add(DocumentFormat.Vsd, 7);
        FormatCategories.categories.Add(DocumentFormat.Vsdx, 7);
        FormatCategories.categories.Add(DocumentFormat.Vss, 7);
        FormatCategories.categories.Add(DocumentFormat.Vst, 7);
        FormatCategories.categories.Add(DocumentFormat.Vsx, 7);
        FormatCategories.categories.Add(DocumentFormat.Vtx, 7);
        FormatCategories.categories.Add(DocumentFormat.Vdw, 7);
        FormatCategories.categories.Add(DocumentFormat.Vdx, 7);
        FormatCategories.categories.Add(DocumentFormat.Vssx, 7);
        FormatCategories.categories.Add(DocumentFormat.Vstx, 7);
        FormatCategories.categories.Add(DocumentFormat.Vsdm, 7);
        FormatCategories.categories.Add(DocumentFormat.Vssm, 7);
        FormatCategories.categories.Add(DocumentFormat.Vstm, 7);
        // Category 8 holds Mpt and Mpp. Category 9 follows with Dxf, Dwg, Dgn and Dwf, and One
        // alone forms category 10.
        FormatCategories.categories.Add(DocumentFormat.Mpt, 8);
        FormatCategories.categories.Add(DocumentFormat.Mpp, 8);
        FormatCategories.categories.Add(DocumentFormat.Dxf, 9);
        FormatCategories.categories.Add(DocumentFormat.Dwg, 9);
        FormatCategories.categories.Add(DocumentFormat.Dgn, 9);
        FormatCategories.categories.Add(DocumentFormat.Dwf, 9);
        FormatCategories.categories.Add(DocumentFormat.One, 10);
    }

    /// <summary>
    /// Resolves the format with FormatRegistry.GetFormat and then looks it up, so any resolved
    /// format missing from the map yields -1.
    /// </summary>
    public int GetCategoryByName(string file)
    {
        DocumentFormat format;
        format = FormatRegistry.GetFormat(file);
        return this.GetCategory(format);
    }

    /// <summary>
    /// Returns -1 instead of throwing for formats with no entry, such as Html5. For example, Csv
    /// gives 4 and One gives 10.
    /// </summary>
    public int GetCategory(DocumentFormat type)
    {
        if (!FormatCategories.categories.ContainsKey(type))
        {
            return -1;
        }
        return FormatCategories.categories[type];
    }

    /// <summary>
    /// A linear scan of all entries. The array order follows Dictionary enumeration, which has no
    /// documented order. A category with no formats, such as 0 or 11, yields an empty array; 8
    /// yields Mpt and Mpp.
    /// </summary>
    public DocumentFormat[] GetFormatsInCategory(int category)
    {
        var
        list = new
         List<DocumentFormat>();
        foreach (var k in FormatCategories.categories)
        {
            if (k.Value == category)
            {
                list.Add(k.Key);
            }
        }
        return list.ToArray();
    }

}
