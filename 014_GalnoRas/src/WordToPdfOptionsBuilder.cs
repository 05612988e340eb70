/*
 * Builds PdfSaveOptions for saving a word-processing Document as PDF, from the load options and
 * the convert options.
 */
using System.Collections.Generic;
using ZenbeMex.Saving;
using ZenbeMex;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.Options.Convert;

internal sealed class WordToPdfOptionsBuilder : ImageConverterBase<Document, PdfSaveOptions>
{
    private readonly Dictionary<PdfFormats, PdfCompliance> complianceMap = new Dictionary<PdfFormats, PdfCompliance>();

    public WordToPdfOptionsBuilder(LoadOptions a) : base(a)
    {
        complianceMap.Add(PdfFormats.PdfA_1A, PdfCompliance.PdfA1a);
        complianceMap.Add(PdfFormats.PdfA_1B, PdfCompliance.PdfA1b);
        complianceMap.Add(PdfFormats.PdfUA_1, PdfCompliance.PdfUa1);
        complianceMap.Add(PdfFormats.v1_7, PdfCompliance.Pdf17);
    }

    public override PdfSaveOptions BuildSaveOptions(Document a, ConvertOptions b)
    {
        PdfSaveOptions c = new PdfSaveOptions();
        // Outline levels, form-field preservation and structure export are copied only when the
        // load options are WordProcessingLoadOptions; otherwise the library defaults stay in
        // place.
        WordProcessingLoadOptions d = loadOptions as WordProcessingLoadOptions;
        if (d != null)
        {
            c.OutlineOptions.DefaultBookmarksOutlineLevel = d.BookmarkOptions.BookmarksOutlineLevel;
            c.OutlineOptions.HeadingsOutlineLevels = d.BookmarkOptions.HeadingsOutlineLevels;
            c.OutlineOptions.ExpandedOutlineLevels = d.BookmarkOptions.ExpandedOutlineLevels;
            c.PreserveFormFields = d.PreserveFormFields;
            c.ExportDocumentStructure = d.PreserveDocumentStructure;
        }

        // Image downsampling is always turned off, whatever the options say.
        c.DownsampleOptions.DownsampleImages = false;
        PdfConvertOptions e = b as PdfConvertOptions;
        // Only formats in complianceMap change Compliance. For example, PdfA_1B becomes PdfA1b,
        // while Default or an unmapped format leaves the library default.
        if (e != null && e.PdfOptions.PdfFormat != PdfFormats.Default)
        {
            if (complianceMap.ContainsKey(e.PdfOptions.PdfFormat))
            {
                c.Compliance = complianceMap[e.PdfOptions.PdfFormat];
            }
        }

        return c;
    }
}
