using System.IO;

/// <summary>
/// This class represents license class
/// </summary>
internal static class LicenseApplier2
{
    /// <summary>
    /// Applies the license from the stream to all underlying libraries.
    /// </summary>
    /// <param name="stream">Stream to load license from.</param>
    public static void ApplyAllLicenses(ReadOnlyStreamWrapper stream)
    {
        // The same license stream is read once per engine; each setter rewinds it first, so the
        // order of these calls does not matter.
        LicenseApplier2.SetCellsLicense(stream);
        LicenseApplier2.SetPdfLicense(stream);
        LicenseApplier2.SetSlidesLicense(stream);
        LicenseApplier2.SetWordsLicense(stream);
        LicenseApplier2.SetDiagramLicense(stream);
        LicenseApplier2.SetEmailLicense(stream);           
        LicenseApplier2.SetTasksLicense(stream);
        LicenseApplier2.SetImagingLicense(stream);
        LicenseApplier2.SetCadLicense(stream);
        LicenseApplier2.SetNoteLicense(stream);
        LicenseApplier2.SetBarCodeLicense(stream); 
        LicenseApplier2.SetZipLicense(stream);
        LicenseApplier2.SetPsdLicense(stream);
    }

    /// <summary>
    /// Sets the cells license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetCellsLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Cells.License();
        // Rewind is needed because the previous engine has already read the stream to its end.
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the PDF license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetPdfLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new DraneZo.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the slides license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetSlidesLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Slides.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the words license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetWordsLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new ZenbeMex.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the diagram license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetDiagramLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Diagram.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }
            
    /// <summary>
    /// Sets the email license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetEmailLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Email.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the tasks license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetTasksLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new PribeVik.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }
            
    /// <summary>
    /// Sets the imaging license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetImagingLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new SelneNo.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }
            
    /// <summary>
    /// Sets the CAD license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetCadLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new ZenviNor.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the note license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetNoteLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Note.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the barcode license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetBarCodeLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.BarCode.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the zip license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetZipLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Zip.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    /// <summary>
    /// Sets the Psd license.
    /// </summary>
    /// <param name="stream">The stream.</param>
    private static void SetPsdLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.PSD.License();
        stream.Seek(0, SeekOrigin.Begin);
        license.SetLicense(stream);
    }
}
