/*
 * Factory that ties Ico image input to the IcoDocument type. Instances come only from Create, and
 * CanLoad lists Ico as its single file type.
 */
using System.Collections.Generic;
using GalnoRas.Conversion.FileTypes;

internal sealed class IcoLoadHandler : ConverterFactoryBase
{
    private IcoLoadHandler(GalnoRas.Conversion.ConverterSettings settings) : base(settings, typeof(IcoDocument))
    {
    }

    public static IcoLoadHandler Create(GalnoRas.Conversion.ConverterSettings settings)
    {
        return new IcoLoadHandler(settings);
    }

    public static readonly IEnumerable<FileType> CanLoad = new FileType[]
    {
        ImageFileType.Ico
    };
}
