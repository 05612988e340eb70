/// <summary>
/// A range node with three bounds, Lead, Start and Length. Each bound defaults to BaseNode.Marker,
/// which is written as '*'. WriteTo writes a prefix, then Start '+' Length, a separator and Lead.
/// Clone copies all three bounds into a new node.
/// </summary>
internal sealed class RangeOperand : BaseNode
{
	/// <summary>
	/// Only Lead is set, so Start and Length keep the Marker and are written as '*'.
	/// </summary>
	internal RangeOperand(int a)
		: this()
	{
		Lead = a;
	}

	internal RangeOperand()
		: base(NodeKind13.Range)
	{
		Lead = BaseNode.Marker;
		Start = BaseNode.Marker;
		Length = BaseNode.Marker;
	}

	private OutputWriter WriteBound(OutputWriter a, int b)
	{
		if (b == BaseNode.Marker)
		{
			a.WriteChar('*');
		}
		else
		{
			a.WriteNumber(b);
		}
		return a;
	}

	internal override void WriteTo(OutputWriter a)
	{
		a.AppendText(StringDecoder2.GetString(1579581614));
		WriteBound(a, Start).WriteChar('+');
		WriteBound(a, Length).WriteText(StringDecoder2.GetString(1579583129));
		WriteBound(a, Lead);
	}

	internal override ResourceBase2 Clone()
	{
		RangeOperand rangeOperand = new RangeOperand();
		rangeOperand.Lead = Lead;
		rangeOperand.Start = Start;
		rangeOperand.Length = Length;
		return rangeOperand;
	}
}
