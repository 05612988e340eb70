/*
 * Turns an EditableDocument's HTML content into spreadsheet output with Aspose.Cells. Both save
 * paths load the HTML into a Workbook from an in-memory UTF-8 stream, using HTML load options
 * whose StreamProvider is a ResourceStreamProvider built from the same document, after passing
 * those options through PrepareLoadOptions. SaveSpreadsheet writes that workbook directly, while
 * MergeIntoWorkbook copies its first worksheet into an existing workbook read from another stream.
 * In both paths, worksheet protection and the workbook password are applied, and CreateSaveOptions
 * picks the save options from the output format, with Sxc handled by a separate SaveFormat call.
 */
using System;
using System.IO;
using Aspose.Cells;
using GalnoRas.Editor;
using GalnoRas.Editor.Exceptions;
using GalnoRas.Editor.Formats;
using GalnoRas.Editor.Options;

#nullable enable

internal static class SpreadsheetExporter
{
    internal static void SaveSpreadsheet(EditableDocument editableDocument, Stream stream, SpreadsheetSaveOptions saveOptions)
    {
        HtmlLoadOptions htmlLoadOptions = new HtmlLoadOptions(LoadFormat.Html);
        htmlLoadOptions.KeepPrecision = true;
        htmlLoadOptions.StreamProvider = (IStreamProvider) new ResourceStreamProvider(editableDocument);
        PrepareLoadOptions((LoadOptions) htmlLoadOptions);
        using (MemoryStream memoryStream = CreateStream(editableDocument.GetContent()))
        {
            using (Workbook workbook = new Workbook((Stream) memoryStream, (LoadOptions) htmlLoadOptions))
            {
                // Only the first worksheet of the loaded workbook is protected.
                ApplyWorksheetProtection(workbook.Worksheets[0], saveOptions);
                if (!string.IsNullOrEmpty(saveOptions.Password))
                    workbook.Settings.Password = saveOptions.Password;
                // CreateSaveOptions throws for formats it does not map and returns null only for
                // Sxc, so the else branch is the Sxc path.
                SaveOptions saveOptions1 = CreateSaveOptions(saveOptions);
                if (saveOptions1 != null)
                {
                    workbook.Save(stream, saveOptions1);
                }
                else
                {
                    if (saveOptions.OutputFormat != SpreadsheetFormats.Sxc)
                        throw new InvalidOperationException(string.Format(ce.CannotSave, (object) saveOptions.OutputFormat.Name));
                    workbook.Save(stream, SaveFormat.SXC);
                }
            }
        }
    }

    internal static void MergeIntoWorkbook(
        Stream sourceStream,
        EditableDocument currentContent,
        Stream resultStream,
        SpreadsheetSaveOptions saveOptions,
        SpreadsheetLoadOptions loadOptions)
    {
        // A null loadOptions falls back to a default-constructed SpreadsheetLoadOptions for
        // reading the target workbook.
        if (loadOptions == null)
            loadOptions = new SpreadsheetLoadOptions();
        HtmlLoadOptions htmlLoadOptions = new HtmlLoadOptions(LoadFormat.Html);
        htmlLoadOptions.KeepPrecision = true;
        htmlLoadOptions.StreamProvider = (IStreamProvider) new ResourceStreamProvider(currentContent);
        PrepareLoadOptions((LoadOptions) htmlLoadOptions);
        // The target workbook's format is detected from its content; its open password comes from
        // loadOptions, while the save password comes from saveOptions.
        LoadOptions options = new LoadOptions(LoadFormat.Auto);
        if (!string.IsNullOrEmpty(loadOptions.Password))
            options.Password = loadOptions.Password;
        options.MemorySetting = loadOptions.OptimizeMemoryUsage ? MemorySetting.MemoryPreference : MemorySetting.Normal;
        PrepareLoadOptions(options);
        using (MemoryStream memoryStream = CreateStream(currentContent.GetContent()))
        {
            using (Workbook workbook = new Workbook((Stream) memoryStream, (LoadOptions) htmlLoadOptions))
            {
                Worksheet worksheet = workbook.Worksheets[0];
                using (Workbook workbook1 = new Workbook(sourceStream, options))
                {
                    if (!string.IsNullOrEmpty(saveOptions.Password))
                        workbook1.Settings.Password = saveOptions.Password;
                    int num1;
                    Worksheet worksheet1;
                    if (saveOptions.InsertAsNewWorksheet)
                    {
                        // WorksheetNumber above zero is 1-based, while zero or below counts from
                        // the end, with 0 and -1 both meaning after the last sheet. With 3 sheets:
                        // 1 gives 0, 2 gives 1, 0 gives 4 clamped to 3, -1 gives 3, and -2 gives
                        // 2. The clamps keep the position between 0 and the current count.
                        num1 = saveOptions.WorksheetNumber <= 0 ? workbook1.Worksheets.Count + saveOptions.WorksheetNumber + 1 : saveOptions.WorksheetNumber - 1;
                        if (num1 < 0)
                            num1 = 0;
                        if (num1 > workbook1.Worksheets.Count)
                            num1 = workbook1.Worksheets.Count;
                        // Add appends, so the new sheet starts at the old count; it receives a
                        // copy of the HTML sheet and is moved only when the requested position
                        // differs.
                        int num2 = workbook1.Worksheets.Add();
                        worksheet1 = workbook1.Worksheets[num2];
                        worksheet1.Copy(worksheet);
                        if (num2 != num1)
                            worksheet1.MoveTo(num1);
                    }
                    else
                    {
                        // For replacement, positive numbers use the same 1-based rule, but 0 and
                        // -1 both pick the last sheet and -2 the one before it. With 3 sheets, 0
                        // gives 3 clamped to 2, and 5 gives 4 clamped to 2. Copy then overwrites
                        // that sheet's content.
                        num1 = saveOptions.WorksheetNumber <= 0 ? workbook1.Worksheets.Count + saveOptions.WorksheetNumber : saveOptions.WorksheetNumber - 1;
                        if (num1 >= workbook1.Worksheets.Count)
                            num1 = workbook1.Worksheets.Count - 1;
                        if (num1 < 0)
                            num1 = 0;
                        worksheet1 = workbook1.Worksheets[num1];
                        worksheet1.Copy(worksheet);
                    }
                    // The inserted or replaced sheet becomes the active one, and it alone receives
                    // the protection.
                    workbook1.Worksheets.ActiveSheetIndex = num1;
                    ApplyWorksheetProtection(worksheet1, saveOptions);
                    SaveOptions saveOptions1 = CreateSaveOptions(saveOptions);
                    if (saveOptions1 != null)
                    {
                        workbook1.Save(resultStream, saveOptions1);
                    }
                    else
                    {
                        if (saveOptions.OutputFormat != SpreadsheetFormats.Sxc)
                            throw new InvalidOperationException(string.Format(ce.CannotSave, (object) saveOptions.OutputFormat.Name));
                        workbook1.Save(resultStream, SaveFormat.SXC);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Detection errors are turned into false; only a null stream throws.
    /// </summary>
    internal static bool IsSupportedFormat(Stream stream, string filename)
    {
        if (stream == null)
            throw new ArgumentNullException(nameof (stream));
        FileFormatInfo fileFormatInfo;
        try
        {
            fileFormatInfo = FileFormatUtil.DetectFileFormat(stream, filename);
        }
        catch (Exception)
        {
            return false;
        }
        return fileFormatInfo.LoadFormat != LoadFormat.Unknown;
    }

    private static void ApplyWorksheetProtection(Worksheet worksheet, SpreadsheetSaveOptions saveOptions)
    {
        // Protection needs settings, a non-empty password and a type other than None; if any one
        // is missing, the sheet is left unprotected without an error.
        if (saveOptions.WorksheetProtection == null)
            return;
        if (string.IsNullOrEmpty(saveOptions.WorksheetProtection.Password))
            return;
        if (saveOptions.WorksheetProtection.ProtectionType == WorksheetProtectionType.None)
            return;
        worksheet.Protect(ToProtectionType(saveOptions.WorksheetProtection.ProtectionType), saveOptions.WorksheetProtection.Password, null);
    }

    /// <summary>
    /// The writer is flushed but not disposed, because disposing a StreamWriter would close the
    /// MemoryStream the caller still reads; rewinding the position lets the Workbook read from the
    /// start.
    /// </summary>
    private static MemoryStream CreateStream(string text)
    {
        MemoryStream memoryStream = new MemoryStream();
        StreamWriter streamWriter = new StreamWriter((Stream) memoryStream, System.Text.Encoding.UTF8);
        streamWriter.Write(text);
        streamWriter.Flush();
        memoryStream.Position = 0L;
        return memoryStream;
    }

    /// <summary>
    /// Hands each load options object, together with the result of LicenseLoader2.IsLicensed and
    /// the notice from DefaultFormat, to DiagnosticTrace.Write; both save paths call this before
    /// building a Workbook from those options.
    /// </summary>
    private static void PrepareLoadOptions(LoadOptions loadOptions)
    {
        DiagnosticTrace.Write((object) loadOptions, LicenseLoader2.IsLicensed(), DefaultFormat.GetInstance2().CopyrightNotice());
    }

    /// <summary>
    /// Each SpreadsheetFormats value maps to one options object. Xls and Xlt share XlsSaveOptions
    /// and differ only in IsTemplate, Sxc returns null for the caller to handle, and anything else
    /// throws with the format's name and extension.
    /// </summary>
    private static SaveOptions CreateSaveOptions(SpreadsheetSaveOptions saveOptions)
    {
        if (saveOptions.OutputFormat == SpreadsheetFormats.Xls)
            return (SaveOptions) new XlsSaveOptions()
            {
                IsTemplate = false
            };
        if (saveOptions.OutputFormat == SpreadsheetFormats.Xlt)
            return (SaveOptions) new XlsSaveOptions()
            {
                IsTemplate = true
            };
        if (saveOptions.OutputFormat == SpreadsheetFormats.Xlsx)
            return (SaveOptions) new OoxmlSaveOptions(SaveFormat.Xlsx);
        if (saveOptions.OutputFormat == SpreadsheetFormats.Xlsm)
            return (SaveOptions) new OoxmlSaveOptions(SaveFormat.Xlsm);
        if (saveOptions.OutputFormat == SpreadsheetFormats.Xlsb)
            return (SaveOptions) new XlsbSaveOptions();
        if (saveOptions.OutputFormat == SpreadsheetFormats.Xltx)
            return (SaveOptions) new OoxmlSaveOptions(SaveFormat.Xltx);
        if (saveOptions.OutputFormat == SpreadsheetFormats.Xltm)
            return (SaveOptions) new OoxmlSaveOptions(SaveFormat.Xltm);
        if (saveOptions.OutputFormat == SpreadsheetFormats.Xlam)
            return (SaveOptions) new OoxmlSaveOptions(SaveFormat.Xlam);
        if (saveOptions.OutputFormat == SpreadsheetFormats.SpreadsheetML)
            return (SaveOptions) new SpreadsheetML2003SaveOptions();
        if (saveOptions.OutputFormat == SpreadsheetFormats.Ods)
            return (SaveOptions) new OdsSaveOptions(SaveFormat.Ods);
        if (saveOptions.OutputFormat == SpreadsheetFormats.Fods)
            return (SaveOptions) new OdsSaveOptions(SaveFormat.FODS);
        if (saveOptions.OutputFormat == SpreadsheetFormats.Sxc)
            return (SaveOptions) null;
        if (saveOptions.OutputFormat == SpreadsheetFormats.Dif)
            return (SaveOptions) new DifSaveOptions();
        if (saveOptions.OutputFormat == SpreadsheetFormats.Csv)
            return (SaveOptions) new TxtSaveOptions(SaveFormat.CSV);
        if (saveOptions.OutputFormat == SpreadsheetFormats.Tsv)
            return (SaveOptions) new TxtSaveOptions(SaveFormat.TabDelimited);
        throw new InvalidOperationException(string.Format(ce.SheetOutputFormatNotSupported, (object) saveOptions.OutputFormat.Name, (object) saveOptions.OutputFormat.Extension));
    }

    /// <summary>
    /// A one-to-one mapping in which Window maps to the library's Windows member; any other value
    /// throws, reporting both its name and its number.
    /// </summary>
    private static ProtectionType ToProtectionType(WorksheetProtectionType wpt)
    {
        switch (wpt)
        {
            case WorksheetProtectionType.None:
                return ProtectionType.None;
            case WorksheetProtectionType.All:
                return ProtectionType.All;
            case WorksheetProtectionType.Contents:
                return ProtectionType.Contents;
            case WorksheetProtectionType.Objects:
                return ProtectionType.Objects;
            case WorksheetProtectionType.Scenarios:
                return ProtectionType.Scenarios;
            case WorksheetProtectionType.Structure:
                return ProtectionType.Structure;
            case WorksheetProtectionType.Window:
                return ProtectionType.Windows;
            default:
                throw new InvalidOperationException(string.Format(ce.WorkSheetProtectionTypeNotSupported, (object) wpt, (object) (int) (byte) wpt));
        }
    }
}
