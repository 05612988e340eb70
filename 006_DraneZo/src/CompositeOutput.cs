/*
 * An exporter node that writes its children between two ValueRenderer outputs: the prefix, then
 * the children, then the suffix. Instances come only from Create, and visitors handle the node
 * through VisitFont.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Inline)]
internal sealed class CompositeOutput : ExcludingFilterBase
{
	private readonly ValueRenderer suffix;
	private readonly ValueRenderer prefix;

	private CompositeOutput(Exporter exporter, ValueRenderer prefix, ValueRenderer suffix) : base(exporter)
	{
		this.prefix = prefix;
		this.suffix = suffix;
	}

	internal override string GetNodeName()
	{
		return StringDecoder2.GetString(1580266143);
	}

	internal static CompositeOutput Create(Exporter exporter, ValueRenderer prefix, ValueRenderer suffix)
	{
		return new CompositeOutput(exporter, prefix, suffix);
	}

	public override void AcceptVisitor(NodeVisitor7 visitor)
	{
		visitor.VisitFont(this);
	}

	protected override void WriteChildren(NotifyingTextWriter writer)
	{
		prefix.Write(writer);
		GetChildren().Write(writer);
		// Only the suffix may be null; the prefix is written without a check.
		if (suffix != null)
		{
			suffix.Write(writer);
		}
	}

	public ValueRenderer GetPrefix()
	{
		return prefix;
	}

	public ValueRenderer GetSuffix()
	{
		return suffix;
	}
}
