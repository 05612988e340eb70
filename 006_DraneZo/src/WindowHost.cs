/// <summary>
/// Acts as its own document through IDocumentHolder and answers computed-style queries by looking
/// up the style scope for the given context, optionally for a pseudo-element.
/// </summary>
[ElementMarker]
[Tag]
[DomName("Window")]
internal sealed class WindowHost : SourceInput, IWindowStyles, IDocumentHolder
{
	IWindowHost IDocumentHolder.Document
	{
		get
		{
			return this;
		}
	}

	public ICssStyleDeclaration GetComputedStyle(AttributeContext context)
	{
		return ElementLookup.GetStyleScope(context).GetComputedStyle();
	}

	public ICssStyleDeclaration GetComputedStyleByPseudo(AttributeContext context, string pseudoElement)
	{
		return ElementLookup.GetStyleScope(context).GetComputedStyle(pseudoElement);
	}
}
