using System.IO;
using Aspose.Cells;
using GalnoRas.Metadata.Formats.Document;
using LoadOptions = GalnoRas.Metadata.Options.LoadOptions;

/// <summary>
/// Abstract Factory to create root packages including encrypted formats.
/// </summary>
internal sealed class SpreadsheetMetadataLoader : MetadataLoaderBase
{
    /// <summary>
    /// Gets supported file format.
    /// </summary>
    /// <returns>File format</returns>
    internal override GalnoRas.Metadata.Common.FileFormat GetFileFormat()
    {
        return GalnoRas.Metadata.Common.FileFormat.Spreadsheet;
    }

    /// <summary>
    /// Creates root package.
    /// </summary>
    /// <param name="stream">Input stream.</param>
    /// <param name="loadOptions">Optional load options.</param>
    /// <returns>Root package.</returns>
    protected override GalnoRas.Metadata.Common.RootMetadataPackage LoadPackage(Stream stream, LoadOptions loadOptions)
    {
        FileFormatInfo ffi = FileFormatUtil.DetectFileFormat(stream);
        LoadFormat loadFormat = ffi.LoadFormat;
        FileFormatType fileFormatType = ffi.FileFormatType;
        bool isEncrypted = ffi.IsEncrypted;

        // Encrypted OOXML is accepted whatever load format was detected. Other encrypted files
        // fall through to the format checks below.
        if (ffi.IsEncrypted)
        {
            if (ffi.FileFormatType == FileFormatType.Ooxml)
            {
                return this.CreatePackage(stream, loadOptions, loadFormat, fileFormatType, isEncrypted);
            }
        }

        // An unknown load format is retried from the file type. Only Excel95 maps, to
        // Excel97To2003.
        if (loadFormat == LoadFormat.Unknown)
        {
            loadFormat = ToLoadFormat(fileFormatType);
        }

        // Only these four load formats produce a package.
        if (loadFormat == LoadFormat.Excel97To2003
            || loadFormat == LoadFormat.Xlsx
            || loadFormat == LoadFormat.Ods
            || loadFormat == LoadFormat.Xlsb)
        {
            return this.CreatePackage(stream, loadOptions, loadFormat, fileFormatType, isEncrypted);
        }

        // Any other format returns null instead of throwing.
        return null;
    }

    /// <summary>
    /// Converts Cells type into Cells format.
    /// </summary>
    /// <param name="fileFormatType">Cells type.</param>
    /// <returns>Cells format.</returns>
    private static LoadFormat ToLoadFormat(FileFormatType fileFormatType)
    {
        switch (fileFormatType)
        {
            case FileFormatType.Excel95:
                return LoadFormat.Excel97To2003;

            default:
                return LoadFormat.Unknown;
        }
    }

    /// <summary>
    /// Creates SpreadsheetRootPackage as RootMetadataPackage.
    /// </summary>
    /// <param name="stream">Stream.</param>
    /// <param name="loadOptions">LoadOptions.</param>
    /// <param name="loadFormat">LoadFormat.</param>
    /// <param name="fileFormatType">FileFormatType.</param>
    /// <param name="isEncrypted">Encrypted flag.</param>
    /// <returns>SpreadsheetRootPackage.</returns>
    private SpreadsheetRootPackage CreatePackage(Stream stream, LoadOptions loadOptions, LoadFormat loadFormat, FileFormatType fileFormatType, bool isEncrypted)
    {
        var loadingContext = new ContextOptions(loadFormat, fileFormatType, isEncrypted);
        return new SpreadsheetRootPackage(stream, loadingContext, loadOptions);
    }
}
