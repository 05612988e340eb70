/*
 * An inline node that refers to a range of a shared text buffer instead of copying the text.
 * WriteChildren writes that range verbatim, BuildText returns it with backslash escapes resolved,
 * and Accept sends visitors to VisitScript.
 */
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Scope(ElementKind.Inline)]
internal class FormulaNode : RenderProcessorBase
{
	private readonly TextBuffer source;

	private IndexRange range;

	protected FormulaNode(Exporter exporter, TextBuffer source, IndexRange range)
		: base(exporter)
	{
		this.source = source;
		SetRange(range);
	}

	internal override string GetNodeName()
	{
		return "$pdfContentEditor";
	}

	public virtual TextBuffer GetSource()
	{
		return source;
	}

	public virtual IndexRange GetSettings()
	{
		return range;
	}

	private void SetRange(IndexRange value)
	{
		range = value;
	}

	/// <summary>
	/// Reads characters until NextChar returns '\0'. A backslash is dropped only when
	/// CharClass.half accepts the character after it; otherwise both are kept. A backslash at the
	/// very end stops the loop.
	/// </summary>
	public string BuildText()
	{
		// The range length is enough capacity, since the output is never longer than the input.
		StringBuilder stringBuilder = new StringBuilder(GetSettings().GetLength());
		// Only the slice and the cursor are disposed here; the source buffer stays with the node.
		using (TextBuffer buffer = source.Slice(GetSettings()))
		{
			using (TextCursor cursor = new TextCursor(buffer))
			{
				char current;
				while ((current = cursor.NextChar()) != 0)
				{
					if (current == '\\')
					{
						char next = cursor.NextChar();
						if (!CharClass.half(next))
						{
							stringBuilder.Append(current);
						}
						if (next == 0)
						{
							break;
						}
						stringBuilder.Append(next);
					}
					else
					{
						stringBuilder.Append(current);
					}
				}
			}
		}
		return stringBuilder.ToString();
	}

	internal static FormulaNode Create(Exporter exporter, TextBuffer source, IndexRange range)
	{
		return new FormulaNode(exporter, source, range);
	}

	public override void Accept(NodeVisitor7 visitor)
	{
		visitor.VisitScript(this);
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		writer.Write(source.GetText(GetSettings()));
	}
}
