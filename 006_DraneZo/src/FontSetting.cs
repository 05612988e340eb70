/// <summary>
/// Keeps at most one font-name record, taken from accepted FontName records or set directly, and
/// applies it by writing its string form to the settings' axis object. Writing emits the record,
/// then tag 82, the number that also yields the setting name.
/// </summary>
internal sealed class FontSetting : FontSettingBase
{
    private FontRecord? _fontName;

    /// <inheritdoc/>
    public override void Apply(IBrushSettings settings)
    {
        // With no record, Apply leaves the settings unchanged.
        if (_fontName != null)
        {
            string str = FontSettingBase.GetRecordString(_fontName);
            ((ObjectWriter)(object)settings.GetAxis()).WriteFontName(str);
        }
    }

    /// <inheritdoc/>
    public override string Name
    {
        get { return FontSettingBase.GetSettingName(82); }
    }

    /// <inheritdoc/>
    public override void WriteTo(TextWriter2 writer)
    {
        FontSettingBase.WriteRecord(_fontName, writer);
        writer.WriteTag(82);
    }

    /// <inheritdoc/>
    protected internal override void AcceptFont(FontRecord record)
    {
        // Other attribute ids are ignored; a later FontName record replaces the earlier one.
        if (record.GetAttributeId() == PclAttributeId.FontName)
        {
            _fontName = record;
        }
    }

    public FontRecord? GetFont()
    {
        return _fontName;
    }

    public void SetFont(FontRecord? fontName)
    {
        _fontName = fontName;
    }
}
