/*
 * A text node whose raw TextValue serves as its inner text, XML text and serialized form. The text
 * is escaped only when written to an XmlStreamWriter, and SetText replaces it directly.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;

internal sealed class LabelValue : TreeNode2
{
	public LabelValue(TreeNode2 parent)
		: base(parent, XmlNodeType.Text)
	{
	}

	public override void WriteContent(XmlStreamWriter writer)
	{
		writer.WriteEscapedText(this.TextValue);
	}

	[SpecialName]
	public override string GetInnerText()
	{
		return this.TextValue;
	}

	[SpecialName]
	public override void SetText(string text)
	{
		this.TextValue = text;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public override string XmlText
	{
		get
		{
			return this.TextValue;
		}
	}

	[SpecialName]
	public override string SerializeToString()
	{
		return this.TextValue;
	}

	/// <summary>
	/// The deep flag is ignored. The clone gets the same parent and copies the prefix, local name,
	/// text and pretty-print flag.
	/// </summary>
	public override TreeNode2 CloneNode(bool deep)
	{
		LabelValue clone = new LabelValue(this.Parent);
		clone.Prefix = this.Prefix;
		clone.LocalName = this.LocalName;
		clone.TextValue = this.TextValue;
		clone.PrettyPrint = this.PrettyPrint;
		return clone;
	}
}
