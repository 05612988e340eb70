/*
 * Writes document nodes, elements and CSS declarations as text to a TextWriter. Each Serialize
 * method wraps its Write counterpart around a StringWriter over a new StringBuilder, so both paths
 * emit the same text. WriteElement dispatches on the node's runtime type: component values go to
 * WriteNode, and elements get an opening tag with attributes, then content and a closing form
 * chosen by element type. The options decide letter case, tab indentation and line breaks. Unquote
 * and Quote strip or add one pair of quote characters.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text;
using GalnoRas.Editor.HtmlCss.Resources.Images.Vector;
using GalnoRas.Editor.HtmlCss.Serialization;

internal static class MarkupWriter
{
	#region Methods


	#region Private Static Methods
	/// <summary>
	/// LowerCase passes the name through unchanged. Any TextCase outside these three cases throws.
	/// </summary>
	private static string ConvertToSuitableCase(string value, TextCase context)
	{
		switch (context)
		{
		case TextCase.LowerCase:
			return value;
		case TextCase.UpperCase:
			return value.ToUpperInvariant();
		case TextCase.FirstLetterUpperCase:
			return StringHelpers.NormalizeCase(value);
		default:
			throw new InvalidEnumArgumentException("context", (int)(byte)context, context.GetType());
		}
	}

	private static string GetSerializedComponentValue(NamedCssValue componentValue)
	{
		string result;

		// A TextElement writes its raw text, and a null text writes nothing. A NamedItem is
		// wrapped in comment markers, so text "x" gives "<!--x-->". Any other type throws.
		if ((object)componentValue is TextElement)
		{
			TextElement text = (TextElement)(object)componentValue;
			result = text.GetText2() == null ? string.Empty : text.GetText2();
		} else if ((object)componentValue is NamedItem)
		{
			NamedItem named = (NamedItem)(object)componentValue;
			result = string.Format("{0}{1}{2}", "<!--", named.Text() == null ? string.Empty : named.Text(), "-->");
		} else
		{
			throw new InvalidOperationException("Unsupported component value : " + componentValue.GetType().FullName + ".");
		}

		return result;
	}
	#endregion


	#region Internal Static Methods

	internal static StringBuilder SerializeNode(NamedCssValue componentValue, bool flags)
	{
		if (componentValue == null)
		{
			throw new ArgumentNullException("componentValue");
		}

		StringBuilder result = new StringBuilder();
		StringWriter stringWriter = new StringWriter(result);
		try
		{
			WriteNode(componentValue, flags, stringWriter);
		} finally
		{
			// Disposing the StringWriter does not clear the StringBuilder, so the returned builder
			// still holds the written text.
			stringWriter.Dispose();
		}
		return result;
	}

	internal static void WriteNode(NamedCssValue componentValue, bool flags, TextWriter output)
	{
		if (componentValue == null)
		{
			throw new ArgumentNullException("componentValue");
		}

		string serializedValue = GetSerializedComponentValue(componentValue);
		if (!flags)
		{
			output.Write(serializedValue);
			return;
		}
		// Indents one tab per level below depth 1, so depth 3 gives two tabs. Each indented node
		// ends with a line break.
		byte indentLevel = (byte)(componentValue.GetDepth() - 1);
		string tabbing = new string('\t', (int)indentLevel);
		output.Write(tabbing);
		output.Write(serializedValue);
		output.WriteLine();
	}

	internal static StringBuilder SerializeElement(NodeWrapper rule, ISerializationOptions context)
	{
		StringBuilder result = new StringBuilder();
		StringWriter stringWriter = new StringWriter(result);
		try
		{
			WriteElement(rule, context, stringWriter);
		} finally
		{
			stringWriter.Dispose();
		}
		return result;
	}

	internal static void WriteElement(NodeWrapper rule, ISerializationOptions context, TextWriter output)
	{
		if (rule == null)
		{
			throw new ArgumentNullException("rule");
		}

		if (context == null)
		{
			throw new ArgumentNullException("context");
		}

		if (output == null)
		{
			throw new ArgumentNullException("output");
		}

		// Component values have no tag, so they go to WriteNode, with IsMinified as its
		// indentation flag.
		if ((object)rule is NamedCssValue)
		{
			WriteNode((NamedCssValue)(object)rule, context.IsMinified(), output);
			return;
		}

		HtmlNode element = (HtmlNode)(object)rule;
		string name = ConvertToSuitableCase(element.GetTagName(), context.GetTextCase());
		byte indentLevel = (byte)(element.GetDepth() - 1);
		string tabbing = new string('\t', (int)indentLevel);
		// When IsMinified is true, the tag is preceded by depth-minus-one tabs and, at the end of
		// the method, followed by a line break.
		if (context.IsMinified())
		{
			output.Write(tabbing);
		}

		// In Embedded output, an SVG image writes its XmlContent in place of any tag, attributes
		// or closing tag, keeping the same tabs and line break.
		if ((object)element is ImageElement2 && (object)((ImageElement2)(object)element).GetResource() is SvgImage && context.GetOutputMode() == OutputMode.Embedded)
		{
			output.Write(((SvgImage)(object)((ImageElement2)(object)element).GetResource()).XmlContent);
			if (context.IsMinified())
			{
				output.WriteLine();
			}
			return;
		}

		output.Write('<');
		output.Write(name);
		if (element.GetAttributes().HasItems())
		{
			output.Write(' ');
			element.GetAttributes().SerializeTo(context, output);
		}

		// These type tests run in this order, and the first match decides how the element is
		// closed.
		if ((object)element is MetaElement3)
		{
			MetaElement3 meta = (MetaElement3)(object)element;
			output.Write('>');
			if (context.IsMinified())
			{
				output.WriteLine();
			}
			if (meta.GetText() != null)
			{
				output.Write(meta.GetText());
			}
			if (context.IsMinified())
			{
				output.WriteLine();
				output.Write(tabbing);
			}
			output.Write("</");
			output.Write(name);
			output.Write('>');
		} else if ((object)element is StringContentElement)
		{
			StringContentElement content = (StringContentElement)(object)element;
			output.Write('>');
			string text = content.GetText();
			// Blank text is left out, so such an element is written as an empty pair of tags.
			if (!StringHelpers.IsBlank(text))
			{
				output.Write(text);
			}
			output.Write("</");
			output.Write(name);
			output.Write('>');
		} else if ((object)element is StyleBase)
		{
			output.Write("/>");
		} else if ((object)element is Element3)
		{
			Element3 container = (Element3)(object)element;
			output.Write('>');
			if (context.IsMinified())
			{
				// With IsMinified, the line break after '>' is skipped only when the single child
				// is a TextElement, which then stays inline. For example, a depth-2 element p
				// whose only child is the text "Hi" writes a tab, then "<p>Hi</p>", then a line
				// break.
				if (container.ChildCount() > 1 || container.ChildCount() == 1 && !((object)container.FirstChild() is TextElement))
				{
					output.WriteLine();
				}
			}

			bool inlineText = false;
			if (container.HasChildNodes())
			{
				if (context.IsMinified() && container.ChildCount() == 1 && (object)container.FirstChild() is TextElement)
				{
					WriteNode((NamedCssValue)(TextElement)(object)container.FirstChild(), false, output);
					inlineText = true;
				} else
				{
					foreach (NodeWrapper child in container.ChildNodes())
					{
						child.SerializeTo(context, output);
					}
				}
			}

			// Indents the closing tag to match the opening one only when the content went on
			// separate lines.
			if (context.IsMinified() && !inlineText)
			{
				output.Write(tabbing);
			}
			output.Write("</");
			output.Write(name);
			output.Write('>');
		}

		if (context.IsMinified())
		{
			output.WriteLine();
		}
	}

	internal static string SerializeAttribute(string name, string value, ISerializationOptions flags)
	{
		StringBuilder result = new StringBuilder();
		StringWriter stringWriter = new StringWriter(result);
		try
		{
			WriteAttribute(name, value, flags, stringWriter);
		} finally
		{
			stringWriter.Dispose();
		}
		return result.ToString();
	}

	internal static void WriteAttribute(string name, string value, ISerializationOptions flags, TextWriter output)
	{
		if (StringHelpers.IsBlank(name))
		{
			throw new ArgumentException("The name cannot be blank.", "name");
		}

		// Writes "name:value;" with no spaces. With IsPrettyPrint it adds a leading tab and a
		// trailing line break, as in a tab, "box-sizing:border-box;", then a newline.
		if (flags.IsPrettyPrint())
		{
			output.Write('\t');
		}
		output.Write(name);
		output.Write(":");
		output.Write(value);
		output.Write(";");
		if (flags.IsPrettyPrint())
		{
			output.WriteLine();
		}
	}

	internal static string Unquote(string value)
	{
		if (StringHelpers.IsBlank(value))
		{
			return value;
		}
		// Only a matching pair is removed, so 'a' gives a, while 'a" is left unchanged. A lone
		// quote character matches itself at both ends, and Math.Max keeps the length at 0, so the
		// result is an empty string.
		if (value[0] == '"' && value[value.Length - 1] == '"' || value[0] == '\'' && value[value.Length - 1] == '\'')
		{
			return value.Substring(1, Math.Max(0, value.Length - 2));
		}
		return value;
	}

	internal static string Quote(string value, QuoteType quoteType)
	{
		if (string.IsNullOrEmpty(value))
		{
			throw new ArgumentException("The value cannot be empty.", "value");
		}
		// The QuoteType value is the quote character's code, so that same character is written
		// before and after the value.
		if (!Enum.IsDefined(typeof(QuoteType), quoteType))
		{
			throw new InvalidEnumArgumentException("quoteType", (int)quoteType, typeof(QuoteType));
		}

		return string.Concat(((char)(int)quoteType).ToString(), value, ((char)(int)quoteType).ToString());
	}
	#endregion
	#endregion
}
