namespace Galtarix.PRINOLOR.ImportConnector.Messages
{
    /// <summary>
    /// Page size converted pages are scaled to; same order as the conversion service's values.
    /// </summary>
    public enum ScaleToType
    {
        UNSPECIFIED,
        DISABLED,
        A4,
        LETTER,
    }

    /// <summary>
    /// Colour coding of converted images; same order as the conversion service's values.
    /// </summary>
    public enum ImageCodingType
    {
        ANY,
        BW,
        GRAY,
        COLOR,
    }

    /// <summary>
    /// PDF/A level of converted PDFs; same order as the conversion service's values.
    /// </summary>
    public enum PDFAComplianceType
    {
        PDFA1b,
        PDFA2b,
        PDFA3b,
    }

    /// <summary>
    /// Format files are combined into; same order as the conversion service's values.
    /// </summary>
    public enum CombineOptionsCombineTo
    {
        PDF,
        TIF,
    }
}
