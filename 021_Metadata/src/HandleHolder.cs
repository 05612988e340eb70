/*
 * Holds a native-sized integer and can clone itself or overwrite itself from another value holder.
 * When copying, it converts the source's number to nint according to the source's kind code. Both
 * Clone and CopyFrom also pass the source's GetAttributes() result into Kind.
 */
using System;

internal sealed class HandleHolder : ValueBase
{
	private nint ptr;
	public nint Handle()
	{
		return ptr;
	}
	public void Handle(nint value)
	{
		ptr = value;
	}
	public override ValueBase Clone()
	{
		HandleHolder copy = new HandleHolder();
		copy.Handle(ptr);
		copy.Kind(GetAttributes());
		return copy;
	}
	public override object BoxedValue
	{
		get
		{
			return Handle();
		}
		set
		{
			Handle((nint)value);
		}
	}
	/// <summary>
	/// Each handled kind code is paired with one source class, so the cast throws
	/// InvalidCastException if a source reports a kind that does not match its actual class.
	/// </summary>
	public override ValueBase CopyFrom(ValueBase source)
	{
		Kind(source.GetAttributes());
		int kind = source.Kind();
		switch (kind)
		{
			case 15:
				Handle(((HandleHolder)source).Handle());
				break;
			case 12:
				// Narrow values widen through int first, so a byte 200 becomes handle 200.
				Handle((IntPtr)(int)((ByteVariant)source).GetValue());
				break;
			case 16:
				Handle((IntPtr)(int)((CharHolder)source).GetValue());
				break;
			case 7:
				Handle((IntPtr)((IntValue)source).GetValue());
				break;
			case 20:
				Handle((IntPtr)(int)((SByteWrapper)source).GetSByte());
				break;
			case 26:
				// The float-to-int cast truncates toward zero, so 3.9 becomes handle 3.
				Handle((IntPtr)(int)((FloatHolder)source).GetValue());
				break;
			case 19:
				// Widening through long keeps unsigned values positive, so 4000000000 stays
				// 4000000000 instead of turning negative.
				Handle((IntPtr)(long)((UIntValue)source).GetValue());
				break;
			case 22:
				Handle((IntPtr)((Int64Holder)source).GetValue());
				break;
			case 25:
				Handle((IntPtr)(long)((UnsignedLongValue)source).GetValue());
				break;
			case 17:
				Handle((nint)((ObjectHolder)source).GetValue());
				break;
			case 24:
				Handle((IntPtr)(long)((DecimalValue)source).GetValue());
				break;
			case 2:
				Handle(new IntPtr(Convert.ToInt64(((EnumDefaultHolder)source).GetValue())));
				break;
			case 8:
				Handle((IntPtr)(long)((BooleanValue)source).GetValue());
				break;
			case 4:
				MethodReference reference = (MethodReference)source;
				Handle(reference.FunctionPointer());
				break;
			// These listed kinds, like any unknown kind, have no conversion and throw.
			case 3:
			case 5:
			case 6:
			case 9:
			case 10:
			case 11:
			case 13:
			case 14:
			case 18:
			case 21:
			case 23:
			default:
				throw new ArgumentOutOfRangeException();
		}
		// Returning this lets callers chain further calls on the same holder.
		return this;
	}
}
