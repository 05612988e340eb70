/*
 * Wraps an IntPtr as a ValueBase. Clone copies the value and state into a new instance, and the
 * Value property boxes and unboxes it. CopyFrom takes state and value from any other ValueBase,
 * picking a conversion by that source's kind code.
 */
using System;

internal sealed class IntPtrValue : ValueBase {
	private IntPtr nativeValue;

	public IntPtrValue()
		: base(0)
	{
	}

	public IntPtr GetNativeValue()
	{
		return nativeValue;
	}

	public void SetNativeValue(IntPtr value)
	{
		nativeValue = value;
	}

	public override ValueBase Clone()
	{
		IntPtrValue copy = new IntPtrValue();
		copy.SetNativeValue(nativeValue);
		copy.SetState(GetState());
		return copy;
	}

	public override object Value
	{
		get { return GetNativeValue(); }
		// Unboxing needs a boxed IntPtr; any other boxed type throws InvalidCastException.
		set { SetNativeValue((IntPtr)value); }
	}

	/// <summary>
	/// Each kind code is paired with a cast to one concrete class, so a source whose class does not
	/// match its code throws InvalidCastException. An unlisted code throws
	/// ArgumentOutOfRangeException after the state has already been copied. Values cast through int
	/// pass as 32-bit numbers and those cast through long keep 64 bits. Kind 8 truncates its double
	/// toward zero, so 3.9 gives 3.
	/// </summary>
	public override ValueBase CopyFrom(ValueBase source)
	{
		SetState(source.GetState());
		switch (source.GetKind()) {
		case 0:
			SetNativeValue(((IntPtrValue)source).GetNativeValue());
			break;
		case 12:
			SetNativeValue(new IntPtr((int)((ByteValue)source).Value2()));
			break;
		case 26:
			SetNativeValue(new IntPtr((int)((SizedValue)source).GetValue()));
			break;
		case 1:
			SetNativeValue(new IntPtr(((Int32Value)source).Value()));
			break;
		case 17:
			SetNativeValue(new IntPtr((int)((SByteValue)source).ReadValue()));
			break;
		case 16:
			SetNativeValue(new IntPtr((int)((UShortValue)source).GetValue()));
			break;
		case 3:
			SetNativeValue(new IntPtr((long)((BranchTarget)source).GetValue()));
			break;
		case 13:
			SetNativeValue(new IntPtr(((LongVariant)source).GetLong()));
			break;
		case 14:
			SetNativeValue(new IntPtr((long)((ByteArrayVariant)source).GetValue()));
			break;
		case 7:
			SetNativeValue((IntPtr)((ValueNode)source).ReadValue());
			break;
		case 22:
			SetNativeValue(new IntPtr((long)((DecimsytaFennt)source).GetValue()));
			break;
		case 19:
			SetNativeValue(new IntPtr(Convert.ToInt64((object)((EnumSetting)source).GetRawValue())));
			break;
		case 8:
			SetNativeValue(new IntPtr((long)((DoubleValueNode)source).NumberValue()));
			break;
		case 21:
			// The handle is copied as it is, with no numeric conversion.
			SetNativeValue(((HandleValue)source).GetHandle());
			break;
		default:
			throw new ArgumentOutOfRangeException();
		}
		return this;
	}
}
