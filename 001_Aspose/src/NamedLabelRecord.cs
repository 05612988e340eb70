/*
 * Node of kind OPTION_VALUE whose name, label and value all read the inherited bcph field. SetName
 * writes that field, and WriteValue emits it as text.
 */
using System.Diagnostics;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class NamedLabelRecord : Node
{
	public NamedLabelRecord(Node parent)
		: base(parent, NodeKind2.OPTION_VALUE)
	{
	}

	public override void WriteValue(XmlStreamWriter writer)
	{
		writer.WriteText(bcph);
	}

	[SpecialName]
	public override string GetName()
	{
		return bcph;
	}

	[SpecialName]
	public override void SetName(string value)
	{
		bcph = value;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public override string Label => bcph;

	[SpecialName]
	public override string GetValue()
	{
		return bcph;
	}
}
