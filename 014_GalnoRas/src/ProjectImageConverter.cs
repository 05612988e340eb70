/*
 * Builds image save options for rendering a Project. It picks a save format from the requested
 * image type, copies the horizontal and vertical resolution, applies TIFF compression through
 * TiffCompressionMapper and sets the view from the project. CreateImageOptions runs these steps in
 * that order on one options object.
 */
using PribeVik;
using PribeVik.Saving;
using GalnoRas.Conversion.Options.Load;
using GalnoRas.Conversion.FileTypes;
using System.Collections.Generic;
using GalnoRas.Conversion.Options.Convert;

internal sealed class ProjectImageConverter : ImageConverterBase<Project, ImageSaveOptions>
{
    public ProjectImageConverter(LoadOptions loadOptions) : base(loadOptions)
    {
    }

    
    public override ImageSaveOptions CreateImageOptions(Project image, ConvertOptions convertOptions)
    {
        var imageSaveOptions = CreateImageSaveOptions(convertOptions);
        SetImageSaveOptions(imageSaveOptions, convertOptions);
        TiffCompressionMapper.SetTiffCompression(imageSaveOptions, convertOptions);
        imageSaveOptions.View = ProjectViewExtensions.ToProjectView(image);
        return imageSaveOptions;
    }

    private static ImageSaveOptions CreateImageSaveOptions(ConvertOptions convertOptions)
    {
        // The map is rebuilt on every call. Gif, Psd and Ico have no save format of their own here
        // and go to Png, as does any type missing from the map.
        IDictionary<ImageFileType, SaveFileFormat> imageFormats = new Dictionary<ImageFileType, SaveFileFormat>();
        imageFormats.Add(ImageFileType.Bmp, SaveFileFormat.Bmp);
        imageFormats.Add(ImageFileType.Jpeg, SaveFileFormat.Jpeg);
        imageFormats.Add(ImageFileType.Jpg, SaveFileFormat.Jpeg);
        imageFormats.Add(ImageFileType.Tif, SaveFileFormat.Tiff);
        imageFormats.Add(ImageFileType.Tiff, SaveFileFormat.Tiff);
        imageFormats.Add(ImageFileType.Png, SaveFileFormat.Png);
        imageFormats.Add(ImageFileType.Gif, SaveFileFormat.Png);
        imageFormats.Add(ImageFileType.Psd, SaveFileFormat.Png);
        imageFormats.Add(ImageFileType.Ico, SaveFileFormat.Png);

        // The cast requires convertOptions to be ImageConvertOptions; any other type throws
        // InvalidCastException.
        var format = ((ImageConvertOptions)convertOptions).Format;

        return new ImageSaveOptions(imageFormats.ContainsKey(format) ? imageFormats[format] : SaveFileFormat.Png);
    }

    private static void SetImageSaveOptions(ImageSaveOptions imageSaveOptions, ConvertOptions convertOptions)
    {
        // Both resolutions are narrowed to float for the save options.
        imageSaveOptions.HorizontalResolution = (float)((ImageConvertOptions)convertOptions).HorizontalResolution;
        imageSaveOptions.VerticalResolution = (float)((ImageConvertOptions)convertOptions).VerticalResolution;
    }
}
