using System;

/// <summary>
/// Represents a 1-byte unsigned integer in the range 0 through 255.
/// </summary>
internal sealed class ByteValue : ValueBase
{
	private byte val;

	/// <summary>
	/// Constructor.
	/// </summary>
	public ByteValue()
		: base(DataType.Byte)
	{ }

	/// <summary>
	/// Gets or sets the data of the object.
	/// </summary>
	public byte Value2
	{
		get { return val; }
		set { val = value; }
	}


	//**********************
	// public member methods
	//**********************

	/// <summary>
	/// Provides creation of object copies.
	/// </summary>
	/// <returns>Returns a copy of the object.</returns>
	public override ValueBase Clone()
	{
		ByteValue er = new ByteValue();
		er.Value2 = val;
		er.SetNameVal( GetNameVal() );

		return er;
	}


	//*************************
	// public property accessor
	//*************************

	/// <summary>
	/// Handles generic access to object data.
	/// </summary>
	public override object Value
	{
		get { return Value2; }
		set
		{
			// Numeric types are cast unchecked, so out-of-range values wrap or truncate instead of
			// throwing; for example an int of 300 becomes 44.
			if( value is short ) { Value2 = (byte)(short)value; return; }
			if( value is int ) { Value2 = (byte)(int)value; return; }
			if( value is long ) { Value2 = (byte)(long)value; return; }
			if( value is ushort ) { Value2 = (byte)(ushort)value; return; }
			if( value is uint ) { Value2 = (byte)(uint)value; return; }
			if( value is ulong ) { Value2 = (byte)(ulong)value; return; }
			if( value is float ) { Value2 = (byte)(float)value; return; }
			if( value is double ) { Value2 = (byte)(double)value; return; }

			// Every other type goes through Convert.ToByte, which throws OverflowException when
			// the value is out of range and FormatException for text that is not a number.
			Value2 = Convert.ToByte( value );
			return;
		}
	}


	//******************************
	// public operator and assignment
	//******************************

	/// <summary>
	/// Provides assignment operator.
	/// </summary>
	/// <param name="op">Defines the object to be copied.</param>
	/// <returns>Returns this object after the assignment.</returns>
	public override ValueBase CopyFrom( ValueBase op )
	{
		// The alias is copied first, so it is already changed when an unsupported type throws
		// below.
		this.SetNameVal( op.GetNameVal() );		// transfer current alias

		// Each case casts op to the concrete class expected for that data type, so an op whose
		// class does not match its type throws InvalidCastException.
		switch( op.GetDataType()	// cast and assign based on type anticipated
			)
		{
			case DataType.Variant:
				{
					this.Value2 = Convert.ToByte( ( (ByteVariant)op ).GetValue() );
					break;
				}
			case DataType.Byte:
				{
					this.Value2 = ( (ByteValue)op ).Value2;
					break;
				}
			case DataType.ULongInt:
				{
					this.Value2 = (byte)( (SizedValue)op ).GetValue();
					break;
				}
			case DataType.Int:
				{
					this.Value2 = (byte)( (Int32Value)op ).Value;
					break;
				}
			case DataType.LongInt:
				{
					this.Value2 = (byte)( (LongVariant)op ).GetLong();
					break;
				}
			case DataType.SByte:
				{
					this.Value2 = (byte)( (SByteValue)op ).ReadValue();
					break;
				}
			case DataType.Enum:
				{
					this.Value2 = Convert.ToByte( ( (EnumSetting)op ).GetValue() );
					break;
				}
			case DataType.Double:
				{
					this.Value2 = (byte)( (DoubleValueNode)op ).NumberValue;
					break;
				}
			case DataType.Decimal:
				{
					this.Value2 = (byte)( (DecimsytaFennt)op ).GetValue();
					break;
				}
			case DataType.IntPtr:
				{
					// The native value is narrowed to int before byte, so on a 64-bit process a
					// pointer above the int range throws OverflowException at this step.
					this.Value2 = (byte)(int)( (IntPtrValue)op ).GetNativeValue();
					break;
				}
			case DataType.UIntPtr:
				{
					this.Value2 = (byte)(uint)( (IdValue)op ).Id;
					break;
				}
			case DataType.UShortInt:
				{
					this.Value2 = (byte)( (UShortValue)op ).GetValue();
					break;
				}
			case DataType.ShortInt:
				{
					this.Value2 = (byte)( (BranchTarget)op ).GetValue();
					break;
				}
			case DataType.UInt:
				{
					this.Value2 = (byte)( (ByteArrayVariant)op ).GetValue();
					break;
				}
			case DataType.Object:
				{
					this.Value2 = Convert.ToByte( ( (ValueNode)op ).ReadValue() );
					break;
				}
			default:
				{
					// Data types without a case, such as strings, are rejected.
					throw new ArgumentOutOfRangeException();
				}
		}
		return this;
	}
}
