using System;
using System.Linq;

namespace DraneZo.Text;

/// <summary>
/// Represents font program using byte array.
/// </summary>
public sealed class MemoryFontSource : FontSource, IDisposable
{
    private byte[] fontProgram;
    private FontFace[] _fontPrograms;

    /// <summary>
    /// Initializes a new instance of the <see cref="MemoryFontSource"/> class.
    /// </summary>
    /// <param name="fontBytes">A byte array that contains font program.</param>
    public MemoryFontSource(byte[] fontBytes)
    {
        // Keeps the caller's array itself, so later changes to it also change this source.
        fontProgram = fontBytes;
    }

    /// <summary>
    /// Gets a byte array that contains font program.
    /// </summary>
    public byte[] FontBytes => fontProgram;

    internal override FontFace[] GetFonts()
    {
        try
        {
            // Parses once as TTF and caches the result. A failure returns an empty array without
            // caching, so the next call parses again.
            if (_fontPrograms == null)
            {
                _fontPrograms = [FontFace.getFontProgram(new Buffer(fontProgram), FontFileFormat.TTF)];
            }
            return _fontPrograms;
        }
        catch (Exception)
        {
            return [];
        }
    }

    /// <summary>
    /// Determines whether the specified object is equal to the current object.
    /// </summary>
    /// <param name="obj">The object to compare with the current object.</param>
    /// <returns>true if the specified object is equal to the current object; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
        if (obj is MemoryFontSource)
            return FontBytes == ((MemoryFontSource)obj).FontBytes
                || (FontBytes != null && ((MemoryFontSource)obj).FontBytes != null
                    && FontBytes.SequenceEqual(((MemoryFontSource)obj).FontBytes));
        return base.Equals(obj);
    }

    /// <summary>
    /// Releases the font program bytes.
    /// </summary>
    public void Dispose() => fontProgram = null;
}
