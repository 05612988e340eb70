/*
 * Acts as a page node that serialises as its opening renderer, then its children, then its closing
 * renderer, and accepts visitors through VisitPage. ToFormattedText turns the children into one
 * cleaned string, writing each child whole with one exception. A text node matching a decoded
 * marker, under an ExpressionFormatter parent, is written as its leading items, its built text and
 * its trailing items. The result then has whitespace reduced and is passed through
 * SanitizeFileName.
 */
using System;
using System.IO;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Node)]
internal sealed class MarkupWriter2 : GroupCollection2
{
	private readonly ValueRenderer closing;

	private readonly ValueRenderer opening;

	private MarkupWriter2(Exporter exporter, ValueRenderer opening, ValueRenderer closing)
		: base(exporter)
	{
		this.opening = opening;
		this.closing = closing;
	}

	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580268824);
	}

	internal static MarkupWriter2 Create(Exporter exporter, ValueRenderer opening, ValueRenderer closing)
	{
		return new MarkupWriter2(exporter, opening, closing);
	}

	public override void Accept(NodeVisitor7 visitor)
	{
		visitor.VisitPage(this);
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		opening.WriteTo(writer);
		GetChildren().WriteTo(writer);
		closing.WriteTo(writer);
	}

	public string ToFormattedText()
	{
		string result = string.Empty;
		using (StringWriter stringWriter = new StringWriter())
		{
			foreach (TreeNode18 current in GetChildren())
			{
				VisitableNode7 node = current as VisitableNode7;
				if (node == null || !(node.BuildText() == StringDecoder2.GetString(1580589739)) || Parent() == null || !(Parent() is ExpressionFormatter))
				{
					current.WriteTo(stringWriter);
					continue;
				}
				current.LeadingItems().WriteTo(stringWriter);
				stringWriter.Write(node.BuildText());
				current.TrailingItems().WriteTo(stringWriter);
			}
			result = stringWriter.ToString();
		}
		using (StringReader stringReader = new StringReader(result))
		{
			using StringWriter stringWriter2 = new StringWriter();
			int num = 0;
			while ((num = stringReader.Read()) != -1)
			{
				stringWriter2.Write(Convert.ToChar(num));
				if (num == 10)
				{
					break;
				}
			}
			// The first line is copied untouched. After it, whitespace at the start of each line
			// is dropped, blank lines included, because flag is true only right after a written
			// newline.
			bool flag = true;
			while ((num = stringReader.Read()) != -1)
			{
				if (!flag || !char.IsWhiteSpace(Convert.ToChar(num)))
				{
					stringWriter2.Write(Convert.ToChar(num));
					flag = num == 10;
				}
			}
			result = stringWriter2.ToString();
		}
		result = result.Replace(StringDecoder2.GetString(1580694430), ' '.ToString()).Replace(StringDecoder2.GetString(1580706482), ' '.ToString()).Replace(StringDecoder2.GetString(1580706464), ' '.ToString());
		if (!StringSlices.IsNullOrEmpty(result))
		{
			int num2 = result.Length;
			// One space is trimmed from each end only when both ends are spaces, so " ab " becomes
			// "ab".
			if (num2 > 1 && result[0] == result[(num2 >= 1) ? (num2 - 1) : 0] && result[0] == ' ')
			{
				result = result.Substring(1, num2 - 2);
			}
		}
		result = TextExtensions3.SanitizeFileName(result);
		return result;
	}
}
