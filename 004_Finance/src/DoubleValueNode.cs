using System;

/// <summary>
/// Value node holding a double value
/// </summary>
internal sealed class DoubleValueNode : ValueBase
{
	/// <summary>
	/// Initializes a new instance of the <see cref="DoubleValueNode"/> class
	/// </summary>
	public DoubleValueNode()
		: base(8)
	{
	}

	/// <summary>
	/// Stores double value
	/// </summary>
	private double numberValue;

	/// <summary>
	/// Gets double value
	/// </summary>
	/// <returns>Return the double value</returns>
	public double NumberValue()
	{
		return this.numberValue;
	}

	/// <summary>
	/// Sets double Value
	/// </summary>
	/// <param name="value">The double value</param>
	public void NumberValue(double value)
	{
		this.numberValue = value;
	}

	/// <summary>
	/// Gets the value as object
	/// </summary>
	/// <returns>The boxed double value</returns>
	[System.Runtime.CompilerServices.SpecialName]
	public override object Value()
	{
		return NumberValue();
	}

	/// <summary>
	/// Sets the value from an object
	/// </summary>
	/// <param name="value">value convertible to double</param>
	[System.Runtime.CompilerServices.SpecialName]
	public override void Value(object value)
	{
		NumberValue(System.Convert.ToDouble(value));
	}

	/// <summary>
	/// Clones current instance to return an exact copy
	/// </summary>
	/// <returns>A new object exact copy of the current instance</returns>
	public override ValueBase Clone()
	{
		DoubleValueNode datumObjectToClone = new DoubleValueNode();
		datumObjectToClone.NumberValue(this.numberValue);
		datumObjectToClone.SetFlags(this.GetFlags());

		return datumObjectToClone;
	}

	/// <summary>
	/// Sets this node from another value node, converting its value to double
	/// </summary>
	/// <param name="value">source value</param>
	/// <returns>this instance</returns>
	public override ValueBase CopyFrom(ValueBase value)
	{
		this.SetFlags(value.GetFlags());

		// The numbers are the kind codes of the source node. Any other kind throws, so add a case
		// here when a new numeric node is added.
		switch (value.GetKind())
		{
			case 8:
				this.NumberValue(((DoubleValueNode)value).NumberValue());
				break;
			case 22:
				// Converting a decimal to double can lose precision, and so can converting a long.
				this.NumberValue((double)((DecimsytaFennt)value).GetDecimal());
				break;
			case 12:
				this.NumberValue((double)((ByteValue)value).Value2());
				break;
			case 26:
				this.NumberValue((double)((SizedValue)value).GetValue());
				break;
			case 1:
				this.NumberValue((double)((Int32Value)value).Value());
				break;
			case 13:
				this.NumberValue((double)((LongVariant)value).GetLong());
				break;
			case 17:
				this.NumberValue((double)((SByteValue)value).ReadValue());
				break;
			case 16:
				this.NumberValue((double)((UShortValue)value).GetValue());
				break;
			case 3:
				this.NumberValue((double)((BranchTarget)value).GetValue());
				break;
			case 14:
				this.NumberValue((double)((ByteArrayVariant)value).GetValue());
				break;
			case 7:
				this.NumberValue((double)((ValueNode)value).ReadValue());
				break;
			default:
				throw new ArgumentOutOfRangeException();
		}

		return this;
	}
}
