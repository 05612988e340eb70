/*
 * Holds two arrays of 16-bit words, both starting empty. The primary array grows to a glyph count
 * on request, and the secondary array grows as SetWord writes by glyph index.
 */
using System;

internal sealed class WordTable
{
    private ushort secondaryLength;

    private ushort[] primaryWords = new ushort[0];

    private ushort[] secondaryWords = new ushort[0];

    public WordTable()
    {
    }

    public ushort[] GetPrimaryWords()
    {
        return this.primaryWords;
    }

    public void SetPrimaryWords(ushort[] value)
    {
        this.primaryWords = value;
    }

    public ushort[] GetSecondaryWords()
    {
        return this.secondaryWords;
    }

    public void SetSecondaryWords(ushort[] value)
    {
        this.secondaryWords = value;
    }

    public void EnsurePrimaryLength(int totalGlyphs)
    {
        // The array only grows, and Array.Resize keeps existing words and zero-fills new ones.
        // Example: length 3 with totalGlyphs 5 gives length 5.
        if (this.primaryWords.Length > totalGlyphs - 1)
        {
            return;
        }

        Array.Resize(ref this.primaryWords, totalGlyphs);
    }

    public void SetWord(ushort glyphIndex, ushort advanceWidth)
    {
        // The array starts empty, so the first write always allocates; writing index 4
        // makes the array five long.
        if (glyphIndex >= this.secondaryWords.Length)
        {
            this.GrowSecondary(glyphIndex);
        }

        this.secondaryWords[glyphIndex] = advanceWidth;
    }

    public void GrowSecondary(ushort glyphIndex)
    {
        // Sets the length to exactly glyphIndex + 1, so passing an index below the current length
        // truncates the array.
        glyphIndex++;
        Array.Resize(ref this.secondaryWords, glyphIndex);
        this.secondaryLength = glyphIndex;
    }
}
