/*
 * Writes graphics state into an IByteWriter: single or multiple idf colors, named color info,
 * canvas state, a state index, comments, numbers, fonts and an end marker. It can also read a
 * color back from a stream.
 */
using System.Collections.Generic;

internal interface IValueWriter2
{
	void WriteColor(IByteWriter stateBuilder, idf color, PdfContext graphicsState);

	void WriteColors(IByteWriter stateBuilder, idf[] colors, PdfContext graphicsState);

	/// <summary>
	/// The flag says whether this write comes after the canvas state.
	/// </summary>
	void WriteCanvasState(IByteWriter stateBuilder, bool afterCanvasState);

	void WriteColorInfo(IByteWriter stateBuilder, Dictionary<string, idf> colorInfo, PdfContext graphicsState);

	void WriteStateIndex(IByteWriter stateBuilder, int stateIndex);

	void WriteComment(IByteWriter stateBuilder, string comment);

	void WriteEnd(IByteWriter stateBuilder);

	void WriteValue(IByteWriter stateBuilder, double actualValue);

	void WriteFont(IByteWriter stateBuilder, FontTextInfo space, PdfContext graphicsState);

	/// <summary>
	/// The nullable idf return lets a read yield no color at all.
	/// </summary>
	idf? ReadColor(IStreamReader stateMetadata);
}
