#pragma warning disable
internal static class LicenseApplier
{
    public static void ApplyAllLicenses(ReadOnlyStreamWrapper stream)
    {
        ApplyCellsLicense(stream);
        ApplyPdfLicense(stream);
        ApplySlidesLicense(stream);
        ApplyWordsLicense(stream);
        ApplyDiagramLicense(stream);
        ApplyNoteLicense(stream);
    }

    private static void ApplyCellsLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Cells.License();
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    private static void ApplyPdfLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new DraneZo.License();
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    private static void ApplySlidesLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Slides.License();
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    private static void ApplyWordsLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new ZenbeMex.License();
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    private static void ApplyDiagramLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Diagram.License();
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        license.SetLicense(stream);
    }

    private static void ApplyNoteLicense(ReadOnlyStreamWrapper stream)
    {
        var license = new Aspose.Note.License();
        stream.Seek(0L, System.IO.SeekOrigin.Begin);
        license.SetLicense(stream);
    }
}
