/*
 * Creates a paragraph structure element of type P and at once adjusts its position using margins
 * of 0, 2, 0 and 2.
 */
namespace DraneZo.LogicalStructure;

using DraneZo.Tagged;

/// <summary>
/// Standard paragraph logical element.
/// </summary>
public sealed class ParagraphElement : BLSTextElement
{
	internal ParagraphElement(TaggedPdfBuilder rootElement, IStreamObject parent)
		: base(rootElement, StructureTypeStandard.P, parent)
	{
		AdjustPosition(new PositionSettings() { Margin = new MarginInfo(0, 2, 0, 2) });
	}
}
