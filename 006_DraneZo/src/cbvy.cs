/*
 * Decodes ASCII hexadecimal stream data into bytes, holds a pair of strings that visitors see as
 * trivia, and renders a document tree to text. The decoder reads two hex digits at a time from the
 * start of the input, skipping whitespace and stopping at '>' or at end of stream. The writer
 * walks the document depth first and calls the scope's engine with Enter before and Exit after
 * each node. For most nodes it also calls Visit in between, so the engine can emit text at each
 * step.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using DraneZo;

internal sealed class HexStreamDecoder : IStreamFilter2
{
	public ObjectKind3 CreateContext()
	{
		return ObjectKind3.AsciiHex;
	}

	public void Transform(Stream input, Stream output, int length, params object[] parameters)
	{
		// Both streams are rewound, so decoding always starts at position 0 of the input and
		// overwrites the output from its start.
		input.Seek(0L, SeekOrigin.Begin);
		output.Seek(0L, SeekOrigin.Begin);
		try
		{
			StringBuilder pair = new StringBuilder(2);
			bool finished = false;
			while (!finished)
			{
				int value = input.ReadByte();
				if (value == -1)
				{
					break;
				}
				char high = (char)value;
				// A '>' in the high-digit position ends the data, so a '>' with no digit before it
				// is never parsed.
				if (high == '>')
				{
					break;
				}
				if (PdfUtility.IsWhitespace(high))
				{
					continue;
				}
				// Whitespace between the two digits of a pair is skipped as well, so "4 F" decodes
				// like "4F".
				char low;
				do
				{
					value = input.ReadByte();
				}
				while (value != -1 && PdfUtility.IsWhitespace((char)value));
				if (value != -1)
				{
					low = (char)value;
				}
				else
				{
					// An odd digit count is padded with a trailing '0', so a lone "A" at end of
					// stream yields 0xA0 and stops the loop.
					low = '0';
					finished = true;
				}
				// The same padding applies when the closing '>' follows a lone digit: "7>" gives
				// 0x70.
				if (low == '>')
				{
					low = '0';
					finished = true;
				}
				pair.Append(high);
				pair.Append(low);
				try
				{
					// Non-hex characters fail to parse here.
					byte decoded = byte.Parse(pair.ToString(), NumberStyles.HexNumber);
					output.WriteByte(decoded);
					pair.Clear();
				}
				catch (Exception ex)
				{
					// The failing pair is appended to the message. This plain Exception is not a
					// SystemException, so the outer handler lets it pass unchanged.
					throw new Exception(ex.Message + StringDecoder2.GetString(1580706615) + pair.ToString());
				}
			}
		}
		catch (SystemException)
		{
			// Stream errors such as IOException are SystemExceptions, so they surface as a
			// PdfException with a fixed message.
			throw new PdfException(StringDecoder2.GetString(1581141195));
		}
	}

	public bool IsReversible()
	{
		return false;
	}
}

[Serializable]
internal sealed class TextPair2 : TypeNode
{
	private string first;

	private string second;

	/// <summary>
	/// With this constructor alone, second stays null; the two-argument constructor chains here
	/// first.
	/// </summary>
	public TextPair2(string first)
	{
		SetFirst(first);
	}

	public TextPair2(string first, string second)
		: this(first)
	{
		SetSecond(second);
	}

	public string GetFirst()
	{
		return first;
	}

	public void SetFirst(string value)
	{
		first = value;
	}

	public string GetSecond()
	{
		return second;
	}

	public void SetSecond(string value)
	{
		second = value;
	}

	[DebuggerStepThrough]
	public override void Accept(IElementVisitor visitor)
	{
		// Double dispatch: visitors receive this pair through their trivia hook.
		visitor.VisitTrivia(this);
	}
}

internal sealed class DocumentWriter3
{
	/// <summary>
	/// Uses default options, so the newline comes from a fresh ValueHolder21's label.
	/// </summary>
	public static string ToText(Document3 document)
	{
		return ToText(document, new ValueHolder21());
	}

	public static string ToText(Document3 document, ValueHolder21 options)
	{
		using (StringWriter writer = new StringWriter())
		{
			// This is set before any output, so every line break the engine writes uses the
			// options' newline string.
			writer.NewLine = options.GetLabel();
			new DocumentWriter3().Write(document, writer, options, OutputMode2.Default);
			// The text is read before the using block disposes the writer.
			return writer.GetStringBuilder().ToString();
		}
	}

	public void Write(Document3 document, TextWriter writer, OutputMode2 mode)
	{
		Write(document, writer, new ValueHolder21(), mode);
	}

	public void Write(Document3 document, TextWriter writer, ValueHolder21 options, OutputMode2 mode)
	{
		// The scope is disposed once the whole document has been written, even if writing throws.
		using (ExecutionScope scope = new ExecutionScope(writer, options, mode))
		{
			Write(document, scope);
		}
	}

	private void Write(Document3 document, ExecutionScope scope)
	{
		// The engine sees this order: Enter, then Visit for the document itself, then its
		// read-only view, then Exit.
		scope.GetEngine().Enter(document, scope);
		scope.GetEngine().Visit(document, scope);
		Write(document.AsReadOnlyView(), scope);
		scope.GetEngine().Exit(document, scope);
	}

	private void Write(IList<ResultFilter> filters, ExecutionScope scope)
	{
		// EnterChildren and ExitChildren bracket the whole list, even when it is empty.
		scope.GetEngine().EnterChildren(filters, scope);
		foreach (ResultFilter filter in filters)
		{
			Write(filter, scope);
		}
		scope.GetEngine().ExitChildren(filters, scope);
	}

	private void Write(ResultFilter filter, ExecutionScope scope)
	{
		// Each handler is written as body, then the filter's named items when its context is a
		// NamedItemSet, then head. The context check is repeated for every handler, so the named
		// items are written once per handler.
		foreach (IHandler handler in filter.ToReadOnlyList())
		{
			scope.GetEngine().Enter(handler, scope);
			Write(handler.GetBody(), scope);
			if (filter.GetContext() is NamedItemSet namedItems)
			{
				Write(namedItems, scope);
			}
			Write(handler.GetHead(), scope);
			scope.GetEngine().Exit(handler, scope);
		}
	}

	private void Write(NamedItemSet items, ExecutionScope scope)
	{
		scope.GetEngine().Enter(items, scope);
		scope.GetEngine().Visit(items, scope);
		scope.GetEngine().Exit(items, scope);
	}

	private void Write(IIdentityProvider provider, ExecutionScope scope)
	{
		scope.GetEngine().Enter(provider, scope);
		scope.GetEngine().Visit(provider, scope);
		scope.GetEngine().Exit(provider, scope);
	}

	private void Write(IFormatOptions formatOptions, ExecutionScope scope)
	{
		scope.GetEngine().Enter(formatOptions, scope);
		scope.GetEngine().Visit(formatOptions, scope);
		Write(formatOptions.GetContent(), scope);
		scope.GetEngine().Exit(formatOptions, scope);
	}

	private void Write(ContentWrapper2 content, ExecutionScope scope)
	{
		scope.GetEngine().Enter(content, scope);
		// Content nodes get WriteNode instead of Visit between Enter and Exit.
		scope.GetEngine().WriteNode(content, scope);
		scope.GetEngine().Exit(content, scope);
	}
}
