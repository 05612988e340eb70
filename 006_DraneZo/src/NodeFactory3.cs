/*
 * Builds DOM documents and maps element names to element classes for one host. CreateDocument
 * makes an empty document with an optional doctype. CreateHtmlDocument assembles a root element
 * holding a second element, an optional third element with the title text, and a fourth element.
 * CreateAnnotation upper-cases the name's NamespaceUri() value and picks a class: first a switch
 * for one-letter names, then a chain of Matches checks against decoded strings, with NodeInfo as
 * the fallback. GetSession walks from an event target to its document's context.
 */
using System;

internal sealed class NodeFactory3 : DocumentFactoryBase
{
	public override DomDocument CreateDocument(string namespaceUri, string qualifiedName, DocumentTypeNode doctype)
	{
		// When a doctype is given, it becomes the document's first child.
		DomDocument result = new Document8(GetHost());
		if (doctype != null)
		{
			result.AppendChild(doctype);
		}
		return result;
	}

	public override DomDocument CreateHtmlDocument(string title)
	{
		Document8 document = new Document8(GetHost());
		// The content type is set before any element is created or appended.
		DomDocument.DocumentAccessors.SetContentType(document, (string)Config2.Tokens.Token01);
		Element6 html = document.CreateElement(Config2.ActionKeys.ActionKey001.GetKey());
		document.AppendChild(html);
		Element6 head = document.CreateElement(Config2.ActionKeys.ActionKey002.GetKey());
		html.AppendChild(head);
		// With a null title the third element is left out entirely, so no empty text node is
		// added.
		if (title != null)
		{
			Element6 titleElement = document.CreateElement(Config2.ActionKeys.ActionKey003.GetKey());
			head.AppendChild(titleElement);
			TextNode5 text = document.CreateTextNode(title);
			titleElement.AppendChild(text);
		}
		// This element is appended to the root after the second element, so it follows it in child
		// order.
		Element6 body = document.CreateElement(Config2.ActionKeys.ActionKey008.GetKey());
		html.AppendChild(body);
		return document;
	}

	public override Element6 CreateAnnotation(QualifiedName name, DomDocument document)
	{
		// The comparisons below use ordinal ==, so only decoded strings already in upper case can
		// match this value.
		string tag = name.NamespaceUri().ToUpper();
		switch (tag)
		{
			case "A":
				return new AnchorElement(name, document);
			// These three letters share one generic element class, the same one the long list near
			// the end uses.
			case "B":
			case "I":
			case "U":
				return new DomElement(name, document);
			case "P":
				return new ParagraphElement2(name, document);
			case "Q":
				return new HTMLQuoteElement(name, document);
		}
		// Checks run in this order and the first hit returns. A string produced by two different
		// keys therefore always goes to the earlier class.
		if (Matches(tag, 1580393830))
		{
			return new AnchorSelector(name, document);
		}
		if (Matches(tag, 1580393844))
		{
			return new TableCaptionElement(name, document);
		}
		if (Matches(tag, 1580393788))
		{
			return new HtmlAppletElement(name, document);
		}
		if (Matches(tag, 1580393779))
		{
			return new ButtonElement(name, document);
		}
		if (Matches(tag, 1580449353))
		{
			return new CanvasElement2(name, document);
		}
		if (Matches(tag, 1580449722))
		{
			return new HtmlIFrameElement(name, document);
		}
		if (Matches(tag, 1580393926))
		{
			return new LegendElement(name, document);
		}
		if (Matches(tag, 1580449372))
		{
			return new HtmlObjectElement(name, document);
		}
		if (Matches(tag, 1580393941))
		{
			return new OptionElement(name, document);
		}
		if (Matches(tag, 1580441732))
		{
			return new ScriptElement2(name, document);
		}
		if (Matches(tag, 1580393960))
		{
			return new FormControl(name, document);
		}
		if (Matches(tag, 1580393876))
		{
			return new AreaElement(name, document);
		}
		if (Matches(tag, 1580393897))
		{
			return new MetaElement(name, document);
		}
		if (Matches(tag, 1580594415))
		{
			return new HtmlBaseElement(name, document);
		}
		if (Matches(tag, 1580393544))
		{
			return new CustomElement(name, document);
		}
		if (Matches(tag, 1580449363))
		{
			return new HtmlBodyElement(name, document);
		}
		if (Matches(tag, 1580449380))
		{
			return new FontElement(name, document);
		}
		if (Matches(tag, 1580393565))
		{
			return new FormElement2(name, document);
		}
		if (Matches(tag, 1580393558))
		{
			return new HTMLHeadElement(name, document);
		}
		if (Matches(tag, 1580393579))
		{
			return new HtmlRootElement(name, document);
		}
		if (Matches(tag, 1580393596))
		{
			return new LinkElement2(name, document);
		}
		if (Matches(tag, 1580449401))
		{
			return new HtmlBaseFontElement(name, document);
		}
		if (Matches(tag, 1580393488))
		{
			return new HtmlDataListElement(name, document);
		}
		if (Matches(tag, 1580393505))
		{
			return new HtmlFieldSetElement(name, document);
		}
		if (Matches(tag, 1580393526))
		{
			return new FrameSetElement(name, document);
		}
		if (Matches(tag, 1580393671))
		{
			return new OptGroupElement(name, document);
		}
		// Several keys can map to one class, and a match on any one of them is enough.
		if (Matches(tag, 1580393684, 1580641059))
		{
			return new HtmlTableColumnElement(name, document);
		}
		if (Matches(tag, 1580393701))
		{
			return new ExtendedElement(name, document);
		}
		if (Matches(tag, 1580393722))
		{
			return new TextAreaElement(name, document);
		}
		if (Matches(tag, 1580441755))
		{
			return new ContentPanel(name, document);
		}
		if (Matches(tag, 1580393611))
		{
			return new HtmlBreakElement(name, document);
		}
		if (Matches(tag, 1580393602))
		{
			return new HorizontalRuleElement(name, document);
		}
		if (Matches(tag, 1580449318))
		{
			return new TableRowElement(name, document);
		}
		if (Matches(tag, 1580442405))
		{
			return new HtmlDListElement(name, document);
		}
		if (Matches(tag, 1580442574))
		{
			return new OrderedListElement(name, document);
		}
		if (Matches(tag, 1580442423))
		{
			return new HtmlUListElement(name, document);
		}
		// Six distinct keys all produce the same heading class.
		if (Matches(tag, 1580449337, 1580443375, 1580393621, 1580393644, 1580393639, 1580393662))
		{
			return new HtmlHeadingElement(name, document);
		}
		if (Matches(tag, 1580442428))
		{
			return new ListItemElement(name, document);
		}
		// Two keys share the table cell class.
		if (Matches(tag, 1580449327, 1580449300))
		{
			return new TableCellElement2(name, document);
		}
		if (Matches(tag, 1580394312))
		{
			return new DirectoryElement(name, document);
		}
		if (Matches(tag, 1580441842))
		{
			return new DivElement2(name, document);
		}
		if (Matches(tag, 1580394306, 1580394350))
		{
			return new HtmlModElement(name, document);
		}
		if (Matches(tag, 1580449294))
		{
			return new HtmlImageElement(name, document);
		}
		if (Matches(tag, 1580394336))
		{
			return new MapElement(name, document);
		}
		if (Matches(tag, 1580394362))
		{
			return new Frame(name, document);
		}
		if (Matches(tag, 1580394276))
		{
			return new HTMLFrameElement(name, document);
		}
		if (Matches(tag, 1580394296))
		{
			return new HtmlInputElement(name, document);
		}
		if (Matches(tag, 1580394444))
		{
			return new HTMLLabelElement(name, document);
		}
		if (Matches(tag, 1580394432))
		{
			return new HtmlParamElement(name, document);
		}
		if (Matches(tag, 1580449280))
		{
			return new HtmlTableElement(name, document);
		}
		if (Matches(tag, 1580394452))
		{
			return new StyleElement(name, document);
		}
		// Three keys share the table section class.
		if (Matches(tag, 1580451259, 1580394472, 1580394492))
		{
			return new TableSectionElement(name, document);
		}
		if (Matches(tag, 1580442297))
		{
			return new HTMLEmbedElement(name, document);
		}
		if (Matches(tag, 1580394480))
		{
			return new TitleElement(name, document);
		}
		if (Matches(tag, 1580394372))
		{
			return new VideoElement(name, document);
		}
		if (Matches(tag, 1580394412))
		{
			return new AudioElement(name, document);
		}
		if (Matches(tag, 1580393738, 1580393752, 1580393774, 1580393983, 1580393970, 1580393857,
			1580393890, 1580393911, 1580393585, 1580393482, 1580393503, 1580441851,
			1580393649, 1580441815, 1580394324, 1580394252, 1580394246, 1580394264,
			1580394258, 1580394392, 1580394400, 1580394419))
		{
			return new DomElement(name, document);
		}
		// Any name not caught by the switch or by any check becomes a NodeInfo.
		return new NodeInfo(name, document);
	}

	/// <summary>
	/// Decodes each key through StringDecoder2 on every call and stops at the first equal string.
	/// With no keys it returns false.
	/// </summary>
	private static bool Matches(string tag, params int[] keys)
	{
		foreach (int key in keys)
		{
			if (tag == StringDecoder2.GetString(key))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Resolves the session from a node, a MediaQuery, or otherwise a window host.
	/// </summary>
	private static DocumentSession2 GetSession(EventTarget target)
	{
		Node4 node = target as Node4;
		MediaQuery query = target as MediaQuery;
		DomDocument document;
		if (node != null)
		{
			// Node type 9 is the DOM document node, which is its own document. All other nodes use
			// OwnerDocument.
			document = node.NodeType != 9 ? node.OwnerDocument : (DomDocument)node;
		}
		else
		{
			// A target that is neither a Node4 nor a MediaQuery must implement IWindowHost2, or
			// this cast throws InvalidCastException.
			document = query == null ? ((IWindowHost2)target).Document2 : query.Document;
		}
		// Context is cast to DocumentSession2, so a document holding any other context type throws
		// here.
		return (DocumentSession2)document.Context;
	}
}
