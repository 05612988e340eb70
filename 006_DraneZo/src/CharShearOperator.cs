/*
 * Graphics operator with opcode byte 102 that keeps an optional char-shear binding; accepting it
 * passes the binding's first two values as a PointF to the current row of the context, which must
 * be an ITableModel, and serializing writes the binding before the opcode byte.
 */
using System.Drawing;

internal sealed class CharShearOperator : GraphicsObjectBase
{
	private NodeBinding2 charShear;

	public override void Accept(IGraphicsContext3 context)
	{
		if (charShear != null)
		{
			float[] array = GetPointValues(charShear);
			PointF element = new PointF(array[0], array[1]);
			((ITableModel)context).CurrentRow().__n6db1e89ca6d7aaa1e04ac565(element);
		}
	}

	public override string GetKey()
	{
		return ToHexString(102);
	}

	public override void __nc8fb41e595cffe61f801d7f9(CompactBinaryWriter writer)
	{
		WriteAttribute(charShear, writer);
		writer.WriteByte(102);
	}

	protected internal override void ApplyAttribute(NodeBinding2 binding)
	{
		// Bindings linked to any other parameter are ignored.
		if (binding.GetLink() == PclParameter.CharShear)
		{
			charShear = binding;
		}
	}

	public NodeBinding2 GetCharShear()
	{
		return charShear;
	}

	public void SetCharShear(NodeBinding2 value)
	{
		charShear = value;
	}
}
