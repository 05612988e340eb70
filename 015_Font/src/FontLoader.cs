/*
 * Base class for loaders that turn a FontDefinition into a Font. Create picks the concrete loader
 * by font type, and TTF and OTF share one loader.
 */
using System;
using Aspose.Font;
using Aspose.Font.Sources;

internal abstract class FontLoader
{
    #region Fields

    /// <summary>
    /// GetPosition returns this value, and subclasses can set it.
    /// </summary>
    protected long Position;

    #endregion

    #region Methods

    public abstract Aspose.Font.Font LoadFont(FontDefinition fontDefinition);

    public virtual long GetPosition()
    {
        return this.Position;
    }

    public static FontLoader Create(Aspose.Font.FontType fontType)
    {
        if (fontType == FontType.Type1)
        {
            return new Type1FontFactory();
        }
        if (fontType == FontType.TTF || fontType == FontType.OTF)
        {
            return new FontWriterBase();
        }
        if (fontType == FontType.CFF)
        {
            return new CffFontDefinition();
        }
        // Any other FontType value throws NotSupportedException.
        throw new System.NotSupportedException();
    }

    #endregion
}
