/// <summary>
/// Base class that passes every FilterContext writing and encoding call unchanged to an inner
/// context, which can be swapped at any time with SetInner. A derived class can override only the
/// calls it wants to change and leave the rest forwarded. Each call reaches whichever inner context
/// is set at that moment, so a swap in the middle of writing an element splits its begin and end
/// calls across two contexts.
/// </summary>
internal abstract class ForwardingWriter : FilterContext
{
	private FilterContext inner;

	/// <summary>
	/// The target is not checked; if it is null, the first forwarded call throws
	/// NullReferenceException.
	/// </summary>
	protected ForwardingWriter(FilterContext target)
	{
		inner = target;
	}

	public void SetInner(FilterContext target)
	{
		inner = target;
	}

	public override void WriteTextNode(TextNode5 node, ScopeHandle scope)
	{
		inner.WriteTextNode(node, scope);
	}

	public override void WriteEntityReference(EntityReference2 node, ScopeHandle scope)
	{
		inner.WriteEntityReference(node, scope);
	}

	public override void WriteNotation(EntityReferenceNode node, ScopeHandle scope)
	{
		inner.WriteNotation(node, scope);
	}

	public override void WriteComment(XmlDocumentType2 node, ScopeHandle scope)
	{
		inner.WriteComment(node, scope);
	}

	public override void WriteCData(ProcessingInstructionNode node, ScopeHandle scope)
	{
		inner.WriteCData(node, scope);
	}

	public override void WriteProcessingNode(CommentNode2 node, ScopeHandle scope)
	{
		inner.WriteProcessingNode(node, scope);
	}

	public override void WriteDoctype(DocumentTypeNode node, ScopeHandle scope)
	{
		inner.WriteDoctype(node, scope);
	}

	public override void WriteProcessingInstruction(CDataSectionNode node, ScopeHandle scope)
	{
		inner.WriteProcessingInstruction(node, scope);
	}

	public override void WriteElement(Element6 element, ScopeHandle scope)
	{
		inner.WriteElement(element, scope);
	}

	public override void OnWritingElement(Element6 element, ScopeHandle scope)
	{
		inner.OnWritingElement(element, scope);
	}

	public override void BeginElement(Element6 element, ScopeHandle scope)
	{
		inner.BeginElement(element, scope);
	}

	public override bool CanWriteAttribute(Element6 element, LookupKey2 key, ScopeHandle scope)
	{
		return inner.CanWriteAttribute(element, key, scope);
	}

	public override void WriteAttribute(Element6 element, LookupKey2 key, ScopeHandle scope)
	{
		inner.WriteAttribute(element, key, scope);
	}

	public override string EncodeAttributeValue(string text, ScopeHandle scope)
	{
		return inner.EncodeAttributeValue(text, scope);
	}

	public override string EncodeTextContent(string text, ScopeHandle scope)
	{
		return inner.EncodeTextContent(text, scope);
	}

	public override void EndElement(Element6 element, ScopeHandle scope)
	{
		inner.EndElement(element, scope);
	}

	public override void Write(string text)
	{
		inner.Write(text);
	}

	/// <summary>
	/// Converts the character to a string and forwards it through the inner Write(string), so the
	/// inner context receives both overloads as strings.
	/// </summary>
	public override void Write(char character)
	{
		inner.Write(character.ToString());
	}
}
