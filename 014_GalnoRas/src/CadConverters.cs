/*
 * Builds export options for images loaded by EldeTixConverter, and declares HTML targets for
 * sources that CadSourceLoader can load. EldeTixConverter picks an options object by target
 * format. It then passes that object to CadRasterizationHelper.Apply with the image, the source
 * load options and the convert options, and Apply finishes it. WebDocumentSaver2 pairs each
 * loadable source type with Html and Htm but refuses to write page by page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using ZenviNor.FileFormats.Png;
using ZenviNor.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;
using LoadOptions = GalnoRas.Conversion.Options.Load.LoadOptions;

internal sealed class EldeTixConverter : ImageConverterBase<ZenviNor.Image, ImageOptionsBase>
{
    public EldeTixConverter(LoadOptions loadOptions) : base(loadOptions) { }

    public override ImageOptionsBase CreateOptions(ZenviNor.Image image, ConvertOptions convertOptions)
    {
        ImageOptionsBase options = CreateOptionsFor(convertOptions.Format);
        CadRasterizationHelper.Apply(options, image, SourceLoadOptions, convertOptions);
        return options;
    }

    /// <summary>
    /// The map is rebuilt on each call. Each of the six 3D formats gets its own options type. Any
    /// other format falls back to PNG options with a true-colour alpha channel.
    /// </summary>
    private static ImageOptionsBase CreateOptionsFor(FileType format)
    {
        Dictionary<FileType, Func<ImageOptionsBase>> factories = new Dictionary<FileType, Func<ImageOptionsBase>>
        {
            { ThreeDFileType.Fbx, () => new FbxOptions() },
            { ThreeDFileType.Glb, () => new GlbOptions() },
            { ThreeDFileType.Gltf, () => new GltfOptions() },
            { ThreeDFileType.Obj, () => new ObjOptions() },
            { ThreeDFileType.ThreeDS, () => new ThreeDSOptions() },
            { ThreeDFileType.U3d, () => new U3dOptions() }
        };
        if (!factories.ContainsKey(format))
            return new PngOptions { ColorType = PngColorType.TruecolorWithAlpha };
        return factories[format]();
    }
}

internal sealed class WebDocumentSaver2 : ConverterBase<EldeTixSource, WebConvertOptions>
{
    public WebDocumentSaver2(ConversionRequest request) : base(request) { }

    public static readonly IEnumerable<KeyValuePair<FileType, FileType>> CanSaveTo = CreateSourceTargetPairs(
        CadSourceLoader.CanLoad, new FileType[] { WebFileType.Html, WebFileType.Htm });

    protected override void WritePage(EldeTixSource document, Stream output, int pageNumber, CancellationToken cancellationToken = default)
    {
        throw new NotSupportedException(ResourceStrings.GetString(1061101714));
    }
}
