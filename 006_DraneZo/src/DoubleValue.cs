using System;

internal sealed class DoubleValue : CloneableValue
{
	public double Value()
	{
		DoubleValue @this = this;
		double result;
		for (;;)
		{
			result = @this.value;
			break;
		}
		return result;
	}

	public void SetValue(double value)
	{
		this.value = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override object GetValueObject()
	{
		return this.Value();
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override void SetValueObject(object value)
	{
		this.SetValue(Convert.ToDouble(value));
	}

	/// <summary>
	/// The copy carries the number and the adow setting, read back through adov.
	/// </summary>
	public override CloneableValue Clone()
	{
		DoubleValue doubleValue = new DoubleValue();
		doubleValue.SetValue(this.value);
		doubleValue.adow(base.adov());
		return doubleValue;
	}

	/// <summary>
	/// adow is applied before the switch, so an unsupported source still has it applied before the
	/// throw. Codes 1, 3, 7, 8, 12, 13, 14, 16, 17, 22 and 26 are accepted; 2, 4–6, 9–11, 15 and
	/// any other code throw ArgumentOutOfRangeException. Example: for code 7 the result of adqn is
	/// cast to double.
	/// </summary>
	public override CloneableValue CopyFrom(CloneableValue source)
	{
		base.adow(source.adov());
		switch (source.adou())
		{
		case 1:
			this.SetValue(((RealValue)source).adqq());
			break;
		case 3:
			this.SetValue(((ReferenceValue)source).adrx());
			break;
		case 7:
			this.SetValue((double)((NumberValue)source).adqn());
			break;
		case 8:
			this.SetValue(((DoubleValue)source).Value());
			break;
		case 12:
			this.SetValue(((DecimalValue)source).adfm());
			break;
		case 13:
			this.SetValue(((ScalarValue2)source).acqt());
			break;
		case 14:
			this.SetValue(((ListValue)source).adhl());
			break;
		case 16:
			this.SetValue(((TextValue2)source).acwy());
			break;
		case 17:
			this.SetValue(((IndexValue)source).adun());
			break;
		case 22:
			this.SetValue(((ObjectValue)source).adru());
			break;
		case 26:
			this.SetValue(((StringValue2)source).adsa());
			break;
		case 2:
		case 4:
		case 5:
		case 6:
		case 9:
		case 10:
		case 11:
		case 15:
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}

	private double value;
}
