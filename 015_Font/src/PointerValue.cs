/*
 * Holds a native-sized integer as a stack entry and converts many numeric and handle entry kinds
 * into it when merged. Each case casts to the entry's concrete class and converts its value, often
 * through int or long first. Kinds not listed throw after the state has been copied.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class PointerValue : StackEntry
{
	private nint pointer;

	public nint GetPointer()
	{
		return pointer;
	}

	public void SetPointer(nint value)
	{
		pointer = value;
	}

	public override StackEntry Clone()
	{
		PointerValue copy = new PointerValue();
		copy.SetPointer(pointer);
		copy.SetState(GetState());
		return copy;
	}

	[SpecialName]
	public override object GetContent()
	{
		return GetPointer();
	}

	[SpecialName]
	public override void SetContent(object value)
	{
		SetPointer((nint)value);
	}

	public override StackEntry MergeFrom(StackEntry entry)
	{
		SetState(entry.GetState());
		switch (entry.GetKind())
		{
		default:
			throw new ArgumentOutOfRangeException();
		case 15:
			SetPointer(((PointerValue)(object)entry).GetPointer());
			break;
		case 12:
			SetPointer((nint)(int)((TokenOperand)(object)entry).GetValue());
			break;
		case 16:
			SetPointer((nint)(int)((Int16Value)(object)entry).GetValue());
			break;
		case 7:
			// Unchecked conversions keep only the low bits when nint is 32 bits wide and a 64-bit
			// source does not fit.
			SetPointer((nint)((Int32Value)(object)entry).GetValue());
			break;
		case 20:
			SetPointer((nint)(int)((StringValue2)(object)entry).GetValue());
			break;
		case 26:
			SetPointer((nint)(int)((IndexOperand)(object)entry).GetValue());
			break;
		case 19:
			SetPointer((nint)(long)((BranchOffset)(object)entry).GetValue());
			break;
		case 22:
			SetPointer((nint)((Int64Value)(object)entry).GetValue());
			break;
		case 25:
			SetPointer((nint)(long)((UInt64Value)(object)entry).GetValue());
			break;
		case 17:
			SetPointer((nint)((ObjectReferenceValue)(object)entry).GetValue());
			break;
		case 24:
			// Floating-point sources go through long, so fractions are truncated toward zero.
			SetPointer((nint)(long)((SingleValue)(object)entry).GetValue());
			break;
		case 2:
			// Convert.ToInt64 accepts any boxed integral value or enum, so this case does not
			// depend on the value's exact type.
			SetPointer(new IntPtr(Convert.ToInt64((object)((BoxedValue)(object)entry).GetValue())));
			break;
		case 8:
			SetPointer((nint)(long)((DoubleValue)(object)entry).GetValue());
			break;
		case 4:
		{
			MethodSource source = (MethodSource)(object)entry;
			// A method source contributes its handle directly, without numeric conversion.
			SetPointer(source.GetHandle());
			break;
		}
		}
		return this;
	}
}
