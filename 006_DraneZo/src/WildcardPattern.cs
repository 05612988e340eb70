/*
 * A syntax-tree node for a span held between an opening and a closing delimiter renderer. It
 * writes the opening, then the children, then the closing, in that order. It classifies its kind
 * from the first character of the opening delimiter.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.qn)]
internal sealed class WildcardPattern : GroupCollection2
{
	private readonly ValueRenderer closing;

	private readonly ValueRenderer opening;

	/// <summary>
	/// The constructor is private, so instances come only from Create.
	/// </summary>
	private WildcardPattern(Exporter exporter, ValueRenderer opening, ValueRenderer closing)
		: base(exporter)
	{
		this.opening = opening;
		this.closing = closing;
	}

	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580268835);
	}

	internal static WildcardPattern Create(Exporter exporter, ValueRenderer opening, ValueRenderer closing)
	{
		return new WildcardPattern(exporter, opening, closing);
	}

	public MatchKind ResolveKind()
	{
		// '*' or '_' gives Emphasis when fjew() is 1 and Strong otherwise, '~' gives
		// Strikethrough, and anything else gives None. An empty render throws here.
		switch (opening.Render()[0])
		{
		case '*':
		case '_':
			if (opening.GetStyle().fjew() != 1)
			{
				return MatchKind.Strong;
			}
			return MatchKind.Emphasis;
		case '~':
			return MatchKind.Strikethrough;
		default:
			return MatchKind.None;
		}
	}

	public override void Accept(NodeVisitor7 visitor)
	{
		visitor.VisitRule(this);
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		opening.WriteTo(writer);
		GetChildren().WriteTo(writer);
		closing.WriteTo(writer);
	}
}
