/*
 * Declares conversion of the types XmlLoaderFactory can load into spreadsheet formats, exposed
 * through CanSaveTo.
 */
using System;
using System.IO;
using System.Threading;
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed class SpreadsheetFormatConverter : ConverterBase<StreamDocument, SpreadsheetConvertOptions>
{
    public SpreadsheetFormatConverter(ConversionRequest a)
        : base(a)
    {
    }

    /// <summary>
    /// The targets are the ten formats SpreadsheetConverter10 lists, plus Fods.
    /// </summary>
    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = ConverterBase<StreamDocument, SpreadsheetConvertOptions>.CreateSourceTargetPairs(XmlLoaderFactory.CanLoad, new FileType[]
    {
        FileTypes.SpreadsheetFileType.Xls,
        FileTypes.SpreadsheetFileType.Xlsx,
        FileTypes.SpreadsheetFileType.Xlsm,
        FileTypes.SpreadsheetFileType.Xlsb,
        FileTypes.SpreadsheetFileType.Csv,
        FileTypes.SpreadsheetFileType.Ods,
        FileTypes.SpreadsheetFileType.Xltx,
        FileTypes.SpreadsheetFileType.Xltm,
        FileTypes.SpreadsheetFileType.Tsv,
        FileTypes.SpreadsheetFileType.Xlam,
        FileTypes.SpreadsheetFileType.Fods
    });

    /// <summary>
    /// Page-by-page output is never produced: this always throws NotSupportedException.
    /// </summary>
    protected override void WritePage(StreamDocument a, Stream b, int c, CancellationToken d = default(CancellationToken))
    {
        throw new NotSupportedException(ResourceStrings.GetString(1061108516));
    }
}
