/*
 * Loader factory for the Ost and Pst email types, tied to PstDocumentInfo through the base
 * constructor. Because the constructor is private, instances come only from Create.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;

internal sealed class OutlookMailLoader : ConverterFactoryBase
{
    private OutlookMailLoader(ConverterSettings settings) : base(settings, typeof(PstDocumentInfo))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        EmailFileType.Ost,
        EmailFileType.Pst
    };

    public static OutlookMailLoader Create(ConverterSettings settings)
    {
        return new OutlookMailLoader(settings);
    }
}
