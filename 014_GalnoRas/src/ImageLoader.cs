/*
 * Declares Psd, Ai and Psb as loadable image types and builds a factory bound to PsdDocument.
 * Instances come only from Create, because the constructor is private.
 */
using GalnoRas.Conversion;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;

internal sealed class ImageLoader : ConverterFactoryBase
{
    public static readonly IEnumerable<FileType> CanLoad = new FileType[] { ImageFileType.Psd, ImageFileType.Ai, ImageFileType.Psb };

    private ImageLoader(ConverterSettings settings) : base(settings, typeof(PsdDocument)) { }
  
    public static ImageLoader Create(ConverterSettings settings)
    {
        return new ImageLoader(settings);
    }
}
