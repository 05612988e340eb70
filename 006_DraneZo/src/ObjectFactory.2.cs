/// <summary>
///     The tess stream provider.
/// </summary>
internal sealed class ObjectFactory : ubo, IFontSource
{
    /// <summary>
    ///     The create font descriptor external program.
    /// </summary>
    /// <param name="doc">
    ///     The document.
    /// </param>
    /// <param name="fontType">
    ///     The font type.
    /// </param>
    /// <param name="name">
    ///     Name of the font.
    /// </param>
    /// <returns>
    ///     The <see cref="IDocumentSource" />.
    /// </returns>
    public IDocumentSource Lookup(DataSource doc, ushort fontType, string name)
    {
        // Type 2 is rejected. Every other value gets a TrueType source, whatever the fontType.
        if (fontType == 2)
        {
            ThrowHelper.ThrowError9();
        }

        return new xzr(tuq.TrueType, doc, name);
    }

    /// <summary>
    ///     Creates the character map.
    /// </summary>
    /// <returns>
    ///     The <see cref="IXmlSerializer" />.
    /// </returns>
    public IXmlSerializer GetCmap()
    {
        // Each call returns a new instance; nothing is cached.
        return new txx();
    }

    /// <summary>
    ///     Creates the glyph table.
    /// </summary>
    /// <returns>
    ///     The <see cref="IResourceStream2" />.
    /// </returns>
    public IResourceStream2 GetGlyphTable()
    {
        return new ivh();
    }

    public IOutputChannel GetNameTable()
    {
        return new npl();
    }
}
