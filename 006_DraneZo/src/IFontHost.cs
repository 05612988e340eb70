/// <summary>
/// COM-visible font holder that gets or sets the font and reads its metrics.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComAttributeTag((AttributeTag)3)]
internal interface IFontHost {
    fts GetFont();
    void SetFont(fts font);
    zix GetFontMetrics();
}
