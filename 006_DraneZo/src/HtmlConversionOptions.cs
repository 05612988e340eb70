/*
 * Holds the settings for an HTML conversion. The document type and the single-document flag are
 * fixed by the constructor but can be changed later through get/set pairs. Page spacing goes
 * through a setter that checks its range. The remaining fields are public and can be set directly,
 * with split and image modes defaulting to Auto and Embedded.
 */
using System;
using DraneZo;

/// <summary>
/// Параметры сохранения документа
/// </summary>
internal sealed partial class HtmlConversionOptions : UnifiedSaveOptions
{
    public UnifiedSaveOptions.ConversionProgressEventHandler _progress;
    public SaveOptions.BorderInfo BorderStyle;
    public HtmlSaveOptions.LettersPositioningMethods LetterPositioning;
    public int[] PageBreaks;
    private HtmlDocumentType _contentType;
    private bool _isSingleDocument;
    public bool ExportImagesSeparately;
    public bool SplitLetters;
    private int _pageSpacing;
    public SplitModeValue SplitMode = SplitModeValue.Auto;
    public ImageModeValue ImageMode = ImageModeValue.Embedded;

    /// <summary>
    /// Page spacing is not set here, so it starts at zero until SetPageSpacing is called.
    /// </summary>
    public HtmlConversionOptions(HtmlDocumentType contentType, bool isSingleDocument)
    {
        _contentType = contentType;
        _isSingleDocument = isSingleDocument;
    }

    public HtmlDocumentType GetDocumentType()
    {
        return _contentType;
    }

    public void SetDocumentType(HtmlDocumentType value)
    {
        _contentType = value;
    }

    public bool GetIsSingleDocument()
    {
        return _isSingleDocument;
    }

    public void SetIsSingleDocument(bool value)
    {
        _isSingleDocument = value;
    }

    public int GetPageSpacing()
    {
        return _pageSpacing;
    }

    public void SetPageSpacing(int value)
    {
        // Zero is accepted and any negative value is rejected before the field changes, so a
        // failed call leaves the previous spacing in place.
        if (value < 0)
            throw new ArgumentOutOfRangeException(StringDecoder2.DecodeString(1580940632));

        _pageSpacing = value;
    }
}
