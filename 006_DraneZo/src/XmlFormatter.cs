/*
 * Turns an XML string into flat markup: each text run becomes one segment that carries the
 * name:value declarations in effect for it, merged from an attribute on its element and on every
 * ancestor. FormatXml parses the input, CollectSegments walks the tree depth-first in document
 * order and passes the merged style down, and BuildMarkup writes the segments between a fixed
 * prefix and suffix. Input that fails to parse comes back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

internal sealed class XmlFormatter
{
	internal static string FormatXml(string xml)
	{
		global::System.Collections.Generic.List<XmlFormatter.TextSegment2> segments;
		string result;
		// Null or empty input gives an empty string; other exceptions than XmlException propagate.
		if (string.IsNullOrEmpty(xml))
		{
			return string.Empty;
		}
		try
		{
			global::System.Xml.XmlDocument document = new global::System.Xml.XmlDocument
			{
				// Preserving whitespace makes whitespace-only nodes into segments too. A null
				// resolver stops external resources from being resolved during the load.
				PreserveWhitespace = true,
				XmlResolver = null
			};
			document.LoadXml(xml);
			segments = new global::System.Collections.Generic.List<XmlFormatter.TextSegment2>();
			global::System.Xml.XmlElement root = document.DocumentElement;
			XmlFormatter.CollectSegments(root, new global::System.Collections.Generic.Dictionary<string, string>(), segments);
			result = XmlFormatter.BuildMarkup(segments);
		}
		catch (global::System.Xml.XmlException)
		{
			result = xml;
		}
		return result;
	}

	private static void CollectSegments(global::System.Xml.XmlElement element, global::System.Collections.Generic.Dictionary<string, string> inheritedStyle, global::System.Collections.Generic.List<XmlFormatter.TextSegment2> segments)
	{
		// Nearer declarations win. Comments and other nodes that are neither text nor elements are
		// skipped. All segments of one element share one dictionary instance.
		global::System.Collections.Generic.Dictionary<string, string> style = XmlFormatter.MergeStyles(inheritedStyle, XmlFormatter.ParseStyle(element));
		foreach (global::System.Xml.XmlNode node in element.ChildNodes)
		{
			if (node is global::System.Xml.XmlText || node is global::System.Xml.XmlWhitespace || node is global::System.Xml.XmlCDataSection)
			{
				string text = node.InnerText;
				if (string.IsNullOrEmpty(text))
				{
					continue;
				}
				XmlFormatter.TextSegment2 segment = new XmlFormatter.TextSegment2
				{
					Text = text,
					Style = style
				};
				segments.Add(segment);
				continue;
			}
			global::System.Xml.XmlElement child = node as global::System.Xml.XmlElement;
			if (child != null)
			{
				XmlFormatter.CollectSegments(child, style, segments);
			}
		}
	}

	/// <summary>
	/// Empty-valued declarations are omitted, but the attribute is still written when the
	/// dictionary has entries. Quotes become &amp;quot; after Escape. An empty list yields only the
	/// prefix and suffix.
	/// </summary>
	private static string BuildMarkup(System.Collections.Generic.List<XmlFormatter.TextSegment2> segments)
	{
		global::System.Text.StringBuilder builder = new global::System.Text.StringBuilder(StringDecoder2.GetString(1581163686));
		builder.Append(StringDecoder2.GetString(1581164373));
		builder.Append(StringDecoder2.GetString(1581164295));
		foreach (XmlFormatter.TextSegment2 segment in segments)
		{
			builder.Append(StringDecoder2.GetString(1581164313));
			if (segment.Style != null && segment.Style.Count > 0)
			{
				builder.Append(StringDecoder2.GetString(1580690304));
				foreach (global::System.Collections.Generic.KeyValuePair<string, string> entry in segment.Style)
				{
					if (!string.IsNullOrEmpty(entry.Value))
					{
						builder.Append(XmlFormatter.Escape(entry.Key).Replace("\"", "&quot;")).Append(':').Append(XmlFormatter.Escape(entry.Value).Replace("\"", "&quot;")).Append(';');
					}
				}
				builder.Append('"');
			}
			builder.Append('>').Append(XmlFormatter.Escape(segment.Text)).Append(StringDecoder2.GetString(1581163928));
		}
		builder.Append(StringDecoder2.GetString(1581205121));
		return builder.ToString();
	}

	/// <summary>
	/// The four replacements run in sequence, each on the previous result, so their order matters.
	/// </summary>
	private static string Escape(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return string.Empty;
		}
		string escaped = text.Replace(StringDecoder2.GetString(1580707030), StringDecoder2.GetString(1580669167)).Replace(StringDecoder2.GetString(1580706448), StringDecoder2.GetString(1580669155)).Replace(StringDecoder2.GetString(1580706472), StringDecoder2.GetString(1580669172)).Replace(StringDecoder2.GetString(1580700880), StringDecoder2.GetString(1580633887));
		return escaped;
	}

	/// <summary>
	/// Each declaration is split at its first ':' only and trimmed: 'color: red; ;font:a:b' yields
	/// color=red and font=a:b, and ' ' is dropped because it has no colon. A repeated name keeps
	/// its last value.
	/// </summary>
	private static global::System.Collections.Generic.Dictionary<string, string> ParseStyle(System.Xml.XmlElement element)
	{
		global::System.Collections.Generic.Dictionary<string, string> style = new global::System.Collections.Generic.Dictionary<string, string>();
		string attribute = element.GetAttribute(StringDecoder2.GetString(1580698838));
		if (!string.IsNullOrEmpty(attribute))
		{
			foreach (string declaration in attribute.Split(new char[1] { ';' }, global::System.StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = declaration.Split(new char[1] { ':' }, 2);
				if (parts.Length == 2)
				{
					string name = parts[0].Trim();
					string value = parts[1].Trim();
					if (!string.IsNullOrEmpty(name))
					{
						style[name] = value;
					}
				}
			}
		}
		return style;
	}

	/// <summary>
	/// A new dictionary leaves the parent's untouched: {color:red, size:2} merged with {color:blue}
	/// gives {color:blue, size:2}.
	/// </summary>
	private static global::System.Collections.Generic.Dictionary<string, string> MergeStyles(System.Collections.Generic.Dictionary<string, string> inherited, System.Collections.Generic.Dictionary<string, string> own)
	{
		global::System.Collections.Generic.Dictionary<string, string> merged = new global::System.Collections.Generic.Dictionary<string, string>();
		if (inherited != null)
		{
			foreach (global::System.Collections.Generic.KeyValuePair<string, string> entry in inherited)
			{
				merged[entry.Key] = entry.Value;
			}
		}
		if (own != null)
		{
			foreach (global::System.Collections.Generic.KeyValuePair<string, string> entry in own)
			{
				merged[entry.Key] = entry.Value;
			}
		}
		return merged;
	}

	private struct TextSegment2
	{
		public string Text;

		public global::System.Collections.Generic.Dictionary<string, string> Style;
	}
}
