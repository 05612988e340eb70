/*
 * Creates a note structure element and generates an identifier for it only when it has no parent.
 */
namespace DraneZo.LogicalStructure;

/// <summary>
/// Standard note logical element.
/// </summary>
public sealed class NoteElement : ILSTextElement
{
	internal NoteElement(TaggedPdfBuilder rootElement, IStreamObject parent)
		: base(rootElement, StructureTypeStandard.Note, parent)
	{
		if (parent == null)
		{
			GenerateId();
		}
	}
}
