using Aspose.Font;
using Aspose.Font.Glyphs;
using Aspose.Font.Renderers;
using Aspose.Font.TextUtils;
using System.IO;

/// <summary>
/// Each overload first turns the text into Morse characters with the injected encoder, then maps
/// them to glyphs or renders them with the given font.
/// </summary>
internal sealed class MorseFontEncoder : IFontMorseEncoder
{
	private readonly IMorseEncoder morseEncoder;

	public MorseFontEncoder(IMorseEncoder morseEncoder)
	{
		this.morseEncoder = morseEncoder;
	}

	/// Encodes the specified text.
	/// <param name="code">The text.</param>
	/// <param name="type">The font.</param>
	/// <param name="morseAlphabets">The morse alphabets.</param>
	/// <param name="charSymbol">The dash.</param>
	/// <param name="charLetter">The dot.</param>
	public GlyphId[] Encode(string code, IFont type, MorseAlphabets morseAlphabets, char charSymbol, char charLetter)
	{
		// The font must hold glyphs for the chosen dash and dot characters; what the accessor
		// returns for missing ones decides the output.
		string text = this.morseEncoder.Encode(code, morseAlphabets, charSymbol, charLetter);
		return type.GlyphAccessor.GetGlyphsForText(text);
	}

	/// Encodes the specified text.
	/// <param name="text">The text.</param>
	/// <param name="type">The font.</param>
	/// <param name="charSymbol">The dash.</param>
	/// <param name="charLetter">The dot.</param>
	public GlyphId[] Encode(string text, IFont type, char charSymbol, char charLetter)
	{
		return type.GlyphAccessor.GetGlyphsForText(this.morseEncoder.Encode(text, charSymbol, charLetter));
	}

	/// Encodes the specified text and renders it.
	/// <param name="code">The text.</param>
	/// <param name="type">The font.</param>
	/// <param name="fontSize">Size of the font.</param>
	/// <param name="lineSpacingType">Type of the line spacing.</param>
	/// <param name="width">The width.</param>
	/// <param name="height">The height.</param>
	/// <param name="morseAlphabets">The morse alphabets.</param>
	/// <param name="charSymbol">The dash.</param>
	/// <param name="charLetter">The dot.</param>
	public Stream Encode(string code, IFont type, double fontSize, RenderingUtils.LineSpacingType lineSpacingType, int width, int height, MorseAlphabets morseAlphabets, char charSymbol, char charLetter)
	{
		string text = this.morseEncoder.Encode(code, morseAlphabets, charSymbol, charLetter);
		// The cast requires the IFont to be a Font; any other implementation throws
		// InvalidCastException.
		return RenderingUtils.DrawText((Font)type, text, fontSize, lineSpacingType, width, height);
	}

	/// Encodes the specified text and renders it.
	/// <param name="text">The text.</param>
	/// <param name="type">The font.</param>
	/// <param name="fontSize">Size of the font.</param>
	/// <param name="lineSpacingType">Type of the line spacing.</param>
	/// <param name="width">The width.</param>
	/// <param name="height">The height.</param>
	/// <param name="charSymbol">The dash.</param>
	/// <param name="charLetter">The dot.</param>
	public Stream Encode(string text, IFont type, double fontSize, RenderingUtils.LineSpacingType lineSpacingType, int width, int height, char charSymbol, char charLetter)
	{
		string text2 = this.morseEncoder.Encode(text, charSymbol, charLetter);
		// Same cast rule as the alphabet overload: the font must be a Font.
		return RenderingUtils.DrawText((Font)type, text2, fontSize, lineSpacingType, width, height);
	}
}
