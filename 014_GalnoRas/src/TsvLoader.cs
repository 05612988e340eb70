using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class TsvLoader : ConverterFactoryBase
{
    /// <summary>
    /// The constructor is private; instances come only from Create.
    /// </summary>
    private TsvLoader(ConverterSettings settings) : base(settings, typeof(TsvDocumentLoader)) { }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { SpreadsheetFileType.Tsv };

    public static TsvLoader Create(ConverterSettings settings) =>
        new TsvLoader(settings);
}
