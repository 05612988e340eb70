using System.Collections.Generic;

/// <summary>
/// Supplies a single content range over one element. The document constructor uses the document's
/// root element, the element constructor uses that element, and the base is bound to the owning
/// document.
/// </summary>
internal sealed class ElementRangeProvider : SourceContext
{
	private readonly SourceElement OwnerElement;

	internal ElementRangeProvider(SourceDocument document)
		: base(document)
	{
		OwnerElement = document.RootElement;
	}

	internal ElementRangeProvider(SourceElement element)
		: base(element.OwnerDocument)
	{
		OwnerElement = element;
	}

	internal override IEnumerable<ContentRange> CreateRanges(RangeQuery query, SourceContext context)
	{
		return new ContentRange[1]
		{
			new ElementContentRange(OwnerElement, context)
		};
	}
}
