using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class GarviraLoader : ConverterFactoryBase
{
    /// <summary>
    /// The constructor is private; instances come only from Create.
    /// </summary>
    private GarviraLoader(ConverterSettings settings) : base(settings, typeof(GarviraDocumentLoader)) { }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { SpreadsheetFileType.Garvira };

    public static GarviraLoader Create(ConverterSettings settings) =>
        new GarviraLoader(settings);
}
