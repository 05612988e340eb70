/*
 * Settings for rendering PDF pages to JPEG: PageList is a comma, space or tab separated page list,
 * empty meaning all, and an OutputResolution of zero or less means 300.
 */
namespace DraneZo.Plugins;

public sealed class PdfImageToJpegOptions : PdfImageOptions
{
    public enum ImageConversionMode
    {
        None
    }

    public override string OperationName => "pdf_image_to_Jpeg";

    public ImageConversionMode ConversionMode => ImageConversionMode.None;

    private string _pageList;

    public string PageList
    {
        get => _pageList;
        set => _pageList = value;
    }

    private int _outputResolution = 0;

    public int OutputResolution
    {
        get => _outputResolution;
        set => _outputResolution = value;
    }
}
