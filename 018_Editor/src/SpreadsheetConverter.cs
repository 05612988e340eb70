/*
 * Opens a workbook or delimited text with the Cells library and saves a single worksheet as HTML
 * into a new HtmlCssContext. It also collects the images, fonts and stylesheet that the export
 * writes. LoadWorkbook applies password and memory options, rejects encrypted input that has no
 * password, translates two Cells error codes into editor exceptions and resolves the requested
 * worksheet index. LoadDelimitedText always uses sheet 0. Both paths reach Load(Workbook, int),
 * where ResourceStreamProvider routes every exported file into a memory stream; those streams are
 * rewound after Save and turned into resources.
 */
using Aspose.Cells;
using GalnoRas.Editor;
using GalnoRas.Editor.HtmlCss.Resources.Fonts;
using GalnoRas.Editor.HtmlCss.Resources.Images;
using GalnoRas.Editor.HtmlCss.Resources.Textual;
using GalnoRas.Editor.HtmlCss.Resources;
using GalnoRas.Editor.Options;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using ImageType = GalnoRas.Editor.HtmlCss.Resources.Images.ImageType;
using FontType = GalnoRas.Editor.HtmlCss.Resources.Fonts.FontType;

/// <summary>
/// A class for spreadsheet documents loading.
/// </summary>
internal static class SpreadsheetConverter
{
    /// <summary>
    /// Hands the HTML export one stream per file it routes through the provider. Image and font
    /// streams are recorded by file name in the dictionaries shared with Load.
    /// </summary>
    private sealed class ResourceStreamProvider : IStreamProvider
    {
        private readonly Dictionary<string, MemoryStream> imageStreams;
        private readonly Dictionary<string, MemoryStream> fontStreams;
        private readonly MemoryStream stylesheetStream;

        internal ResourceStreamProvider(Dictionary<string, MemoryStream> imageStreams, Dictionary<string, MemoryStream> fontStreams, MemoryStream stylesheetStream)
        {
            this.imageStreams = imageStreams;
            this.fontStreams = fontStreams;
            this.stylesheetStream = stylesheetStream;
        }

        public void InitStream(StreamProviderOptions options)
        {
            // Only the file-name part of DefaultPath is kept, and it becomes the dictionary key;
            // Path.GetFileName returns null only for a null path.
            string fileName = System.IO.Path.GetFileName(options.DefaultPath);
            if (fileName == null)
            {
                throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069085344), options.DefaultPath));
            }

            IResourceType resourceType = ResourceTypeDetector.DetectTypeFromFilename(fileName);
            if (resourceType == null)
            {
                throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069085407), fileName));
            }

            // Each file gets a fresh stream first; stylesheet files swap it for the shared
            // stylesheetStream further down.
            var stream = new MemoryStream();
            options.Stream = stream;

            if (resourceType is ImageType)
            {
                // Dictionary.Add throws ArgumentException if the same file name is requested
                // twice.
                this.imageStreams.Add(fileName, stream);
            }
            else if (resourceType is FontType)
            {
                this.fontStreams.Add(fileName, stream);
            }
            else if (resourceType is TextType)
            {
                // A text resource is accepted only when its name ends with the resolved suffix;
                // any other text type or unknown resource type throws.
                if (!fileName.EndsWith(StringResolver.GetString(-1069085446), StringComparison.OrdinalIgnoreCase))
                {
                    throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069085456), ((TextType)resourceType).FormalName, fileName));
                }

                // All accepted text files share this one stream, and the fresh stream created
                // above is not kept.
                options.Stream = this.stylesheetStream;
            }
            else
            {
                throw new InvalidOperationException(string.Format(StringResolver.GetString(-1069085602), resourceType.FormalName, resourceType.FileExtension));
            }
        }

        /// <summary>
        /// Does nothing, and Load later rewinds and reads each stream it recorded.
        /// </summary>
        public void CloseStream(StreamProviderOptions options)
        {
        }
    }

    internal static HtmlCssDocument LoadWorkbook(Stream stream, SpreadsheetLoadOptions loadOptions, SpreadsheetEditOptions editOptions)
    {
        LoadOptions opts = new LoadOptions(LoadFormat.Auto);
        if (!string.IsNullOrEmpty(loadOptions.Password))
        {
            opts.Password = loadOptions.Password;
        }

        opts.MemorySetting = loadOptions.OptimizeMemoryUsage ? MemorySetting.MemoryPreference : MemorySetting.Normal;

        // The format is checked before the workbook is opened, so encrypted input without a
        // password fails with PasswordRequiredException.
        var format = FileFormatUtil.DetectFileFormat(stream);
        if (format.IsEncrypted && string.IsNullOrEmpty(opts.Password))
        {
            throw new PasswordRequiredException(StringResolver.GetString(-1069085689));
        }

        try
        {
            DiagnosticTrace.Write(opts, LicenseLoader2.IsLicensed(), DefaultFormat.GetInstance2().CopyrightNotice());

            var workbook = new Workbook(stream, opts);
            try
            {
                return Load(workbook, editOptions);
            }
            finally
            {
                // Runs whether Load returns or throws.
                workbook.Dispose();
            }
        }
        catch (CellsException e)
        {
            // Only the incorrect-password and file-format codes are translated; any other
            // CellsException is rethrown with throw; and keeps its stack trace.
            if (e.Code == ExceptionType.IncorrectPassword)
            {
                throw new IncorrectPasswordException(StringResolver.GetString(-1069084779));
            }
            else if (e.Code == ExceptionType.FileFormat)
            {
                throw new InvalidFormatException(StringResolver.GetString(-1069084817));
            }
            else
            {
                throw;
            }
        }
    }

    /// <summary>
    /// Maps the caller's index to an absolute sheet position. A workbook with at most one sheet
    /// always uses 0 and ignores the option.
    /// </summary>
    private static HtmlCssDocument Load(Workbook workbook, SpreadsheetEditOptions editOptions)
    {
        int index;
        if (workbook.Worksheets.Count > 1)
        {
            // Bounds are checked against the total sheet count, before clamping or visibility
            // mapping.
            if (editOptions.WorksheetIndex < 0)
            {
                throw new ArgumentOutOfRangeException("worksheetIndex", editOptions.WorksheetIndex, StringResolver.GetString(-1069084867));
            }
            else if (editOptions.WorksheetIndex >= workbook.Worksheets.Count)
            {
                throw new ArgumentOutOfRangeException("worksheetIndex", editOptions.WorksheetIndex, string.Format(StringResolver.GetString(-1069084942), editOptions.WorksheetIndex, workbook.Worksheets.Count));
            }

            index = editOptions.WorksheetIndex;
            if (!LicenseLoader2.IsLicensed() && index > 1)
            {
                // When IsLicensed returns false, any index above 1 is clamped to 1.
                index = 1;
            }

            // Here the index counts only visible sheets, and j is the zero-based count of visible
            // sheets seen so far. Example: with sheets [visible, hidden, visible] and index 1, i=0
            // sets j=0, i=1 leaves j at 0, and i=2 sets j=1, so index becomes 2. Because j only
            // rises at a visible sheet and the match is tested right after, the chosen sheet is
            // always visible.
            if (editOptions.ExcludeHiddenWorksheets)
            {
                int i, j;
                for (i = 0, j = -1; i < workbook.Worksheets.Count; i++)
                {
                    if (workbook.Worksheets[i].IsVisible)
                    {
                        j++;
                    }

                    if (j == index)
                    {
                        index = i;
                        break;
                    }
                    else if (i == workbook.Worksheets.Count - 1 && j < index)
                    {
                        // Reached when the last sheet is passed with too few visible sheets; the
                        // message reports the visible count j+1.
                        throw new ArgumentOutOfRangeException("worksheetIndex", editOptions.WorksheetIndex, string.Format(StringResolver.GetString(-1069085102), editOptions.WorksheetIndex, (j + 1).ToString()));
                    }
                }
            }
        }
        else
        {
            index = 0;
        }

        return Load(workbook, index);
    }

    /// <summary>
    /// Offers no worksheet choice; the result always comes from sheet 0.
    /// </summary>
    internal static HtmlCssDocument LoadDelimitedText(Stream stream, DelimitedTextEditOptions editOptions)
    {
        TxtLoadOptions opts = new TxtLoadOptions();
        // A one-character separator is set as a char. Any other length, including an empty string,
        // goes to SeparatorString.
        if (editOptions.Separator.Length == 1)
        {
            opts.Separator = editOptions.Separator[0];
        }
        else
        {
            opts.SeparatorString = editOptions.Separator;
        }

        opts.ConvertDateTimeData = editOptions.ConvertDateTimeData;
        opts.ConvertNumericData = editOptions.ConvertNumericData;
        opts.TreatConsecutiveDelimitersAsOne = editOptions.TreatConsecutiveDelimitersAsOne;
        opts.MemorySetting = editOptions.OptimizeMemoryUsage ? MemorySetting.MemoryPreference : MemorySetting.Normal;

        var workbook = new Workbook(stream, opts);
        try
        {
            return Load(workbook, 0);
        }
        finally
        {
            workbook.Dispose();
        }
    }

    /// <summary>
    /// Exports the sheet at worksheetIndex and collects the written resources into a context keyed
    /// by a fresh GUID string.
    /// </summary>
    private static HtmlCssDocument Load(Workbook workbook, int worksheetIndex)
    {
        var documentId = Guid.NewGuid().ToString();

        Dictionary<string, MemoryStream> imageStreams = new Dictionary<string, MemoryStream>();
        Dictionary<string, MemoryStream> fontStreams = new Dictionary<string, MemoryStream>();
        var stylesheetStream = new MemoryStream();

        // Hidden rows and columns are removed, the sheet CSS is exported separately, and images
        // are written as files rather than base64 so they reach the provider. Only the active
        // sheet is exported.
        var saveOptions = new HtmlSaveOptions(SaveFormat.Html)
        {
            HiddenColDisplayType = HtmlHiddenColDisplayType.Remove,
            HiddenRowDisplayType = HtmlHiddenRowDisplayType.Remove,
            ExportWorksheetCSSSeparately = true,
            ExportDataOptions = HtmlExportDataOptions.All,
            LinkTargetType = default(HtmlLinkTargetType),
            StreamProvider = new ResourceStreamProvider(imageStreams, fontStreams, stylesheetStream),
            DisableDownlevelRevealedComments = true,
            ExportImagesAsBase64 = false,
            ExportActiveWorksheetOnly = true
        };

        // Must be set before Save, since ExportActiveWorksheetOnly exports just this sheet.
        workbook.Worksheets.ActiveSheetIndex = worksheetIndex;
        var result = new HtmlCssContext(documentId);

        workbook.Save(result.GetContentStream(), saveOptions);
        foreach (var kvp in imageStreams)
        {
            // Image streams that were handed out but never written (position and length both 0)
            // are skipped; the others are rewound before loading, and a null loader result is
            // dropped.
            if (kvp.Value.Position != 0 || kvp.Value.Length != 0)
            {
                kvp.Value.Position = 0;
                var resource = ImageLoader.LoadImage(kvp.Value, kvp.Key, ImageType.Undefined, false);
                if (resource != null)
                {
                    result.GetImages().Add(resource);
                }
            }
        }

        foreach (var kvp in fontStreams)
        {
            // Fonts are rewound and loaded without the empty-stream check used for images.
            kvp.Value.Position = 0;
            var resource = FontResourceLoader.LoadFontFromStream(kvp.Value, kvp.Key, FontType.Undefined);
            if (resource != null)
            {
                result.GetFonts().Add(resource);
            }
        }

        // Rewound and always added as CSS text, even when nothing was written to it.
        stylesheetStream.Position = 0;
        {
            var resource = new CssText(StringResolver.GetString(-1069088378), stylesheetStream, Encoding.UTF8);
            result.GetCssTexts().Add(resource);
            return HtmlResourceResolver.ResolveDocumentResources(result, null);
        }
    }
}
