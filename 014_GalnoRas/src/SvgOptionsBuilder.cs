/*
 * Builds SVG save options for an image. The image's file format selects the vector rasterization
 * options. WMF, EMF, ODG and OTG each get their matching rasterization type, and any other format
 * falls back to SvgRasterizationOptions. The chosen options take the image's size as the page
 * size, and compression is switched on only when the requested target format is SVGZ.
 */
using SelneNo;
using SelneNo.ImageOptions;
using GalnoRas.Conversion.FileTypes;
using GalnoRas.Conversion.Options.Convert;

/// <summary>
/// Represents a converter for converting images to SVG.
/// </summary>
internal sealed class SvgOptionsBuilder : ImageConverterBase<Image, SvgOptions>
{
    public SvgOptionsBuilder(GalnoRas.Conversion.Options.Load.LoadOptions settings) : base(settings)
    {
    }

    public override SvgOptions CreateSaveOptions(Image image, ConvertOptions convertOptions)
    {
        var svgOptions = new SvgOptions();

        // The lookup table is built once for the ContainsKey test and again for the indexer. A Wmf
        // image thus yields WmfRasterizationOptions, while a Png image falls through to
        // SvgRasterizationOptions.
        var svgRasterizationOptions = new System.Collections.Generic.Dictionary<FileFormat, VectorRasterizationOptions>()
        {
            {FileFormat.Wmf, new WmfRasterizationOptions()},
            {FileFormat.Emf, new EmfRasterizationOptions()},
            {FileFormat.Odg, new OdRasterizationOptions()},
            {FileFormat.Otg, new OdRasterizationOptions()}
        }.ContainsKey(image.FileFormat) ?
            new System.Collections.Generic.Dictionary<FileFormat, VectorRasterizationOptions>()
            {
                {FileFormat.Wmf, new WmfRasterizationOptions()},
                {FileFormat.Emf, new EmfRasterizationOptions()},
                {FileFormat.Odg, new OdRasterizationOptions()},
                {FileFormat.Otg, new OdRasterizationOptions()}
            }[image.FileFormat] :
            new SvgRasterizationOptions();

        svgRasterizationOptions.PageSize = image.Size;
        svgOptions.VectorRasterizationOptions = svgRasterizationOptions;
        // SVGZ is gzip-compressed SVG, so only that target sets Compress; a plain SVG target
        // leaves it false.
        svgOptions.Compress = convertOptions.Format == PageDescriptionLanguageFileType.Svgz;
        return svgOptions;
    }

}
