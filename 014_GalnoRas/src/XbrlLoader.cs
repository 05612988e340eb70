/*
 * Factory bound to the XBRL document loader and accepting only the Xbrl finance type; its private
 * constructor leaves Create as the only way to build one.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class XbrlLoader : ConverterFactoryBase
{
    private XbrlLoader(ConverterSettings settings) : base(settings, typeof(XbrlDocumentLoader))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { FinanceFileType.Xbrl };

    public static XbrlLoader Create(ConverterSettings settings)
    {
        return new XbrlLoader(settings);
    }
}
