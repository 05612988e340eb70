/*
 * Records which single-byte characters a document uses with a font, and writes the PDF font
 * dictionary that covers them: first and last code, a widths array, and a reference to the font
 * table object. For subset fonts it also writes subset font data through a character map.
 * RecordCharacters must run before Write, because the range and widths come from the recorded
 * characters. Inside Write, WriteFontDictionary creates the widths node that Write emits next, so
 * that order is required.
 */
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class FontSubset : ScaledFontBase
{
	/// <summary>
	/// One flag per code 0 to 255.
	/// </summary>
	private readonly bool[] usedCharacters = new bool[0x0100];
	/// <summary>
	/// The range starts inverted so the first recorded character sets both ends. If nothing is
	/// recorded, firstChar 255 stays above lastChar 0 and the widths array is "[]".
	/// </summary>
	private char firstChar = '\u00FF';	// smallest character used
	private char lastChar = '\u0000';	// largest character used
	private FontTable2 fontTable;
	private StringLiteralNode widths;
	private bool isSubset;	// true if this is a subset
	private CharacterMap characterMap;	// used for subsets

	internal FontSubset(BlockStore document, FontMetrics metrics, FontStyle style, FontContext context,
		bool subset)
		: base(document, metrics, style, context)
	{
		this.isSubset = subset;
		if (subset)
			this.characterMap = new CharacterMap(metrics, false, false);
		this.fontTable = new FontTable2(document, this);
	}

    // Records the characters that will be used in the document.
    // This is used to create subsets for subsetted fonts.
    // Characters in this string that fall outside the
    // font's encoding are ignored.
    internal void RecordCharacters(string s)
    {
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];

            // Ignore characters that are not in the encoding 
            if (c <= 255)
            {
                // Characters above 255 are skipped entirely. Others set the flag, widen the range
                // and, for subsets, go into the character map.
                usedCharacters[c] = true;

                if (c < this.firstChar)
                    this.firstChar = c;
                if (c > this.lastChar)
                    this.lastChar = c;

                if (this.isSubset)
                    characterMap.AddCharacter((int)c);
            }
        }
    }

    // Create a font stream from the TrueType file 
    public override void WriteData(Stream strDest)
    {
        characterMap.WriteSubset(strDest, true, false);
    }

    public override void Write(PdfWriter2 stream)
    {
        WriteFontDictionary(stream);

        // widths is assigned in WriteFontDictionary, so it must run first.
        widths.Accept(stream);
        fontTable.Write(stream);
    }

    private void WriteFontDictionary(PdfWriter2 stream)
    {
        stream.BeginObject((FontMetricsBase)this);

        stream.BeginDictionary();

        stream.WriteEntry(StringTable.Get(-301245151), StringTable.Get(-301248302));
        // The Type1 context selects a different value for the same key.
        if (GetContext() != FontContext.Type1)
            stream.WriteEntry(StringTable.Get(-301245176), StringTable.Get(-301292590));
        else
            stream.WriteEntry(StringTable.Get(-301245176), StringTable.Get(-301292595));

        stream.WriteNameEntry(StringTable.Get(-301248306), StringTable.Get(-301357307) + DisplayName);

        stream.WriteEntry(StringTable.Get(-301292739), (int)this.firstChar);
        stream.WriteEntry(StringTable.Get(-301292756), (int)this.lastChar);

        // Standard metrics
        this.widths = new StringLiteralNode(Document, GetFaceName());
        stream.WriteEntry(StringTable.Get(-301292772), this.widths.GetReference());

        stream.WriteEntry(StringTable.Get(-301248493), this.fontTable.GetReference());

        stream.WriteEntry(StringTable.Get(-301292786), StringTable.Get(-301292674));

        stream.EndDictionary();
        stream.EndObject((FontMetricsBase)this);
    }

    [BoolFlag(true)]
	protected override string ComputeName()
	{
		StringBuilder s = new StringBuilder();

		// Subset names get the subset tag and '+' as a prefix. A suffix is then chosen by which of
		// bold and italic emulation apply, with both together taking its own suffix.
		if (this.isSubset)
		{
			s.Append(GetSubsetTag());
			s.Append('+');
		}

		s.Append(this.ResolveName());

		if (NeedsBoldEmulation() && NeedsItalicEmulation())
			s.Append(StringTable.Get(-301292697));
		else if (NeedsBoldEmulation())
			s.Append(StringTable.Get(-301292715));
		else if (NeedsItalicEmulation())
			s.Append(StringTable.Get(-301292735));

		return s.ToString();
	}

    // The widths of all characters between the first and the last used character
    internal override string GetFaceName()
    {
        StringBuilder s = new StringBuilder();
        s.Append('[');
        // The loop covers every code from firstChar to lastChar inclusive and writes 0 for unused
        // ones. If 'A' and 'C' were recorded, the result is "[wA 0 wC]". char is 16-bit, so i
        // reaching 256 after 255 ends the loop.
        for (char i = this.firstChar; i <= this.lastChar; i++)
        {
            if (this.usedCharacters[i])
            {
                Margins2 metrics = GetFont().GetFontTable().GetGlyphMetrics((int)i);
                // Each width is the glyph's right metric converted to em units.
                s.Append(NumberFormatter.Format(this.ToEmUnits(metrics.GetRight())));
            }
            else
            {
                s.Append('0');
            }

            if (i < this.lastChar)
                s.Append(' ');
        }
        s.Append(']');
        return s.ToString();
    }

    internal override bool RequiresSyntheticStyle()
    {
        return isSubset;
    }

    // Determines whether every character of the string fits in a single byte.
    internal static bool IsLatin1(string s)
    {
        // An empty string counts as Latin-1.
        for (int i = 0; i < s.Length; i++)
            if (s[i] > 255)
                return false;
        return true;
    }

    internal static bool IsStandardFontName(string fileName)
    {
        if (fileName == StringTable.Get(-301358822) || fileName == StringTable.Get(-301431080))
            return true;

        return false;
    }

    internal override string GetEncodedFontName()
    {
        if (!this.isSubset)
            return base.GetEncodedFontName();

        StringBuilder s = new StringBuilder();
        s.Append('F');

        // The font number is formatted to five characters, and each is shifted up by 0x11, which
        // maps '0' to '9' onto 'A' to 'J'.
        string sFilename = NumberFormatter.Format(GetFontNumber(), 5);

        for (int i = 0; i < sFilename.Length; i++)
            s.Append((char)(sFilename[i] + '\x0011'));

        return s.ToString();
    }
}
