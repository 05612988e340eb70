/*
 * Graphics-stream operator 66 with no attributes: Accept sorts the model, and WriteTo emits only
 * the opcode byte.
 */
using System.Runtime.CompilerServices;

internal sealed class PaintStateBase : GraphicsObjectBase
{
	public override void Accept(IGraphicsContext3 context)
	{
		((ITableModel)context).Sort();
	}

	[SpecialName]
	public override string GetKey()
	{
		return GraphicsObjectBase.ToHexString(66);
	}

	public override void WriteTo(CompactBinaryWriter writer)
	{
		writer.WriteByte(66);
	}

	protected internal override void ApplyAttribute(NodeBinding2 attribute)
	{
	}
}
