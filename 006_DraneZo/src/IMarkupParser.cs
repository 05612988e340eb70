/*
 * Reads heading information from a MarkupParagraph through out parameters and applies heading
 * levels to a collection of markup lines.
 */
using System.Collections.Generic;
using DraneZo.Text;

internal interface IMarkupParser
{
	/// <summary>
	/// Returns a bool. The out values give the last changed position, the right-side space used and
	/// the font styles.
	/// </summary>
	bool GetHeadingInfo(MarkupParagraph paragraph, out int lastPosInChange, out double rightUsedSpace, out FontStyles styles);

	void ApplyHeadingLevels(IReadOnlyCollection<IMeterValue> markupLines);
}
