using ZenviNor.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using GalnoRas.Conversion.Options.Load;
using System;
using System.Collections.Generic;

/// <summary>
/// Converter for the CAD documents. Creates the image options for the target CAD format.
/// </summary>
internal sealed class CadToImageConverter : ImageConverterBase<ZenviNor.Image, ImageOptionsBase>
{
    /// <summary>
    /// Initializes an instance of the CAD converter class.
    /// </summary>
    /// <param name="loadOptions">The load options of the source document.</param>
    public CadToImageConverter(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    /// <hidden />
    public override ImageOptionsBase CreateOptions(ZenviNor.Image source, ConvertOptions options)
    {
        // A target outside the four CAD formats still produces options and does not fail.
        ImageOptionsBase imageOptions = MapToImageOptions(options.Format);
        CadRasterizationHelper.ApplyRasterizationOptions(imageOptions, source, SourceLoadOptions, options);
        return imageOptions;
    }

    private static ImageOptionsBase MapToImageOptions(FileType options)
    {
        // Built anew on every call; the factories keep each options object fresh per conversion.
        Dictionary<FileType, Func<ImageOptionsBase>> create = new Dictionary<FileType, Func<ImageOptionsBase>>
        {
            { CadFileType.Dwf, () => new DwfOptions() },
            { CadFileType.Dxf, () => new DxfOptions() },
            { CadFileType.Ifc, () => new IfcOptions() },
            { CadFileType.Dwg, () => new DwgOptions() }
        };

        // Any format not in the table falls back to DWF options, so for example an Stl target is
        // written as DWF.
        return !create.ContainsKey(options) ? new DwfOptions() : create[options]();
    }
}
