/*
 * Measures a paragraph and returns success, handing back line count, height and font styles
 * through out parameters; scalar values are supplied by a separate setter.
 */
using System.Collections.Generic;

internal interface IParagraphMeasurer
{
	bool MeasureParagraph(DraneZo.Text.MarkupParagraph paragraph, out int lineCount, out double height, out DraneZo.Text.FontStyles styles);

	void SetScalars(IReadOnlyCollection<IScalarValue> scalars);
}
