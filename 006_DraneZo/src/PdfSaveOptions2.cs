/*
 * Collects the settings for saving a PDF, such as image size and resolution, text and image
 * compression, JPEG quality, compliance level, encryption settings and several flags, and checks
 * how they combine in Validate. Setters store values without cross-checks, except SetJpegQuality,
 * which rejects values outside 0 to 100. Conflicting settings are therefore only caught when
 * Validate is called after all values are set. IsPdfA and HasRegion are the helpers Validate uses
 * to decide which rules apply.
 */
using System;
using Aspose.Rendering.Pdf;

internal sealed class PdfSaveOptions2
{
    /// <summary>
    /// Kept apart from encryptionSettings; Validate does not inspect it, and it is reached only
    /// through GetEncryption and SetEncryption.
    /// </summary>
    private SignatureCore encryption;
    /// <summary>
    /// Exposed through GetRegion and SetRegion. Null means no encryption settings, while a non-null
    /// value turns on the password checks in Validate and conflicts with PDF/A compliance.
    /// </summary>
    private PdfEncryptionSettings encryptionSettings;
    private int imageWidth;
    private int imageHeight;
    private int dpi;
    ///<summary>A compression method for the images.</summary>
    private PdfImageCompressionCore imageCompression;
    private bool useObjectStreams;
    /// <summary>A compliance type.</summary>
    private PdfComplianceCore compliance;
    private bool optimizeResources;
    private bool linearize;
    private IAcceptanceRule colorConverter;
    private bool preserveStructure;
    ///<summary>A compression method for the text.</summary>
    private PdfTextCompressionCore textCompression = PdfTextCompressionCore.Flate;
    /// <summary>A jpeg quality number.</summary>
    private int jpegQuality = 95;
    private DefaultColorSpace textSettings = new DefaultColorSpace();
    /// <summary>
    /// Created once with the options and has no setter, so callers change document information
    /// through the returned instance.
    /// </summary>
    private LegacyDocumentTransferBuffer documentInfo = new LegacyDocumentTransferBuffer();
    /// <summary>
    /// Defaults used until a setter is called: byte mode for orientation, the default protocol
    /// value and a threshold of 8.
    /// </summary>
    private DocumentSaveMode orientation = DocumentSaveMode.ByteMode;
    private ColorValue6 protocol = ColorValue6.Default;
    private uint threshold = 8u;

    public PdfSaveOptions2() { }

    public void Validate()
    {
        // PDF/A checks run first: with A1a or A1b compliance, encryption settings and any
        // LZW-based text or image compression are rejected.
        if (IsPdfA())
        {
            if (HasRegion())
            {
                throw new ArgumentException(StringTable5.Lookup(-844393745));
            }
            if (GetTextCompression() == PdfTextCompressionCore.Lzw)
            {
                throw new ArgumentException(StringTable5.Lookup(-844393646));
            }
            if (GetImageCompression() == PdfImageCompressionCore.LzwBaselinePredictor ||
                GetImageCompression() == PdfImageCompressionCore.LzwOptimizedPredictor)
            {
                throw new ArgumentException(StringTable5.Lookup(-844393690));
            }
        }

        if (encryptionSettings != null)
        {
            // When neither password passes HasText, this throws before the equality check is
            // reached.
            if (!StreamCopier.HasText(encryptionSettings.GetOwnerPassword()) && !StreamCopier.HasText(encryptionSettings.GetUserPassword()))
            {
                throw new ArgumentException(StringTable5.Lookup(-845082866));
            }
            // The two passwords must differ; for example, setting the owner and user passwords to
            // the same text throws here.
            if (encryptionSettings.GetOwnerPassword() == encryptionSettings.GetUserPassword())
            {
                throw new ArgumentException(StringTable5.Lookup(-844393496));
            }
        }
    }

    public int GetImageWidth()
    {
        return imageWidth;
    }

    public void SetImageWidth(int value)
    {
        imageWidth = value;
    }

    public int GetImageHeight()
    {
        return imageHeight;
    }

    public void SetImageHeight(int value)
    {
        imageHeight = value;
    }

    public int GetDpi()
    {
        return dpi;
    }

    public void SetDpi(int value)
    {
        dpi = value;
    }

    /// <summary>Gets the text compression method for rendering.</summary>
    /// <value>A compression method.</value>
    public PdfTextCompressionCore GetTextCompression()
    {
        return textCompression;
    }

    /// <summary>Sets the text compression method for rendering.</summary>
    /// <param name="value">A compression method.</param>
    public void SetTextCompression(PdfTextCompressionCore value)
    {
        textCompression = value;
    }

    /// <summary>Gets the image compression method for rendering.</summary>
    /// <value>A compression method.</value>
    public PdfImageCompressionCore GetImageCompression()
    {
        return imageCompression;
    }

    /// <summary>Sets the image compression method for rendering.</summary>
    /// <param name="value">A compression method.</param>
    public void SetImageCompression(PdfImageCompressionCore value)
    {
        imageCompression = value;
    }

    /// <summary>Gets the jpeg quality.</summary>
    /// <value>An integer number in a range from 0 to 100.</value>
    public int GetJpegQuality()
    {
        return jpegQuality;
    }

    /// <summary>Sets the jpeg quality.</summary>
    /// <param name="value">An integer number in a range from 0 to 100.</param>
    public void SetJpegQuality(int value)
    {
        // Both limits are allowed, so 0 and 100 are stored, while -1 or 101 throw and leave the
        // previous value (95 by default) in place.
        if (value < 0 || value > 100)
        {
            throw new ArgumentException(StringTable5.Lookup(-844755475));
        }
        jpegQuality = value;
    }

    public bool GetUseObjectStreams()
    {
        return useObjectStreams;
    }

    public void SetUseObjectStreams(bool value)
    {
        useObjectStreams = value;
    }

    /// <summary>Gets pdf compliance.</summary>
    /// <value>A compliance type.</value>
    public PdfComplianceCore GetCompliance()
    {
        return compliance;
    }

    /// <summary>Sets pdf compliance.</summary>
    /// <param name="value">A compliance type.</param>
    public void SetCompliance(PdfComplianceCore value)
    {
        compliance = value;
    }

    public DefaultColorSpace GetTextSettings()
    {
        return textSettings;
    }

    public void SetTextSettings(DefaultColorSpace value)
    {
        textSettings = value;
    }

    public bool IsPdfA()
    {
        // Only the A1a and A1b compliance values count as PDF/A; every other value returns false.
        switch (compliance)
        {
            case PdfComplianceCore.PdfA1a:
            case PdfComplianceCore.PdfA1b:
                return true;
        }
        return false;
    }

    public PdfEncryptionSettings GetRegion()
    {
        return encryptionSettings;
    }

    /// <summary>
    /// Setting this does not check the passwords; call Validate afterwards to apply the password
    /// and PDF/A rules.
    /// </summary>
    public void SetRegion(PdfEncryptionSettings value)
    {
        encryptionSettings = value;
    }

    internal bool HasRegion()
    {
        // Reports whether encryption settings are present; Validate uses it to forbid encryption
        // under PDF/A.
        return encryptionSettings != null;
    }

    public ColorValue6 GetProtocol()
    {
        return protocol;
    }

    public void SetProtocol(ColorValue6 value)
    {
        protocol = value;
    }

    public bool GetLinearize()
    {
        return linearize;
    }

    public void SetLinearize(bool value)
    {
        linearize = value;
    }

    public SignatureCore GetEncryption()
    {
        return encryption;
    }

    public void SetEncryption(SignatureCore value)
    {
        encryption = value;
    }

    public bool GetOptimizeResources()
    {
        return optimizeResources;
    }

    public void SetOptimizeResources(bool value)
    {
        optimizeResources = value;
    }

    public LegacyDocumentTransferBuffer GetDocumentInfo()
    {
        return documentInfo;
    }

    public DocumentSaveMode GetOrientation()
    {
        return orientation;
    }

    public void SetOrientation(DocumentSaveMode value)
    {
        orientation = value;
    }

    public IAcceptanceRule GetColorConverter()
    {
        return colorConverter;
    }

    public void SetColorConverter(IAcceptanceRule value)
    {
        colorConverter = value;
    }

    public uint GetThreshold()
    {
        return threshold;
    }

    public void SetThreshold(uint value)
    {
        threshold = value;
    }

    public bool GetPreserveStructure()
    {
        return preserveStructure;
    }

    public void SetPreserveStructure(bool value)
    {
        preserveStructure = value;
    }
}
