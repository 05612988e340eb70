/*
 * Property value holding one double and tagged with type code 8 through the base constructor. It
 * reads and writes the double directly or through the object-typed overrides. Clone copies both
 * the value and the flags, and CopyFrom converts the value of the other numeric property kinds
 * into a double.
 */
using System;

internal sealed class DoubleNode : PropertyValue
{
	private double value;

	public DoubleNode() : base(8)
	{
	}

	public double GetValue3()
	{
		return this.value;
	}

	public void SetValue(double value)
	{
		this.value = value;
	}

	public override object GetValue5()
	{
		return this.GetValue3();
	}

	public override void SetValue3(object value)
	{
		this.SetValue(System.Convert.ToDouble(value));
	}

	public override PropertyValue Clone()
	{
		DoubleNode copy = new DoubleNode();
		copy.SetValue(this.value);
		copy.SetFlags(this.GetFlags());
		return copy;
	}

	/// <summary>
	/// Flags are taken first, and then the source's type code picks the concrete class to cast to.
	/// A code not listed throws ArgumentOutOfRangeException after this node's flags have already
	/// been replaced.
	/// </summary>
	public override PropertyValue CopyFrom(PropertyValue other)
	{
		base.SetFlags(other.GetFlags());
		switch (other.GetValueType())
		{
		case 1:
			this.SetValue((double)((IndexedEntry)other).GetValue());
			break;
		case 3:
			this.SetValue((double)((RowValue)other).GetValue());
			break;
		case 7:
			this.SetValue((double)((ObjectCarrier)other).GetPayload());
			break;
		case 8:
			this.SetValue(((DoubleNode)other).GetValue3());
			break;
		case 12:
			this.SetValue((double)((ShortField)other).GetValue());
			break;
		case 13:
			this.SetValue((double)((IntegerValue)other).GetValue());
			break;
		case 14:
			this.SetValue((double)((UInt64Value)other).GetRawValue2());
			break;
		case 16:
			this.SetValue((double)((UShortValue)other).GetValue());
			break;
		case 17:
			this.SetValue((double)((SByteValue)other).ReadValue());
			break;
		case 22:
			this.SetValue((double)((DoubleField)other).GetValue());
			break;
		case 26:
			this.SetValue((double)((ShortValueCell)other).Value());
			break;
		default:
			throw new System.ArgumentOutOfRangeException();
		}
		return this;
	}
}
