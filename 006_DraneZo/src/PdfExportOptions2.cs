/*
 * Collects PDF export settings through paired getters and setters, and ToCore converts them into a
 * core save-options object. The defaults are quality 95, Flate text compression and a text level
 * of 1. Enum settings cross over by member name, so each public enum member needs a same-named
 * member in its core counterpart.
 */
using System;
using Aspose.TeX.Presentation.Pdf;
using Aspose.Rendering.Pdf;

internal sealed class PdfExportOptions2 : LayoutResult
{
    private int _jpegQuality = 95;
    private int _textCompressionLevel = 1;
    private PdfTextCompression _textCompression = PdfTextCompression.Flate;
    private int _imageCompressionLevel;
    private PdfImageCompression _imageCompression;
    private PdfCompliance _pdfCompliance;
    private PdfSecurityOptions _fontSet;
    private SignatureInfo _colorProfile;
    internal PdfCompliance GetCompliance() { return _pdfCompliance; }
    internal void SetCompliance(PdfCompliance value) { _pdfCompliance = value; }
    public PdfSecurityOptions GetFontSet() { return _fontSet; }
    public void SetFontSet(PdfSecurityOptions value) { _fontSet = value; }
    internal SignatureInfo GetColorProfile() { return _colorProfile; }
    internal void SetColorProfile(SignatureInfo value) { _colorProfile = value; }
    public int GetQuality() { return _jpegQuality; }
    /// <summary>
    /// Accepts 0 to 100 inclusive; any other value throws and the old value is kept.
    /// </summary>
    public void SetQuality(int value) 
    {
        if (value < 0 || value > 100)
            throw new System.ArgumentException(StringTable5.Lookup(-844224489));
        _jpegQuality = value; 
    }
    /// <summary>
    /// GetDpi and SetDpi use _imageCompressionLevel; GetMode and SetMode use _textCompressionLevel.
    /// </summary>
    public int GetDpi() { return _imageCompressionLevel; }
    public void SetDpi(int value) { _imageCompressionLevel = value; }
    public int GetMode() { return _textCompressionLevel; }
    public void SetMode(int value) { _textCompressionLevel = value; }
    public PdfTextCompression GetTextCompression() { return _textCompression; }
    public void SetTextCompression(PdfTextCompression value) { _textCompression = value; }
    public PdfImageCompression GetImageCompression() { return _imageCompression; }
    public void SetImageCompression(PdfImageCompression value) { _imageCompression = value; }

    internal PdfSaveOptions2 ToCore()
    {
        PdfSaveOptions2 opts = new PdfSaveOptions2();
        // The image level goes to the image width and the text level goes to the image height.
        opts.SetImageWidth(this._imageCompressionLevel);
        opts.SetImageHeight(this._textCompressionLevel);
        // Enum.GetName returns null for a value with no named member, which makes Enum.Parse
        // throw; a name missing from the core enum also throws.
        opts.SetTextCompression((PdfTextCompressionCore)Enum.Parse(typeof(PdfTextCompressionCore), Enum.GetName(typeof(PdfTextCompression), this._textCompression)));
        opts.SetImageCompression((PdfImageCompressionCore)Enum.Parse(typeof(PdfImageCompressionCore), Enum.GetName(typeof(PdfImageCompression), this._imageCompression)));
        opts.SetJpegQuality(this.GetQuality());
        opts.SetCompliance((PdfComplianceCore)Enum.Parse(typeof(PdfComplianceCore), Enum.GetName(typeof(PdfCompliance), this._pdfCompliance)));
        opts.SetTextSettings(new DefaultColorSpace());
        // Null security options or null signature info leave the matching core setting null. The
        // threshold is always 0 and structure preservation is always on.
        opts.SetRegion((_fontSet == null) ? null : _fontSet.ToOptions());
        opts.SetEncryption((_colorProfile == null) ? null : _colorProfile.ToSignatureCore());
        opts.SetThreshold(0U);
        opts.SetPreserveStructure(true);
        return opts;
    }

}
