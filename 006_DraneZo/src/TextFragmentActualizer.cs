/*
 * Holds three node types. IndentedTextNode joins its children's written text into segments,
 * turning leading indentation into tab padding and dropping blank edge segments. NewLineScanner
 * consumes one newline sequence at the cursor and installs a newline processor for the consumed
 * range. StatefulRecord reads and writes a flag byte followed by an optional data block.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Text)]
internal sealed class IndentedTextNode : BindableNode
{
	private readonly int textIndent;

	private IndentedTextNode(Exporter doc, int indent) : base(doc)
	{
		this.textIndent = indent;
	}

	internal override string Label()
	{
		return StringDecoder2.GetString(1580268733);
	}

	internal static IndentedTextNode Create(Exporter doc)
	{
		return CreateIndented(doc, 0);
	}
	internal static IndentedTextNode CreateIndented(Exporter doc, int indent)
	{
		return new IndentedTextNode(doc, indent);
	}
	public override void Accept(NodeVisitor7 visitor)
	{
		visitor.Visit(this);
	}

	/// <summary>
	/// Each outer pass builds one segment. Leading VisitableElements add only tab padding, later
	/// children write themselves, and a TextOperatorBase ends the segment after it has been
	/// written.
	/// </summary>
	public string GetTrimmedText()
	{
		List<string> vals = new List<string>();
		TreeNode18 el = this.FirstChild();

		while (el != null)
		{
			bool beginText = true;
			using (StringWriter buf = new StringWriter())
			{
				while (el != null)
				{
					VisitableElement symbol = el as VisitableElement;
					if (beginText && symbol != null)
					{
						// Padding is written only when the combined indent exceeds 4. An indent of
						// 3 with textIndent 2 gives 5 and is padded, while 4 with textIndent 0
						// writes nothing.
						if (TextExtensions3.MeasureIndent(symbol) + this.textIndent > 4)
						{
							string text = TextExtensions3.GetTabPadding(symbol, this.textIndent);
							buf.Write(text);
						}
					}
					else
					{
						beginText = false;
						el.WriteTo(buf);
						if (el is TextOperatorBase)
						{
							break;
						}
					}
					el = el.NextSibling();
				}
				vals.Add(buf.ToString());
			}
			// After a break, el still points at the operator that was already written, so it is
			// stepped past here.
			if (el != null)
			{
				el = el.NextSibling();
			}
		}
		// Only blank segments at the start and end are removed, so ["", " ", "a", ""] yields "a".
		// Blank segments in the middle are kept.
		while (vals.Count != 0 && (vals[0].Length == 0 || StringSlices.IsBlank(vals[0])))
		{
			vals.RemoveAt(0);
		}
		while (vals.Count != 0 && (vals.Last().Length == 0 || StringSlices.IsBlank(vals.Last())))
		{
			vals.RemoveAt(vals.Count - 1);
		}
		return string.Join(string.Empty, vals.ToArray());
	}
}

internal sealed class NewLineScanner : RenderNode
{
	public override bool IsNewLine(ParseContext2 vis)
	{
		vis.GetCursor().Mark(false);
		char c = vis.GetCursor().PeekChar();
		return c == '\n' || c == '\r';
	}

	public override StatusKey ScanNewLine(ParseContext2 vis)
	{
		TextCursor input = vis.GetCursor();
		int start = input.GetPosition();
		IndexRange crlf = default(IndexRange);
		int actualLength;
		char c = input.NextChar();
		if (c == '\n')
		{
			actualLength = input.GetPosition();
			crlf = new IndexRange(start, actualLength - start);
		}
		else if (c == '\r')
		{
			// A \r followed by \n is consumed as one two-character newline. A lone \r or \n gives
			// a range of length one.
			if (input.PeekChar() == '\n')
			{
				input.Advance();
			}
			actualLength = input.GetPosition();
			crlf = new IndexRange(start, actualLength - start);
		}

		vis.SetProcessor((RenderProcessorBase)vis.GetFactory().CreateNewLine(vis.GetSource(), crlf));

		return StatusKey.Success;
	}
}

internal sealed class StatefulRecord : BinaryRecord10
{
	private bool flag;
	private DataBlock3 payload;
	internal bool Flag()
	{
		return flag;
	}
	internal void Flag(bool value)
	{
		flag = value;
	}
	internal DataBlock3 Payload()
	{
		return payload;
	}
	internal void Payload(DataBlock3 value)
	{
		payload = value;
	}

	protected override void ReadContent(BinaryReader stream)
	{
		// Any byte other than 1 reads as false.
		Flag(stream.ReadByte() == 1);
		// The payload is read only when the stream matches the data-block header; otherwise the
		// current payload is left as it is.
		if (RecordFilter.Matches(DataBlock3.CreateHeader(), stream))
		{
			Payload(new DataBlock3());
			Payload().ReadFrom(stream);
		}
	}

	protected override void WriteContent(BinaryWriter writer)
	{
		writer.Write((byte)((Flag() != false ? 1 : 0)));
		if (Payload() != null)
		{
			Payload().WriteTo(writer);
		}
	}
}
