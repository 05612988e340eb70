/*
 * Walks a markup document and rewrites every piece of text that contains a marker string, passing
 * it through a TextProcessor. Configure must run first: it hands the options and text to the
 * processor, stores it, and then translates from the document element down. TranslateElement
 * rewrites matching text nodes, attribute values and attribute names of each child. It then either
 * rewrites a leaf's text, recurses into the child, or hands the child to the processor's appj,
 * which can queue elements in a list. That list is drained at the end of the same call.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class DocumentLocalizer
{
	public DocumentLocalizer(MarkupDocument d)
	{
		this.document = d;
	}

	private TextProcessor GetProcessor()
	{
		return this.processor;
	}

	private void SetProcessor(TextProcessor value)
	{
		this.processor = value;
	}

	/// <summary>
	/// The order matters: the processor gets its options and text before it is stored, and
	/// translation reads it back through GetProcessor.
	/// </summary>
	public void Configure(TextProcessor textProcessor, string text, ner options)
	{
		textProcessor.__n90ab6c48492fbd25d8288e04(options);
		textProcessor.__neb81926ca4f364604a08e8cb(text);
		this.SetProcessor(textProcessor);
		this.TranslateDocument();
	}

	private void TranslateDocument()
	{
		Element2 documentElement = this.document.DocumentElement;
		this.TranslateElement(documentElement, this.GetProcessor().__n50bfef9bc4b173526248c442());
	}

	private static bool IsRoleAttribute(MarkupAttribute attribute)
	{
		return attribute.Name.ToLowerInvariant() == StringTable.cpps(-1036954305);
	}

	private static bool IsTemplateRole(MarkupAttribute attribute)
	{
		return attribute != null && DocumentLocalizer.IsRoleAttribute(attribute) && attribute.Value.Contains(StringTable.cpps(-1036954139));
	}

	internal void TranslateElement(Element2 element, object state)
	{
		// Only nodes of type 3 are kept, and ToList snapshots them so that assigning TextContent
		// cannot disturb the enumeration.
		IEnumerable<DomNode> textNodes = from node in ((IEnumerable<DomNode>)DomNode.fbo.bjhx(element)).ToList<DomNode>()
		where node.NodeType == 3
		select node;
		foreach (DomNode node in textNodes.ToList<DomNode>())
		{
			if (node.TextContent.Contains(StringTable.cpps(-1036954148)))
			{
				string textContent = this.GetProcessor().appi(node.TextContent);
				node.TextContent = textContent;
			}
		}
		List<Element2> list = new List<Element2>();
		// The children are copied with ToList before the loop, because their attributes are
		// removed and re-added and appj may change them while the loop runs.
		foreach (Element2 child in element.Children.ToList<Element2>())
		{
			MarkupAttribute roleAttribute = null;
			for (int i = 0; i < child.Attributes.Length; i++)
			{
				MarkupAttribute attribute = child.Attributes[i];
				if (attribute.Value.Contains(StringTable.cpps(-1036954148)))
				{
					// A role attribute that holds the marker is set aside instead of rewritten, so
					// IsTemplateRole below still sees its raw value.
					if (DocumentLocalizer.IsRoleAttribute(attribute))
					{
						roleAttribute = attribute;
					}
					else
					{
						string value2 = this.GetProcessor().appi(attribute.Value);
						attribute.Value = value2;
					}
				}
				// An attribute whose name holds the marker is removed. If the processed name is
				// not empty, it is added again under the new name with the old value; an empty
				// result drops the attribute.
				if (attribute.Name.Contains(StringTable.cpps(-1036954148)))
				{
					child.cpmv(attribute.Name);
					// Steps the index back after the removal so the loop reads the slot again
					// instead of skipping the attribute that follows.
					i--;
					string text = this.GetProcessor().appi(attribute.Name);
					if (text.Length != 0)
					{
						child.cpmt(text, attribute.Value);
					}
				}
			}
			// Only leaves have their whole text rewritten; an element with child elements either
			// goes to appj or is recursed into with the same state.
			if (child.ChildElementCount == 0)
			{
				if (child.TextContent.Contains(StringTable.cpps(-1036954148)))
				{
					string textContent2 = this.GetProcessor().appi(child.TextContent);
					child.TextContent = textContent2;
				}
			}
			else if (DocumentLocalizer.IsTemplateRole(roleAttribute))
			{
				this.GetProcessor().appj(this, child, list);
			}
			else
			{
				this.TranslateElement(child, state);
			}
		}
		// Drains the elements that appj queued. Each pass takes the last element, removes it from
		// its parent through bjhe, and removes from the list whatever bjhe returns.
		while (list.Count > 0)
		{
			Element2 last = list.Last<Element2>();
			Element2 parentElement = last.ParentElement;
			list.Remove(parentElement.bjhe(last) as Element2);
		}
	}

	private MarkupDocument document;

	private MarkupDocument alternateDocument;

	private TextProcessor processor;
}
