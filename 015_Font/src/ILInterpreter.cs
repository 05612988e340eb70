using System;
using System.Collections.Generic;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;

internal sealed partial class ILInterpreter
{
	/// <summary>
	/// Scores a generic method definition against a stored signature. Returns false on any
	/// mismatch. On success, score is the summed assignability distance of the parameters only; the
	/// return type must match but never adds to the score.
	/// </summary>
	private bool MatchGenericSignature(MethodInfo method, Node signature, Type[] genericArguments, out int score)
	{
		score = 0;
		if (!method.IsGenericMethodDefinition)
		{
			return false;
		}
		ParameterInfo[] parameters = method.GetParameters();
		if (parameters.Length != signature.GetChildren().Length)
		{
			return false;
		}
		if (method.GetGenericArguments().Length != signature.GetExtras().Length)
		{
			return false;
		}
		// Index -1 stands for the return type, so one loop checks the return type and every
		// parameter in the same way.
		for (int i = -1; i < parameters.Length; i++)
		{
			Type type = ((i == -1) ? method.ReturnType : parameters[i].ParameterType);
			// Only method-level generic parameters are replaced by the supplied arguments. A null
			// entry in genericArguments leaves the open parameter in place, and type-level
			// parameters are never replaced.
			if (genericArguments != null && type.IsGenericParameter && type.DeclaringMethod != null)
			{
				type = genericArguments[type.GenericParameterPosition] ?? type;
			}
			global::MethodKey key = ((i == -1) ? signature.GetTarget() : signature.GetChildren()[i]);
			// A null key in the signature matches any type and adds nothing to the score.
			if (key != null)
			{
				int distance;
				if (!IsCompatibleParameter(type, key, out distance))
				{
					return false;
				}
				if (i >= 0)
				{
					score += distance;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Pops the value first and then the target, so the target must have been pushed below the
	/// value. A target that is a local-slot marker is resolved to the slot's content before the
	/// field is written.
	/// </summary>
	private static void StoreField(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).GetValue();
		FieldInfo fieldInfo = interpreter.GetFieldInfo(token);
		StackEntry value = interpreter.PopValue();
		StackEntry target = interpreter.PopValue();
		LocalSlotMarker marker = target as LocalSlotMarker;
		object instance;
		if (marker != null)
		{
			instance = interpreter.ResolveReference(marker).GetContent();
		}
		else
		{
			instance = target.GetContent();
		}
		if (instance == null)
		{
			throw new NullReferenceException();
		}
		// The popped value is converted to the field's declared type before reflection sets it, so
		// narrower stack forms such as an Int32Value for a short field fit the field.
		StackEntry converted = StackEntry.Create(value.GetContent(), fieldInfo.FieldType);
		fieldInfo.SetValue(instance, converted.GetContent());
		// When the target is a boxed value type that came from a slot, SetValue changed only the
		// boxed copy. Writing the box back to the slot makes the change visible to the caller.
		if (marker != null && instance != null && instance.GetType().IsValueType)
		{
			interpreter.StoreIndirect(marker, StackEntry.Create(instance, null));
		}
	}

	private static void PushArgument(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushOperand(operand);
	}

	/// <summary>
	/// Unsigned-source conversion to int with an overflow check. Each source is read as unsigned
	/// first, so an Int32Value of -1 becomes 4294967295 and overflows instead of passing through.
	/// </summary>
	private static void PushAsInt32(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry value = interpreter.PopValue();
		int result;
		switch (value.GetKind())
		{
		case 7:
			result = checked((int)(uint)((Int32Value)value).GetValue());
			break;
		case 2:
			// Boxed enums and primitives go through ToUInt64, so a negative boxed value makes
			// Convert throw before the checked cast runs.
			result = checked((int)Convert.ToUInt64((object)((BoxedValue)value).GetBoxedValue()));
			break;
		case 22:
			result = checked((int)(ulong)((Int64Value)value).GetValue());
			break;
		case 8:
			result = checked((int)((DoubleValue)value).GetValue());
			break;
		case 15:
			// The pointer width follows the process. On 32 bits the pointer is read as uint, on 64
			// bits as ulong.
			if (IntPtr.Size == 4)
			{
				result = checked((int)(uint)(int)(IntPtr)((PointerValue)value).GetPointer());
				break;
			}
			result = checked((int)(ulong)(long)(IntPtr)((PointerValue)value).GetPointer());
			break;
		default:
			throw new InvalidOperationException();
		}
		interpreter.PushOperand(new Int32Value(result));
	}

	private static void LoadConstantOne(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushInt32(1);
	}

	private static void ApplyOperandValue(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushLocal(((TokenOperand)operand).GetToken());
	}

	private static void PushTrue(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.ApplyBinaryOp(true);
	}

	private static void ExecuteShiftLeft(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry shift = interpreter.PopValue();
		StackEntry value = interpreter.PopValue();
		interpreter.PushOperand(interpreter.ShiftLeftValues(value, shift));
	}

	private void ThrowException2(object exceptionObject)
	{
		Exception exception = exceptionObject as Exception;
		if (exception != null)
		{
			CaptureException(exception);
		}
		ThrowException(exceptionObject);
	}

	/// <summary>
	/// Shift counts may be Int32Value or boxed values; a boxed count is converted to int and the
	/// call recurses. The result width follows the value: 32 bits stays 32 and 64 stays 64. C#
	/// masks the count, so 1 &lt;&lt; 33 on an int gives 2.
	/// </summary>
	private StackEntry ShiftLeftValues(StackEntry value, StackEntry shift)
	{
		if (value.GetKind() == 7)
		{
			if (shift.GetKind() == 7)
			{
				int number = ((Int32Value)value).GetValue();
				int count = ((Int32Value)shift).GetValue();
				return new Int32Value(number << count);
			}
			if (shift.GetKind() == 2)
			{
				return ShiftLeftValues(value, new Int32Value(Convert.ToInt32(shift.GetContent())));
			}
		}
		if (value.GetKind() == 22)
		{
			if (shift.GetKind() == 7)
			{
				long number = ((Int64Value)value).GetValue();
				int count = ((Int32Value)shift).GetValue();
				return new Int64Value(number << count);
			}
			if (shift.GetKind() == 2)
			{
				return ShiftLeftValues(value, new Int32Value(Convert.ToInt32(shift.GetContent())));
			}
		}
		// Boxed values are widened by their enum underlying type. long and ulong enums become
		// Int64Value and every other enum becomes Int32Value before shifting again.
		if (value.GetKind() == 2)
		{
			Type underlyingType = Enum.GetUnderlyingType(value.GetContent().GetType());
			if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
			{
				return ShiftLeftValues(new Int64Value(Convert.ToInt64(value.GetContent())), shift);
			}
			return ShiftLeftValues(new Int32Value(Convert.ToInt32(value.GetContent())), shift);
		}
		throw new InvalidOperationException();
	}

	private static void LoadUndefined(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PopValue();
	}

	private void StoreLocal2(int index)
	{
		StackEntry value = PopValue();
		LocalValues[index].MergeFrom(value);
	}

	private static void ExecuteReturn(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.ReturnFromMethod();
	}

	/// <summary>
	/// Runs an interpreted method body that starts at offset in a fresh interpreter. The arguments
	/// are popped right to left, so the last parameter is popped first.
	/// </summary>
	private void CallMethod(int offset, Type[] typeArguments, Type[] methodArguments, bool isVirtual)
	{
		// The frame header is read through the backup reader, so the main reader's position in the
		// current body is left alone.
		BackupCodeReader.GetBaseStream().SetPosition(offset, 0);
		OnBodyReaderChanged(BackupCodeReader);
		ExecutionFrame frame = ReadExecutionFrame(BackupCodeReader);
		ThrowIfInaccessible(frame);
		int count = frame.GetParameters().Length;
		object[] arguments = new object[count];
		StackEntry[] entries = new StackEntry[count];
		// A virtual call whose receiver type is already known is first tried as a reflection
		// lookup by name and parameter types. ReturnType is cleared either way so it cannot affect
		// a later call.
		if (ReturnType != null & isVirtual)
		{
			int first = (frame.IsStatic() ? 0 : 1);
			Type[] parameterTypes = new Type[count - first];
			for (int i = count - 1; i >= first; i--)
			{
				// The parameter types exclude the implicit this slot when the method is an
				// instance method.
				parameterTypes[i - first] = ResolveType(frame.GetParameters()[i].GetTypeToken(), true);
			}
			MethodInfo methodInfo = ReturnType.GetMethod(frame.GetName(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetProperty | BindingFlags.SetProperty, null, parameterTypes, null);
			ReturnType = null;
			if (methodInfo != null)
			{
				InvokeMethod(methodInfo, true);
				return;
			}
		}
		for (int i = count - 1; i >= 0; i--)
		{
			StackEntry entry = PopValue();
			entries[i] = entry;
			LocalSlotMarker marker = entry as LocalSlotMarker;
			if (marker != null)
			{
				entry = ResolveReference(marker);
			}
			if (entry.GetValueType() != null)
			{
				// An entry that carries a value type is first normalized to that type. Only then
				// is it converted to the declared parameter type.
				entry = StackEntry.Create(null, entry.GetValueType()).MergeFrom(entry);
			}
			StackEntry converted = StackEntry.Create(null, ResolveType(frame.GetParameters()[i].GetTypeToken(), true)).MergeFrom(entry);
			arguments[i] = converted.GetContent();
			// A null receiver on a virtual instance call throws here, before the callee runs.
			if (i == 0 & isVirtual && !frame.IsStatic() && arguments[i] == null)
			{
				throw new NullReferenceException();
			}
		}
		ILInterpreter callee = new ILInterpreter(Host);
		object[] context = new object[1] { DeclaringModule.Assembly };
		object result;
		try
		{
			result = callee.Run(BodyStream, offset, arguments, typeArguments, methodArguments, context);
		}
		finally
		{
			bool hasThis = !frame.IsStatic();
			for (int i = 0; i < count; i++)
			{
				int index;
				// The write-back order starts after this and puts this (index 0) last. For
				// example, with count 3 the order is 1, 2, 0.
				if (hasThis)
				{
					index = i + 1;
					if (index == count)
					{
						index = 0;
					}
				}
				else
				{
					index = i;
				}
				LocalSlotMarker marker = entries[index] as LocalSlotMarker;
				if (marker != null)
				{
					StoreIndirect(marker, StackEntry.Create(arguments[index], null));
				}
			}
		}
		// The return type is read from the callee's frame. A void call pushes nothing.
		Type returnType = callee.ResolveType(callee.CurrentFrame.GetReturnTypeToken(), true);
		if (returnType != VoidType)
		{
			PushOperand(StackEntry.Create(result, returnType));
		}
	}

	/// <summary>
	/// For the static Interlocked members named by the listed strings, the shared lock is taken so
	/// that the emulated atomic operation is serialized.
	/// </summary>
	private void EnterAtomicSection(ref PinnedState state, MethodBase method, bool unused)
	{
		bool flag = false;
		if (method.DeclaringType == typeof(Interlocked) && method.IsStatic)
		{
			string text = method.Name;
			if (text == StringDecoder.GetString(1905223987) || text == StringDecoder.GetString(1905223993) || text == StringDecoder.GetString(1905224019) || text == StringDecoder.GetString(1905224035) || text == StringDecoder.GetString(1905224050) || text == StringDecoder.GetString(1905224066))
			{
				flag = true;
			}
		}
		if (!flag)
		{
			return;
		}
		// The lock is taken inside a finally block so that a thread abort cannot land between
		// Monitor.Enter and setting IsLocked, which would leave the lock held without a record of
		// it.
		try
		{
		}
		finally
		{
			Monitor.Enter(SyncLock);
			state.IsLocked = true;
		}
	}

	private static void PushZero(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushConstant(0);
	}

	/// <summary>
	/// Looks up types by token under the TokenObjects lock. The resolver may clear cacheable, for
	/// example for generic instantiations, and then the type is resolved again on each call. The
	/// access check runs outside the lock on every call, cached or not.
	/// </summary>
	private Type ResolveType(int token, bool checkAccess)
	{
		bool cacheable = true;
		Type result;
		Dictionary<int, object> dictionary = TokenObjects;
		Monitor.Enter(dictionary);
		try
		{
			object value;
			if (cacheable && TokenObjects.TryGetValue(token, out value))
			{
				result = (Type)value;
			}
			else
			{
				global::MethodKey key = ReadTypeSignature(token);
				result = ResolveTypeReference(token, key, ref cacheable, checkAccess);
				if (cacheable)
				{
					TokenObjects.Add(token, result);
				}
			}
		}
		finally
		{
			Monitor.Exit(dictionary);
		}
		if (checkAccess)
		{
			EnsureSecurityTransparent(result);
		}
		return result;
	}

	private static void StoreArrayElement(ILInterpreter interpreter, StackEntry operand)
	{
		object targetObject = interpreter.PopValue().GetContent();
		// The pop order is value, then index, then array, the reverse of the order they were
		// pushed.
		long index = interpreter.PopIndexAsLong();
		Array array = (Array)interpreter.PopValue().GetContent();
		Type elementType = array.GetType().GetElementType();
		if (elementType == typeof(sbyte))
		{
			StackEntry entry = StackEntry.Create(targetObject, typeof(sbyte));
			((sbyte[])array)[index] = (sbyte)entry.GetContent();
			return;
		}
		if (elementType == typeof(byte))
		{
			StackEntry entry = StackEntry.Create(targetObject, typeof(byte));
			((byte[])array)[index] = (byte)entry.GetContent();
			return;
		}
		if (elementType == typeof(bool))
		{
			StackEntry entry = StackEntry.Create(targetObject, typeof(bool));
			((bool[])array)[index] = (bool)entry.GetContent();
			return;
		}
		if (elementType.IsEnum)
		{
			interpreter.StoreElement(elementType, targetObject, index, array);
			return;
		}
		// Any other element type falls back to the sbyte conversion path in StoreElement.
		interpreter.StoreElement(typeof(sbyte), targetObject, index, array);
	}

	private static void ThrowUnsupported(ILInterpreter interpreter, StackEntry operand)
	{
		throw new NotSupportedException(StringDecoder.GetString(1905223222));
	}

	/// <summary>
	/// Zero-extends to ulong without an overflow check, except that doubles are checked. The result
	/// is stored as an Int64Value holding the same bits.
	/// </summary>
	private static void PushUnsignedValue(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry value = interpreter.PopValue();
		ulong result;
		switch (value.GetKind())
		{
		case 7:
			result = (uint)((Int32Value)value).GetValue();
			break;
		case 2:
			result = Convert.ToUInt64((object)((BoxedValue)value).GetBoxedValue());
			break;
		case 22:
			result = (ulong)((Int64Value)value).GetValue();
			break;
		case 8:
			result = checked((ulong)((DoubleValue)value).GetValue());
			break;
		case 15:
			if (IntPtr.Size == 4)
			{
				result = (uint)(int)(IntPtr)((PointerValue)value).GetPointer();
				break;
			}
			result = (ulong)(long)(IntPtr)((PointerValue)value).GetPointer();
			break;
		default:
			throw new InvalidOperationException();
		}
		interpreter.PushOperand(new Int64Value((long)result));
	}

	/// <summary>
	/// A type built on an open generic parameter, such as T[] or T&amp;, only needs the signature
	/// entry to be a generic parameter too; no distance is computed. Any other type must be
	/// assignable to the resolved token type, and distance reports how far it is.
	/// </summary>
	private bool IsCompatibleParameter(Type type, global::MethodKey key, out int distance)
	{
		distance = 0;
		TypeSpecToken spec = (TypeSpecToken)key.GetDescriptor();
		if (TypeHelper.GetRootElementType(type).IsGenericParameter)
		{
			if (spec != null && !spec.IsGenericParameter())
			{
				return false;
			}
			return true;
		}
		Type resolved = ResolveType(key.GetToken(), false);
		if (!TypeMatcher.IsAssignable(type, resolved, out distance))
		{
			return false;
		}
		return true;
	}

	private static void PushSix(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushInt32(6);
	}

	/// <summary>
	/// Truncates to short, with an overflow check only when checkOverflow is set. The result is
	/// widened back to an Int32Value because small integers live on the stack as 32-bit values.
	/// </summary>
	private void ConvertToInt16(bool checkOverflow)
	{
		StackEntry value = PopValue();
		short result;
		switch (value.GetKind())
		{
		case 7:
		{
			int number = ((Int32Value)value).GetValue();
			result = (checkOverflow ? checked((short)number) : ((short)number));
			break;
		}
		case 2:
		{
			ulong number = Convert.ToUInt64((object)((BoxedValue)value).GetBoxedValue());
			result = (checkOverflow ? checked((short)number) : ((short)number));
			break;
		}
		case 22:
		{
			long number = ((Int64Value)value).GetValue();
			result = (checkOverflow ? checked((short)number) : ((short)number));
			break;
		}
		case 8:
		{
			double number = ((DoubleValue)value).GetValue();
			result = (checkOverflow ? checked((short)number) : ((short)number));
			break;
		}
		case 15:
			if (IntPtr.Size == 4)
			{
				int number = (int)(IntPtr)((PointerValue)value).GetPointer();
				result = (checkOverflow ? checked((short)number) : ((short)number));
			}
			else
			{
				long number = (long)(IntPtr)((PointerValue)value).GetPointer();
				result = (checkOverflow ? checked((short)number) : ((short)number));
			}
			break;
		default:
			throw new InvalidOperationException();
		}
		Int32Value entry = new Int32Value();
		entry.SetValue(result);
		PushOperand(entry);
	}

	private static void PushUInt32Type(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushArrayElement(typeof(uint));
	}

	/// <summary>
	/// Tokens of kind 0 map directly to a module field token. Those results, and fields on generic
	/// declaring types, are never cached, because the same token can resolve differently.
	/// </summary>
	private FieldInfo ResolveFieldInfo(int token, global::MethodKey key, ref bool cacheable)
	{
		if (key.GetKind() == 0)
		{
			cacheable = false;
			return DeclaringModule.ResolveField(key.GetToken());
		}
		ConstructorDescriptor descriptor = (ConstructorDescriptor)key.GetDescriptor();
		Type declaringType = ResolveType(descriptor.GetOwner().GetToken(), false);
		if (declaringType.IsGenericType)
		{
			cacheable = false;
		}
		BindingFlags bindingFlags = GetBindingFlags(descriptor.IsStatic());
		return declaringType.GetField(descriptor.GetName(), bindingFlags);
	}

	private static void PushNativeUIntPtr(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry value = interpreter.PopValue();
		UIntPtr pointer;
		switch (value.GetKind())
		{
		case 7:
			pointer = new UIntPtr((uint)((Int32Value)value).GetValue());
			break;
		case 2:
			pointer = new UIntPtr(Convert.ToUInt64((object)((BoxedValue)value).GetBoxedValue()));
			break;
		case 22:
			pointer = new UIntPtr((ulong)((Int64Value)value).GetValue());
			break;
		case 8:
			// A negative double cast to ulong gives an unspecified result here, since no overflow
			// check is applied.
			pointer = new UIntPtr((ulong)((DoubleValue)value).GetValue());
			break;
		default:
			throw new InvalidOperationException();
		}
		UIntPtrValue entry = new UIntPtrValue();
		entry.SetValue(pointer);
		interpreter.PushOperand(entry);
	}

	private static void PushBoolFalse(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.ConvertToInt64(false);
	}

	private static void JumpToOffset(ILInterpreter interpreter, StackEntry operand)
	{
		uint offset = ((BranchOffset)operand).GetOffset();
		interpreter.DispatchExceptionHandlers(null, offset);
	}

	private static void PushTwo(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.StoreLocal(2);
	}

	private static void ThrowFromOperand(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry value = interpreter.PopValue();
		interpreter.ThrowException2(value.GetContent());
	}

	private static void ConvertToSByte(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry value = interpreter.PopValue();
		sbyte result;
		switch (value.GetKind())
		{
		case 7:
			result = checked((sbyte)(uint)((Int32Value)value).GetValue());
			break;
		case 2:
			result = checked((sbyte)Convert.ToUInt64((object)((BoxedValue)value).GetBoxedValue()));
			break;
		case 22:
			result = checked((sbyte)(ulong)((Int64Value)value).GetValue());
			break;
		case 8:
			result = checked((sbyte)((DoubleValue)value).GetValue());
			break;
		case 15:
			if (IntPtr.Size == 4)
			{
				result = checked((sbyte)(uint)(int)(IntPtr)((PointerValue)value).GetPointer());
				break;
			}
			result = checked((sbyte)(ulong)(long)(IntPtr)((PointerValue)value).GetPointer());
			break;
		default:
			throw new InvalidOperationException();
		}
		interpreter.PushOperand(new Int32Value(result));
	}

	private static void PushFive(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushInt32(5);
	}

	private static void CheckCast(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).GetValue();
		Type type = interpreter.ResolveType(token, true);
		StackEntry value = interpreter.PopValue();
		if (interpreter.IsInstanceCompatible(value, type))
		{
			interpreter.PushOperand(value);
			return;
		}
		throw new InvalidCastException();
	}

	private static void PushOperandCopy(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushOperand(operand);
	}

	private static void PushMinusOne(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushInt32(-1);
	}

	private static void ExecuteCompare(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry right = interpreter.PopValue();
		StackEntry left = interpreter.PopValue();
		interpreter.PushOperand(interpreter.BitwiseXor(left, right));
	}

	private Stack<MethodBodyEntry> GetCallStack()
	{
		// The body stack is created lazily. Its first entry records the current reader, stream and
		// base offset so that the outermost body can be restored later.
		Stack<MethodBodyEntry> result = BodyStack;
		if (result == null)
		{
			result = new Stack<MethodBodyEntry>();
			BodyStack = result;
			MethodBodyEntry entry = new MethodBodyEntry();
			entry.Reader = CodeReaderSource;
			entry.BaseStream = CodeReaderSource.GetBaseStream();
			entry.Offset = LastValueStamp;
			result.Push(entry);
		}
		return result;
	}

	private static void LoadStaticField(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).GetValue();
		FieldInfo fieldInfo = interpreter.GetFieldInfo(token);
		interpreter.PushOperand(StackEntry.Create(fieldInfo.GetValue(null), fieldInfo.FieldType));
	}

	private static void PushInt32Type(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.LoadIndirect(typeof(int));
	}

	private long ComputeCurrentOffset()
	{
		long position = CodeReaderSource.GetBaseStream().GetPosition();
		// Gives the absolute offset, which is the stream position plus the base stamp of the
		// current body.
		return position + LastValueStamp;
	}

	private static void ExecuteTokenDispatch(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).GetValue();
		// Bit 31 selects an interpreted call and bit 30 marks it virtual. The low 30 bits are the
		// token, so 0xC0000005 is a virtual call with token 5.
		bool isCall = (token & int.MinValue) != 0;
		bool isVirtual = (token & 1073741824) != 0;
		token &= 1073741823;
		if (isCall)
		{
			interpreter.CallMethod(token, null, null, isVirtual);
			return;
		}
		Span span = (Span)interpreter.ReadTypeSignature(token).GetDescriptor();
		interpreter.PrepareGenericContext(span);
	}

	private static void LoadStringToken(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushInt(((TokenOperand)operand).GetToken());
	}

	private static void PushNothing(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.SetBreakFlag();
	}

	/// <summary>
	/// The stack keeps its top two entries in fields. ScratchValue is the top and CurrentValue is
	/// the one below it; older entries spill into ValueStack only when a third value is pushed.
	/// </summary>
	private void PushOperand(StackEntry value)
	{
		if (value == null)
		{
			throw new ArgumentNullException(StringDecoder.GetString(1905223340));
		}
		StackEntry entry;
		// An entry with a value type is kept as it is. Otherwise, small integers, tokens and bools
		// become Int32Value, floats become DoubleValue and ulong becomes Int64Value, following the
		// evaluation-stack widening rules.
		if (value.GetValueType() != null)
		{
			entry = value;
		}
		else
		{
			switch (value.GetKind())
			{
			case 3:
			{
				Int32Value converted = new Int32Value((int)((Int8Value)value).GetValue());
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			case 17:
			{
				object content = value.GetContent();
				if (content == null)
				{
					entry = value;
					break;
				}
				Type type = content.GetType();
				// By-ref and pointer types are unwrapped to their element type before the
				// value-type test. Arrays keep their own type.
				if (type.HasElementType && !type.IsArray)
				{
					type = type.GetElementType();
				}
				if (type != null && !type.IsValueType && !type.IsEnum)
				{
					entry = value;
					break;
				}
				entry = StackEntry.Create(content, type);
				break;
			}
			case 24:
			{
				DoubleValue converted = new DoubleValue();
				converted.SetValue(((SingleValue)value).GetValue());
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			case 12:
			{
				Int32Value converted = new Int32Value((int)((TokenOperand)value).GetToken());
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			case 16:
			{
				Int32Value converted = new Int32Value((int)((Int16Value)value).GetValue());
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			case 20:
			{
				Int32Value converted = new Int32Value((int)((StringValue2)value).GetValue());
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			case 26:
			{
				Int32Value converted = new Int32Value((int)((IndexOperand)value).GetIndex());
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			case 19:
			{
				Int32Value converted = new Int32Value((int)((BranchOffset)value).GetOffset());
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			case 25:
			{
				Int64Value converted = new Int64Value((long)((UInt64Value)value).GetValue());
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			case 14:
			{
				Int32Value converted = new Int32Value(((BooleanValue)value).GetValue() ? 1 : 0);
				converted.SetValueType(value.GetValueType());
				entry = converted;
				break;
			}
			default:
				entry = value;
				break;
			}
		}
		if (ScratchValue != null)
		{
			if (CurrentValue != null)
			{
				ValueStack.Push(CurrentValue);
			}
			CurrentValue = ScratchValue;
		}
		ScratchValue = entry;
	}

	/// <summary>
	/// With a null exception this is a leave to target: every finally clause whose try covers the
	/// current offset but not the target is queued. With an exception the scopes are rebuilt, and
	/// fault, filter and matching catch clauses are queued in clause order.
	/// </summary>
	private void DispatchExceptionHandlers(object exception, uint target)
	{
		bool flag = exception != null;
		ThisObject = exception;
		if (flag)
		{
			ScopeStack.Clear();
		}
		TailCallPending = flag;
		if (!flag)
		{
			ScopeStack.Push(new ExecutionScope(target));
		}
		foreach (ExceptionHandler handler in ExceptionClauses)
		{
			if (!IsInRange(BaseOffset, handler.GetTryStart(), handler.GetTryEnd()))
			{
				continue;
			}
			switch (handler.GetKind())
			{
			case 1:
				if (!flag && IsInRange(target, handler.GetTryStart(), handler.GetTryEnd()))
				{
					break;
				}
				ScopeStack.Push(new ExecutionScope(handler.GetHandlerOffset()));
				break;
			case 2:
				if (!flag)
				{
					break;
				}
				ScopeStack.Push(new ExecutionScope(handler.GetHandlerOffset()));
				break;
			case 4:
				if (!flag)
				{
					break;
				}
				ScopeStack.Push(new ExecutionScope(handler.GetFilterOffset(), exception));
				break;
			case 0:
				if (flag)
				{
					Type type = exception.GetType();
					Type catchType = ResolveType(handler.GetCatchTypeToken(), true);
					// A catch matches the exact type or a subclass. A match clears
					// TailCallPending, which means the exception is handled.
					if (type == catchType || type.IsSubclassOf(catchType))
					{
						ScopeStack.Push(new ExecutionScope(handler.GetHandlerOffset(), exception));
						TailCallPending = false;
					}
				}
				break;
			}
		}
		Resume();
	}

	private static void ExecuteLoadElementAddress(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry value = interpreter.PopValue();
		uint index;
		switch (value.GetKind())
		{
		case 2:
			index = (uint)Convert.ToInt64(value.GetContent());
			break;
		case 7:
			index = (uint)((Int32Value)value).GetValue();
			break;
		case 22:
			index = (uint)((Int64Value)value).GetValue();
			break;
		default:
			throw new InvalidOperationException();
		}
		Int32Value[] targets = (Int32Value[])((ArrayValue)operand).GetElements();
		// An index past the table is not an error. The switch falls through to the next
		// instruction, as the IL switch instruction does.
		if (index >= targets.Length)
		{
			return;
		}
		uint token = (uint)targets[(int)index].GetValue();
		interpreter.SetLastToken(token);
	}

	private StackEntry[] CreateDefaultValues()
	{
		Counter[] locals = CurrentFrame.GetLocals();
		int count = locals.Length;
		StackEntry[] values = new StackEntry[count];
		for (int i = 0; i < count; i++)
		{
			values[i] = StackEntry.Create(null, ResolveType(locals[i].GetCount(), false));
		}
		return values;
	}

	private static void StoreArrayInt32(ILInterpreter interpreter, StackEntry operand)
	{
		object targetObject = interpreter.PopValue().GetContent();
		long index = interpreter.PopIndexAsLong();
		Array array = (Array)interpreter.PopValue().GetContent();
		Type elementType = array.GetType().GetElementType();
		if (elementType == typeof(int))
		{
			StackEntry entry = StackEntry.Create(targetObject, typeof(int));
			((int[])array)[index] = (int)entry.GetContent();
		}
		else if (elementType == typeof(uint))
		{
			StackEntry entry = StackEntry.Create(targetObject, typeof(uint));
			((uint[])array)[index] = (uint)entry.GetContent();
		}
		else if (elementType.IsEnum)
		{
			interpreter.StoreElement(elementType, targetObject, index, array);
		}
		else
		{
			interpreter.StoreElement(typeof(int), targetObject, index, array);
		}
	}

	/// <summary>
	/// String tokens share the TokenObjects cache. Kind 0 tokens resolve through the module every
	/// time and are never cached.
	/// </summary>
	private string ResolveString(int token)
	{
		string result;
		Dictionary<int, object> dictionary = TokenObjects;
		Monitor.Enter(dictionary);
		try
		{
			object value;
			if (TokenObjects.TryGetValue(token, out value))
			{
				result = (string)value;
			}
			else
			{
				global::MethodKey key = ReadTypeSignature(token);
				if (key.GetKind() == 0)
				{
					result = DeclaringModule.ResolveString(key.GetToken());
				}
				else
				{
					string text = ((TypeNameDescriptor)key.GetDescriptor()).GetText();
					TokenObjects.Add(token, text);
					result = text;
				}
			}
		}
		finally
		{
			Monitor.Exit(dictionary);
		}
		return result;
	}

	private static void ExecuteMethodBase(ILInterpreter interpreter, StackEntry operand)
	{
		Int32Value value = (Int32Value)operand;
		MethodBase method = interpreter.ResolveMethod(value.GetValue());
		interpreter.InvokeMethod(method, false);
	}

	private void DoNothing()
	{
	}

	private static void EmitCastIfNeeded(ILGenerator il, Type type)
	{
		// object needs no cast. Every other type gets a castclass, which throws
		// InvalidCastException at run time on a mismatch.
		if (type == TypeHelper.ObjectType)
		{
			return;
		}
		il.Emit(OpCodes.Castclass, type);
	}
}
