/*
 * A loader factory for Eml and Emlx input that ties converter settings to EmailDocumentLoader;
 * because the constructor is private, instances come only from Create.
 */
using System.Collections.Generic;
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using FileTypes = GalnoRas.Conversion.FileTypes;

internal sealed class EmailLoader : ConverterFactoryBase
{
    private EmailLoader(ConverterSettings a) : base(a, typeof(EmailDocumentLoader))
    {
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        FileTypes.EmailFileType.Eml,
        FileTypes.EmailFileType.Emlx
    };

    public static EmailLoader Create(ConverterSettings a)
    {
        return new EmailLoader(a);
    }
}
