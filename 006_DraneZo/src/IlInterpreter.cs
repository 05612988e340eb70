using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;

internal sealed partial class IlInterpreter
{
	private static void EmitCastClass(ILGenerator generator, Type type)
	{
		if ((object)type == (object)TypeHelper.adio)
			return;
		generator.Emit(OpCodes.Castclass, type);
	}

	private void StoreLocal(int index)
	{
		StackItem value = PopOperand();
		// A reference is stored as the slot itself, rebinding the local; any other value is
		// written into the existing slot, which keeps the slot's own type.
		if ((object)value is ByRefItem)
		{
			localSlots[index] = value;
			return;
		}
		localSlots[index].__nf7de4fb44f6f99cd4d6d98c9(value);
	}

	private static object InvokeMethod(MethodBase method, object target, object[] arguments, bool flag)
	{
		if (!abww.hkmw)
			return CallMethodBase(method, target, arguments);
		return hkfd(method, target, arguments, flag);
	}

	private void PushInt32(int value) => hkgh(new Int32Item(value));

	private static void PushShortType(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.hklz(typeof(short));
	}

	private static void ConvertToInt64Checked(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.ConvertToInt64(true);
	}

	/// <summary>
	/// The name does not match the logic: only the pointer, object and value-type cases test
	/// inequality. The integer cases compare unsigned greater-than, and the double case is true
	/// when either side is NaN, i.e. an unordered greater-than.
	/// </summary>
	private static bool IsNotEqual(StackItem a, StackItem b)
	{
		bool result;
		switch (a.advv())
		{
			case 0:
				// Comparing a native pointer with a null object compares the pointer against zero.
				if (b.advv() == 7 && b.__n2a51757236a89e5a5905a299() == null)
					result = ((IntPtrItem)(object)a).addo() != IntPtr.Zero;
				else
					result = ((IntPtrItem)(object)a).addo() != ((IntPtrItem)(object)b).addo();
				break;
			case 1:
				// Both operands are reinterpreted as unsigned, so -1 compares greater than 1
				// (0xFFFFFFFF > 1).
				result = (uint)((Int32Item)(object)a).adnn() > (uint)((Int32Item)(object)b).adnn();
				break;
			case 7:
				result = ((ObjectSlot)(object)a).acqk() != ((ObjectSlot)(object)b).acqk();
				break;
			case 8:
				double left = ((DoubleItem)(object)a).adpt();
				double right = ((DoubleItem)(object)b).adpt();
				result = left > right || double.IsNaN(left) || double.IsNaN(right);
				break;
			case 13:
				result = (ulong)((Int64Item)(object)a).adny() > (ulong)((Int64Item)(object)b).adny();
				break;
			case 19:
				// An enum on the left is widened to Int64; the right side may be a plain Int32 or
				// another enum.
				long enumValue = Convert.ToInt64(((EnumItem)(object)a).adck());
				long other;
				if (b.advv() == 1)
					other = ((Int32Item)(object)b).adnn();
				else
					other = Convert.ToInt64(((EnumItem)(object)b).adck());
				result = enumValue > other;
				break;
			case 20:
				if (b.advv() == 7 && b.__n2a51757236a89e5a5905a299() == null)
					result = ((NativeUIntItem)(object)a).adpp() != UIntPtr.Zero;
				else
					result = ((NativeUIntItem)(object)a).adpp() != ((NativeUIntItem)(object)b).adpp();
				break;
			case 25:
				// A value-type item is never equal to a null object.
				if (b.advv() == 7 && b.__n2a51757236a89e5a5905a299() == null)
					result = true;
				else
					result = ((ValueTypeItem)(object)a).adjd() != ((ValueTypeItem)(object)b).adjd();
				break;
			default:
				result = a.__n2a51757236a89e5a5905a299() != b.__n2a51757236a89e5a5905a299();
				break;
		}
		return result;
	}

	private LocalInfo[] ReadLocals(BodyReader reader)
	{
		LocalInfo[] locals = new LocalInfo[(int)reader.ackr()];
		for (int i = 0; i < locals.Length; i++)
		{
			locals[i] = hkcb(reader);
		}
		return locals;
	}

	private static void LoadIndirectOffset(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushIndexValue(((Int16Value)(object)operand).adgi());
	}

	private static void PushStackInt(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushLocalSlot(1);
	}

	/// <summary>
	/// Int32 and enum operands are widened to Int64 whenever the other side is Int64 or the enum's
	/// underlying type is long or ulong; otherwise the operation stays 32-bit.
	/// </summary>
	private StackItem DivideValues(StackItem a, StackItem b, bool unsigned)
	{
		if (a.advv() == 1)
		{
			if (b.advv() == 1)
			{
				int dividend = ((Int32Item)(object)a).adnn();
				int divisor = ((Int32Item)(object)b).adnn();
				// Signed integer division by zero throws DivideByZeroException, and int.MinValue /
				// -1 throws OverflowException.
				if (!unsigned)
					return new Int32Item(dividend / divisor);
				// The unsigned form reinterprets both bits: -2 / 2 gives 0x7FFFFFFF.
				return new Int32Item((int)((uint)dividend / (uint)divisor));
			}
			if (b.advv() == 13)
				return hkex(new Int64Item((long)((Int32Item)(object)a).adnn()), b, unsigned);
			if (b.advv() == 19)
			{
				Type underlying = Enum.GetUnderlyingType(b.__n2a51757236a89e5a5905a299().GetType());
				if ((object)underlying == (object)typeof(long) || (object)underlying == (object)typeof(ulong))
					return hkex(new Int64Item((long)((Int32Item)(object)a).adnn()), new Int64Item(Convert.ToInt64(b.__n2a51757236a89e5a5905a299())), unsigned);
				return DivideValues(a, new Int32Item(Convert.ToInt32(b.__n2a51757236a89e5a5905a299())), unsigned);
			}
		}
		if (a.advv() == 13)
		{
			if (b.advv() == 13)
				return hkex(a, b, unsigned);
			if (b.advv() == 1)
				return hkex(a, new Int64Item((long)((Int32Item)(object)b).adnn()), unsigned);
			if (b.advv() == 19)
			{
				Type underlying = Enum.GetUnderlyingType(b.__n2a51757236a89e5a5905a299().GetType());
				if ((object)underlying == (object)typeof(long) || (object)underlying == (object)typeof(ulong))
					return hkex(a, new Int64Item(Convert.ToInt64(b.__n2a51757236a89e5a5905a299())), unsigned);
				return hkex(a, new Int64Item(Convert.ToInt64(b.__n2a51757236a89e5a5905a299())), unsigned);
			}
		}
		// Doubles divide only with doubles; division by zero yields infinity or NaN, no exception.
		if (a.advv() == 8 && b.advv() == 8)
		{
			DoubleItem quotient = new DoubleItem();
			quotient.adpu(((DoubleItem)(object)a).adpt() / ((DoubleItem)(object)b).adpt());
			return quotient;
		}
		if (a.advv() == 19)
		{
			Type underlying = Enum.GetUnderlyingType(a.__n2a51757236a89e5a5905a299().GetType());
			if ((object)underlying == (object)typeof(long) || (object)underlying == (object)typeof(ulong))
				return DivideValues(new Int64Item(Convert.ToInt64(a.__n2a51757236a89e5a5905a299())), b, unsigned);
			return DivideValues(new Int32Item(Convert.ToInt32(a.__n2a51757236a89e5a5905a299())), b, unsigned);
		}
		// Any other pairing of operand kinds is rejected.
		throw new InvalidOperationException();
	}

	private void PopPendingFrame()
	{
		// With no saved frame left, only a pending result, if any, is forwarded.
		if (frameStack.Count == 0)
		{
			if (hasPendingResult)
				hkis(pendingResult);
			return;
		}
		abwx frame = frameStack.Pop();
		// A frame carrying an object pushes it back on the stack; otherwise the stack is reset
		// before resuming at the frame's offset.
		if (frame.hknb() != null)
		{
			ObjectSlot slot = new ObjectSlot();
			slot.__nf6a9619822f539e05dcdca27(frame.hknb());
			hkgh(slot);
		}
		else
		{
			hkev();
		}
		SetPendingLength(frame.hkna());
	}

	private static void BranchIfGreaterThan(IlInterpreter interpreter, StackItem operand)
	{
		StackItem right = interpreter.PopOperand();
		if (IsNotEqual(interpreter.PopOperand(), right))
		{
			uint target = ((BranchTargetItem)(object)operand).acqn();
			interpreter.SetPendingLength(target);
		}
	}

	private static void LoadNullObject(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.ComparePushResult(false, false);
	}

	private static void LoadStringLiteral(IlInterpreter interpreter, StackItem operand)
	{
		int index = ((Int32Item)(object)operand).adnn();
		string text = interpreter.GetCachedString(index);
		StringItem item = new StringItem();
		item.addm(text);
		interpreter.hkgh(item);
	}

	private void ConvertToInt64(bool overflowCheck)
	{
		StackItem value = PopOperand();
		long result;
		switch (value.advv())
		{
			case 0:
				result = (long)((IntPtrItem)(object)value).addo();
				break;
			case 1:
				result = ((Int32Item)(object)value).adnn();
				break;
			case 13:
				result = ((Int64Item)(object)value).adny();
				break;
			// Enum values with a UInt64 underlying type go through UInt64 first, so with the
			// overflow check a value above long.MaxValue throws OverflowException.
			case 19:
				if (Convert.GetTypeCode(((EnumItem)(object)value).adck()) != TypeCode.UInt64)
					result = Convert.ToInt64(((EnumItem)(object)value).adck());
				else if (overflowCheck)
					result = checked((long)Convert.ToUInt64(((EnumItem)(object)value).adck()));
				else
					result = (long)Convert.ToUInt64(((EnumItem)(object)value).adck());
				break;
			case 8:
				// With the overflow check, NaN or an out-of-range double throws OverflowException;
				// without it the result is unspecified.
				if (overflowCheck)
					result = checked((long)((DoubleItem)(object)value).adpt());
				else
					result = (long)((DoubleItem)(object)value).adpt();
				break;
			default:
				throw new InvalidOperationException();
		}
		Int64Item item = new Int64Item();
		item.adnz(result);
		hkgh(item);
	}

	private static void PushDoubleType(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.hklz(typeof(double));
	}

	private static void ResolveMemberToken(IlInterpreter interpreter, StackItem operand)
	{
		int token = ((Int32Item)(object)operand).adnn();
		// The top bit marks a method token, the next bit is passed on as the call flag, and the
		// low 30 bits are the index.
		bool isMethod = (token & int.MinValue) != 0;
		bool flag = (token & 0x40000000) != 0;
		token &= 0x3FFFFFFF;
		if (isMethod)
		{
			interpreter.hkes(token, null, null, flag);
			return;
		}
		FieldInstruction instruction = (FieldInstruction)(object)interpreter.hkmh(token).acpb();
		interpreter.hkfe(instruction);
	}

	private static void ConvertToNativeInt(IlInterpreter interpreter, StackItem operand)
	{
		StackItem value = interpreter.PopOperand();
		IntPtr result;
		switch (value.advv())
		{
			case 1:
				// The Int32 is read as unsigned, so -1 becomes 0xFFFFFFFF, not -1.
				result = new IntPtr((long)checked((uint)((Int32Item)(object)value).adnn()));
				break;
			case 8:
				result = new IntPtr(checked((long)((DoubleItem)(object)value).adpt()));
				break;
			case 13:
				// An Int64 at or above 2^63 read as unsigned overflows the long cast and throws.
				result = new IntPtr(checked((long)(ulong)((Int64Item)(object)value).adny()));
				break;
			case 19:
				result = new IntPtr(checked((long)Convert.ToUInt64(((EnumItem)(object)value).adck())));
				break;
			default:
				throw new InvalidOperationException();
		}
		IntPtrItem item = new IntPtrItem();
		item.addp(result);
		interpreter.hkgh(item);
	}

	private static void ThrowNotSupported(IlInterpreter interpreter, StackItem operand) => throw new NotSupportedException(StringTable.foup(619639785));

	private static void StoreField(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.hjza(operand);
	}

	private static void DiscardValue(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.hjzs(false);
	}

	private static void PushSByteType(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.hklz(typeof(sbyte));
	}

	private void NoOp()
	{
	}

	private static void ConvertToSByte(IlInterpreter interpreter, StackItem operand)
	{
		StackItem value = interpreter.PopOperand();
		sbyte result;
		switch (value.advv())
		{
			case 0:
				// The pointer is read as unsigned at the platform width before the checked
				// narrowing.
				if (IntPtr.Size == 4)
					result = checked((sbyte)(uint)(int)((IntPtrItem)(object)value).addo());
				else
					result = checked((sbyte)(ulong)(long)((IntPtrItem)(object)value).addo());
				break;
			case 1:
				// Negative inputs become large unsigned values, so any negative Int32 throws
				// OverflowException here.
				result = checked((sbyte)(uint)((Int32Item)(object)value).adnn());
				break;
			case 13:
				result = checked((sbyte)(ulong)((Int64Item)(object)value).adny());
				break;
			case 19:
				result = checked((sbyte)Convert.ToUInt64(((EnumItem)(object)value).adck()));
				break;
			case 8:
				result = checked((sbyte)((DoubleItem)(object)value).adpt());
				break;
			default:
				throw new InvalidOperationException();
		}
		// The narrowed value is pushed as Int32, the stack's smallest integer width.
		interpreter.hkgh(new Int32Item((int)result));
	}

	private void RunPendingClassInit()
	{
		// Owner types that need class initialization have their static constructor run; an
		// unresolved type is skipped.
		if (OwnerType.adlo())
		{
			Type type = hkdc(OwnerType.adli(), false);
			if ((object)type != null)
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		}
	}

	private StackItem AndValues(StackItem a, StackItem b)
	{
		if (a.advv() == 1)
		{
			if (b.advv() == 1)
			{
				Int32Item result = new Int32Item();
				result.adno(((Int32Item)(object)a).adnn() & ((Int32Item)(object)b).adnn());
				return result;
			}
			if (b.advv() == 19)
			{
				int left = ((Int32Item)(object)a).adnn();
				Type underlying = Enum.GetUnderlyingType(b.__n2a51757236a89e5a5905a299().GetType());
				if ((object)underlying == (object)typeof(long) || (object)underlying == (object)typeof(ulong))
					return new Int64Item(left & Convert.ToInt64(b.__n2a51757236a89e5a5905a299()));
				Int32Item result = new Int32Item();
				result.adno(left & Convert.ToInt32(b.__n2a51757236a89e5a5905a299()));
				return result;
			}
		}
		if (a.advv() == 13)
		{
			if (b.advv() == 13)
			{
				Int64Item result = new Int64Item();
				result.adnz(((Int64Item)(object)a).adny() & ((Int64Item)(object)b).adny());
				return result;
			}
			if (b.advv() == 19)
			{
				long left = ((Int64Item)(object)a).adny();
				return new Int64Item(left & Convert.ToInt64(b.__n2a51757236a89e5a5905a299()));
			}
		}
		if (a.advv() == 19)
		{
			if (b.advv() == 1)
			{
				int right = ((Int32Item)(object)b).adnn();
				Type underlying = Enum.GetUnderlyingType(a.__n2a51757236a89e5a5905a299().GetType());
				if ((object)underlying == (object)typeof(long) || (object)underlying == (object)typeof(ulong))
					return new Int64Item(Convert.ToInt64(a.__n2a51757236a89e5a5905a299()) & right);
				Int32Item result = new Int32Item();
				result.adno(Convert.ToInt32(a.__n2a51757236a89e5a5905a299()) & right);
				return result;
			}
			if (b.advv() == 13)
			{
				Int64Item result = new Int64Item();
				result.adnz(Convert.ToInt64(a.__n2a51757236a89e5a5905a299()) & ((Int64Item)(object)b).adny());
				return result;
			}
			if (b.advv() == 19)
			{
				Type leftType = Enum.GetUnderlyingType(a.__n2a51757236a89e5a5905a299().GetType());
				Type rightType = Enum.GetUnderlyingType(b.__n2a51757236a89e5a5905a299().GetType());
				// If either enum is 64-bit the result is Int64; otherwise both are combined as
				// Int32.
				if ((object)leftType == (object)typeof(long) || (object)leftType == (object)typeof(ulong) || (object)rightType == (object)typeof(long) || (object)rightType == (object)typeof(ulong))
					return new Int64Item(Convert.ToInt64(a.__n2a51757236a89e5a5905a299()) & Convert.ToInt64(b.__n2a51757236a89e5a5905a299()));
				return new Int32Item(Convert.ToInt32(a.__n2a51757236a89e5a5905a299()) & Convert.ToInt32(b.__n2a51757236a89e5a5905a299()));
			}
		}
		throw new InvalidOperationException();
	}

	private static void StoreStaticField(IlInterpreter interpreter, StackItem operand)
	{
		int token = ((Int32Item)(object)operand).adnn();
		FieldInfo field = interpreter.ResolveFieldInfo(token);
		// The popped value is converted to the field's declared type before the reflection write.
		StackItem value = StackItem.advy(interpreter.PopOperand().__n2a51757236a89e5a5905a299(), field.FieldType);
		field.SetValue(null, value.__n2a51757236a89e5a5905a299());
	}

	private static void PushUShortType(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.hklz(typeof(ushort));
	}

	private object RunMethod(object[] arguments, Type[] typeArgs, Type[] methodTypeArgs, object[] extraArguments)
	{
		// Pending class initialization runs before any argument or local setup, so a static
		// constructor has run before the body starts.
		RunPendingClassInit();
		// A null argument array is treated as no arguments, so the later copy-back loop indexes a
		// real array.
		if (arguments == null)
			arguments = EmptyArrays<object>.adpn;
		ExtraArguments = extraArguments;
		typeArguments = typeArgs;
		genericMethodArguments = methodTypeArgs;
		Operands = hkiu(arguments);
		localSlots = hkce();
		try
		{
			using (ILStreamReader stream = new ILStreamReader(ilBytes))
			using (BodyReader reader = cursorSource = new BodyReader((Cursor)stream))
			{
				instructionOffset = (uint)stream.__n7998f8a8f5999394deb711c3();
				isTerminated = false;
				pendingLength = null;
				lastOffset = 0u;
				ByteOffset = 0u;
				hkev();
				hkfn();
			}
			Type returnType = hkdc(OwnerType.adlk(), false);
			// The result is produced only when the declared return type is not void and the body
			// left a value on the operand stack; otherwise null is returned.
			if ((object)returnType != (object)voidType2 && HasOperands())
				return StackItem.advy(null, returnType).__nf7de4fb44f6f99cd4d6d98c9(PopOperand()).__n2a51757236a89e5a5905a299();
			return null;
		}
		finally
		{
			// Runs even when the body throws, so by-reference arguments are still copied back into
			// the caller's array and the per-call state is cleared.
			for (int i = 0; i < OwnerType.adle().Length; i++)
			{
				LocalInfo parameter = OwnerType.adle()[i];
				if (parameter.adug())
				{
					// A by-reference parameter's operand slot holds the reference item, and its
					// current target value is converted to the parameter's element type before
					// being written back.
					ArrayItem2 reference = (ArrayItem2)(object)Operands[i];
					Type parameterType = hkdc(parameter.adue(), false);
					arguments[i] = StackItem.advy(null, parameterType.GetElementType()).__nf7de4fb44f6f99cd4d6d98c9(reference.adlv()).__n2a51757236a89e5a5905a299();
				}
			}
			ExtraArguments = null;
			Operands = null;
			localSlots = null;
		}
	}

	private static void CheckCastType(IlInterpreter interpreter, StackItem operand)
	{
		int token = ((Int32Item)(object)operand).adnn();
		Type type = interpreter.hkdc(token, true);
		StackItem value = interpreter.PopOperand();
		if (interpreter.hkcm(value, type))
		{
			interpreter.hkgh(value);
			return;
		}
		throw new InvalidCastException();
	}

	private static void ApplyBinaryOperator(IlInterpreter interpreter, StackItem operand)
	{
		StackItem right = interpreter.PopOperand();
		StackItem left = interpreter.PopOperand();
		interpreter.hkgh(interpreter.hkdf(left, right));
	}

	private static bool IsDebugMode() => false;

	private static void PushRuntimeType(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.hkfo(declaringType);
	}

	private static bool IsGreaterThan(StackItem a, StackItem b)
	{
		switch (a.advv())
		{
			case 1:
				if (b.advv() == 19)
					return IsGreaterThan(a, new Int32Item(Convert.ToInt32(((EnumItem)(object)b).adck())));
				return ((Int32Item)(object)a).adnn() > ((Int32Item)(object)b).adnn();
			case 8:
				double left = ((DoubleItem)(object)a).adpt();
				double right = ((DoubleItem)(object)b).adpt();
				// Any comparison with NaN is false.
				if (double.IsNaN(left) || double.IsNaN(right))
					return false;
				return left > right;
			case 13:
				if (b.advv() == 19)
					return IsGreaterThan(a, new Int64Item(Convert.ToInt64(((EnumItem)(object)b).adck())));
				if (b.advv() == 1)
					return IsGreaterThan(a, new Int64Item((long)((Int32Item)(object)b).adnn()));
				return ((Int64Item)(object)a).adny() > ((Int64Item)(object)b).adny();
			case 19:
				return IsGreaterThan(new Int64Item(Convert.ToInt64(((EnumItem)(object)a).adck())), b);
			default:
				// Kinds not listed never compare as greater.
				return false;
		}
	}

	private static void LoadStaticFieldAddress(IlInterpreter interpreter, StackItem operand)
	{
		int token = ((Int32Item)(object)operand).adnn();
		FieldInfo field = interpreter.ResolveFieldInfo(token);
		interpreter.hkgh(new FieldRefItem(field, null));
	}

	private static void BranchIfNotEqual(IlInterpreter interpreter, StackItem operand)
	{
		StackItem right = interpreter.PopOperand();
		// Branches when the left value is not less than the right.
		if (!CompareLessThan(interpreter.PopOperand(), right))
		{
			uint target = ((BranchTargetItem)(object)operand).acqn();
			interpreter.SetPendingLength(target);
		}
	}

	private static void LoadFieldValue(IlInterpreter interpreter, StackItem operand)
	{
		int token = ((Int32Item)(object)operand).adnn();
		FieldInfo field = interpreter.ResolveFieldInfo(token);
		StackItem value = interpreter.PopOperand();
		ByRefItem reference = (object)value as ByRefItem;
		// A reference operand is followed to its target before reading the field.
		if (reference != null)
			value = interpreter.ResolveReference(reference);
		object target = value.__n2a51757236a89e5a5905a299();
		// Reading an instance field through null throws as the runtime does.
		if (target == null)
			throw new NullReferenceException();
		interpreter.hkgh(StackItem.advy(field.GetValue(target), field.FieldType));
	}

	private static byte[] ReadAllBytes(BodyReader reader)
	{
		int length = reader.ackn();
		byte[] buffer = new byte[length];
		reader.acki(buffer, 0, length);
		return buffer;
	}

	private void LoadAssemblyFromStream(Stream stream, string name) => hjzi(stream, 0L, name);

	private static void InitializeFrame(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.hjyv(2);
	}

	private static void StoreArrayElement(IlInterpreter interpreter, StackItem operand)
	{
		object value = interpreter.PopOperand().__n2a51757236a89e5a5905a299();
		long index = interpreter.hjyz();
		Array array = (Array)interpreter.PopOperand().__n2a51757236a89e5a5905a299();
		Type elementType = array.GetType().GetElementType();
		// 64-bit element arrays get the value converted to the exact element type; enum arrays use
		// their own type, and any other array falls back to an Int64 conversion.
		if ((object)elementType == (object)typeof(long))
		{
			((long[])array)[index] = (long)StackItem.advy(value, typeof(long)).__n2a51757236a89e5a5905a299();
			return;
		}
		if ((object)elementType == (object)typeof(ulong))
		{
			((ulong[])array)[index] = (ulong)StackItem.advy(value, typeof(ulong)).__n2a51757236a89e5a5905a299();
			return;
		}
		if (elementType.IsEnum)
		{
			interpreter.StoreArrayElement(elementType, value, index, array);
			return;
		}
		interpreter.StoreArrayElement(typeof(long), value, index, array);
	}

	private static void CompareEqual(IlInterpreter interpreter, StackItem operand)
	{
		StackItem right = interpreter.PopOperand();
		StackItem left = interpreter.PopOperand();
		// Pushes 1 or 0 as Int32.
		interpreter.hkgh(new Int32Item(IsNotEqual(left, right) ? 1 : 0));
	}

	private static void LoadArgumentAddress(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushLocalSlot(((Int16Value)(object)operand).adgi());
	}

	private StackItem ResolveReference(ByRefItem reference)
	{
		// Each reference kind is read from its own storage: a boxed cell, a loaded address, a
		// field via reflection, or an argument slot.
		switch (reference.advv())
		{
			case 2:
				return ((ArrayItem2)(object)reference).adlv();
			case 11:
			case 24:
				ByRefLoadItem load = (ByRefLoadItem)(object)reference;
				return StackItem.advy(load.__n6f7f8a9d64dc28b7d7cb0ad8(), load.adsv());
			case 18:
				FieldRefItem fieldRef = (FieldRefItem)(object)reference;
				// A null target object here reads a static field.
				return StackItem.advy(fieldRef.actg().GetValue(fieldRef.acte()), null);
			case 23:
				return localSlots[((ArgumentItem)(object)reference).adsy()];
			default:
				throw new ArgumentOutOfRangeException();
		}
	}
}
