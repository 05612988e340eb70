/*
 * Turns a markup string into layout operators. The string is parsed, one named root element is
 * found, and its tree is walked recursively while a text style is passed down. A few recognised
 * element names can refine the style from an attribute, switch on italic or bold, or emit a fixed
 * string. Text and whitespace nodes are split at line breaks and fed to the layout. GetOperators
 * is called afterwards to collect what the layout built.
 */
using System.Collections.Generic;
using System.Xml;
using DraneZo;

internal sealed class XmlOperatorBuilder
{
	internal XmlOperatorBuilder(DocumentContext a, Rectangle b, bool c, IDocumentNodeMap d, Rectangle e, double f)
	{
		this.layout = new TextLineLayout2(a, b, c, d, e, f);
	}

	/// <summary>
	/// Each CR or LF flushes the pending text and adds the same fixed string, so a CRLF pair adds
	/// it twice. For example, "ab\r\ncd" adds ab, the string, the string again, then cd.
	/// </summary>
	private void AddLines(string p, TextLineLayout2.TextStyle g)
	{
		string text = string.Empty;
		foreach (char c in p)
		{
			if (c == '\n' || c == '\r')
			{
				if (text != string.Empty)
				{
					this.layout.AddText(text, g);
				}
				this.layout.AddText(StringDecoder2.GetString(1580706464), g);
				text = string.Empty;
			}
			else
			{
				text += c;
			}
		}
		if (text != string.Empty)
		{
			this.layout.AddText(text, g);
		}
	}

	private void ProcessBody(XmlNode p, TextLineLayout2.TextStyle g)
	{
		if (p.Attributes[StringDecoder2.GetString(1580698838)] != null)
		{
			string p2 = p.Attributes[StringDecoder2.GetString(1580698838)].InnerText;
			g = g.WithProperties(p2);
		}
		foreach (XmlNode child in p.ChildNodes)
		{
			this.ProcessNode(child, g);
		}
	}

	private void ProcessParagraph(XmlNode p, TextLineLayout2.TextStyle g)
	{
		if (p.Attributes[StringDecoder2.GetString(1580698838)] != null)
		{
			string p2 = p.Attributes[StringDecoder2.GetString(1580698838)].InnerText;
			g = g.WithProperties(p2);
		}
		foreach (XmlNode child in p.ChildNodes)
		{
			this.ProcessNode(child, g);
		}
	}

	private void ProcessSpan(XmlNode p, TextLineLayout2.TextStyle g)
	{
		if (p.Attributes[StringDecoder2.GetString(1580698838)] != null)
		{
			string p2 = p.Attributes[StringDecoder2.GetString(1580698838)].InnerText;
			g = g.WithProperties(p2);
		}
		foreach (XmlNode child in p.ChildNodes)
		{
			this.ProcessNode(child, g);
		}
	}

	private void ProcessNode(XmlNode p, TextLineLayout2.TextStyle g)
	{
		if (p.NodeType == XmlNodeType.Text || p.NodeType == XmlNodeType.Whitespace)
		{
			this.AddLines(p.InnerText, g);
			return;
		}
		if (p.NodeType != XmlNodeType.Element)
		{
			return;
		}
		string name = p.Name;
		if (name == StringDecoder2.GetString(1580716535))
		{
			this.ProcessParagraph(p, g);
			return;
		}
		if (name == StringDecoder2.GetString(1580694163))
		{
			this.ProcessSpan(p, g);
			return;
		}
		if (name == StringDecoder2.GetString(1580716514))
		{
			this.ProcessBody(p, g);
			return;
		}
		// Cloning before setting italic or bold keeps the change inside this subtree and leaves
		// the caller's style object unchanged.
		if (name == StringDecoder2.GetString(1580674416))
		{
			g = (TextLineLayout2.TextStyle)g.Clone();
			g.SetItalic(true);
			this.ProcessSpan(p, g);
			return;
		}
		if (name == StringDecoder2.GetString(1580711592))
		{
			g = (TextLineLayout2.TextStyle)g.Clone();
			g.SetBold(true);
			this.ProcessSpan(p, g);
			return;
		}
		if (name == StringDecoder2.GetString(1580726288))
		{
			this.AddLines(StringDecoder2.GetString(1580706464), g);
			return;
		}
		// Unrecognised elements get no styling, but their children are still walked.
		foreach (XmlNode child in p)
		{
			this.ProcessNode(child, g);
		}
	}

	internal void ProcessNode(string p, string q)
	{
		XmlDocument xmlDocument = new XmlDocument
		{
			PreserveWhitespace = true,
			XmlResolver = null
		};
		// A null XmlResolver means external resources are not fetched, and PreserveWhitespace
		// keeps whitespace nodes for AddLines. LoadXml throws on malformed input.
		xmlDocument.LoadXml(p);
		// The indexer yields null when no such element exists, so that input produces no
		// operators.
		XmlNode xmlNode = xmlDocument.GetElementsByTagName(StringDecoder2.GetString(1580716514))[0];
		if (xmlNode != null)
		{
			TextLineLayout2.TextStyle p2 = string.IsNullOrEmpty(q) ? new TextLineLayout2.TextStyle() : new TextLineLayout2.TextStyle(q);
			this.ProcessNode(xmlNode, p2);
		}
	}

	internal List<Operator> GetOperators()
	{
		return this.layout.BuildOperators();
	}

	private readonly TextLineLayout2 layout;
}
