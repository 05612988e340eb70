using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;

internal sealed partial class ILInterpreter
{
	private bool TryInvokeArrayAddress(MethodBase method, object target, ref object result, object[] arguments)
	{
		if (!method.IsStatic && method.Name == StringDecoder.GetString(1905222741))
		{
			MethodInfo methodInfo = method as MethodInfo;
			if (methodInfo == null)
			{
				return false;
			}
			Type type = methodInfo.ReturnType;
			if (!type.IsByRef)
			{
				return false;
			}
			type = type.GetElementType();
			int count = arguments.Length;
			// Only the first argument is checked for being an int. Every argument is then cast to
			// int as an index, so a non-int index throws InvalidCastException.
			if (count < 1 || !(arguments[0] is int))
			{
				return false;
			}
			int[] indices = new int[count];
			for (int i = 0; i < count; i++)
			{
				indices[i] = (int)arguments[i];
			}
			// The result stands for one element, given by array, indices and element type, rather
			// than holding a copy of its value.
			ArrayIndexValue element = new ArrayIndexValue();
			element.SetItems((Array)target);
			element.SetIndices(indices);
			element.SetElementType(type);
			result = element;
			return true;
		}
		return false;
	}

	private static object InvokeWithCompilation(MethodBase method, object target, object[] arguments, bool isVirtualCall)
	{
		MethodKey key = new MethodKey(method, isVirtualCall);
		CompiledMethod compiled = FindCompiledMethod(key);
		if (compiled == null)
		{
			bool compile;
			lock (MethodTokens)
			{
				int count;
				MethodTokens.TryGetValue(method, out count);
				// Each call through reflection adds one to a per-method counter. On reaching 50
				// the method is compiled, and its counter entry is removed after compiling.
				compile = count >= 50;
				if (!compile)
				{
					MethodTokens[method] = count + 1;
				}
			}
			// Compile instead of calling through reflection when any of these holds: the method
			// has already been called 50 times, the call is non-virtual on a null target to an
			// instance method that is not a constructor, the method has a by-ref parameter, or it
			// uses the varargs convention. Otherwise the call goes through InvokeMethodBase.
			compile = compile || !isVirtualCall && target == null && !method.IsStatic && !method.IsConstructor || HasByRefParameter(method) || (method.CallingConvention & CallingConventions.Any) == CallingConventions.VarArgs;
			if (!compile)
			{
				return InvokeMethodBase(method, target, arguments);
			}
			compiled = CompileMethod(key);
			lock (MethodTokens)
			{
				MethodTokens.Remove(method);
			}
		}
		return compiled.Invoke(target, arguments);
	}

	private static void HandleStoreLocalIndexed(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.StoreLocal2(((IndexOperand)operand).GetIndex());
	}

	private static void HandleLoadElementSingle(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushArrayElement(typeof(float));
	}

	private static void HandleNop(ILInterpreter interpreter, StackEntry operand)
	{
	}

	private static void HandleCompareGreater(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry right = interpreter.PopValue();
		StackEntry left = interpreter.PopValue();
		// The result is pushed as Int32 1 or 0.
		interpreter.PushOperand(new Int32Value(IsGreater(left, right) ? 1 : 0));
	}

	private static void HandleConvertToUInt16Checked(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.ConvertOperandToUShort(true);
	}

	private static void HandleLoadInjallaRioouble(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.LoadIndirect(typeof(double));
	}

	private static void HandleLoadFunction(ILInterpreter interpreter, StackEntry operand)
	{
		Int32Value token = (Int32Value)operand;
		MethodBase methodBase = interpreter.ResolveMethod(token.GetValue());
		MethodSource source = new MethodSource();
		source.SetMethod(methodBase);
		interpreter.PushOperand(source);
	}

	private static void HandleInitObject(ILInterpreter interpreter, StackEntry operand)
	{
		Type type = interpreter.ResolveType(((Int32Value)operand).GetValue(), true);
		LocalSlotMarker slot = (LocalSlotMarker)interpreter.PopValue();
		if (type.IsValueType)
		{
			object target = interpreter.ResolveReference(slot).GetContent();
			if (TypeHelper.IsNullableType(type))
			{
				// A Nullable is cleared by storing an empty typed reference, which reads back as
				// no value.
				ObjectReferenceValue empty = new ObjectReferenceValue();
				empty.SetType(type);
				interpreter.StoreIndirect(slot, empty);
			}
			else
			{
				// The boxed struct held by the slot is reset in place by setting every instance
				// field to its default. This works only because FieldInfo.SetValue on a box
				// changes that same box.
				FieldInfo[] fields = type.GetFields(BindingFlags.FlattenHierarchy | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				foreach (FieldInfo fieldInfo in fields)
				{
					fieldInfo.SetValue(target, GetDefaultValue(fieldInfo.FieldType));
				}
			}
		}
		else
		{
			// For reference types, initialising an object stores null through the address.
			interpreter.StoreIndirect(slot, new ObjectReferenceValue());
		}
	}

	private static void HandleConvertToByteChecked(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry entry = interpreter.PopValue();
		int kind = entry.GetKind();
		byte value;
		switch (kind)
		{
		case 7:
			// A negative Int32 fails the checked cast to uint, so it throws OverflowException, as
			// does any value above 255.
			value = checked((byte)(uint)((Int32Value)entry).GetValue());
			break;
		case 2:
			value = checked((byte)Convert.ToUInt64(((BoxedValue)entry).GetValue()));
			break;
		case 22:
			value = checked((byte)(ulong)((Int64Value)entry).GetValue());
			break;
		case 8:
			// A checked double-to-byte cast throws OverflowException for NaN and for values
			// outside 0 to 255. For example, 256.0 throws and 255.9 gives 255.
			value = checked((byte)((DoubleValue)entry).GetValue());
			break;
		case 15:
			if (IntPtr.Size == 4)
			{
				value = checked((byte)(uint)(int)(IntPtr)((PointerValue)entry).GetPointer());
			}
			else
			{
				value = checked((byte)(ulong)(long)(IntPtr)((PointerValue)entry).GetPointer());
			}
			break;
		default:
			throw new InvalidOperationException();
		}
		interpreter.PushOperand(new Int32Value(value));
	}

	private static void HandleBinaryChecked(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.ApplyBinaryWithFlags(true, false);
	}

	private static string FormatMethodSignature(MethodBase method)
	{
		Type type = method.DeclaringType;
		ParameterInfo[] parameters = method.GetParameters();
		string[] array = new string[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			ParameterInfo parameterInfo = parameters[i];
			array[i] = string.Format(StringDecoder.GetString(1905222522), parameterInfo.ParameterType, parameterInfo.Name);
		}
		string text = string.Join(StringDecoder.GetString(1905222532), array);
		return type.FullName + StringDecoder.GetString(1905222541) + method.Name + StringDecoder.GetString(1905222549) + text + StringDecoder.GetString(1905222557);
	}

	private static void HandleBranchLessThan(ILInterpreter interpreter, StackEntry operand)
	{
		// The right operand is on top, so it is popped first. The branch is taken by setting the
		// next token, and otherwise execution falls through.
		StackEntry right = interpreter.PopValue();
		if (IsLessThan2(interpreter.PopValue(), right))
		{
			uint target = ((BranchOffset)operand).GetTarget();
			interpreter.SetLastToken(target);
		}
	}

	private bool TryInvokeIntrinsic(MethodBase method, object target, ref object result, object[] arguments)
	{
		Type declaringType = method.DeclaringType;
		if (declaringType == null)
		{
			return false;
		}
		if (TypeHelper.IsNullableType(declaringType))
		{
			if (string.Equals(method.Name, StringDecoder.GetString(1905222759), StringComparison.Ordinal))
			{
				result = target != null;
			}
			else if (string.Equals(method.Name, StringDecoder.GetString(1905222778), StringComparison.Ordinal))
			{
				if (target == null)
				{
					// Reading Value from a null bool? throws InvalidOperationException, the same
					// error Nullable<T>.Value gives when it has no value.
					return ((bool?)null).Value;
				}
				result = target;
			}
			else if (method.Name.Equals(StringDecoder.GetString(1905222794), StringComparison.Ordinal))
			{
				if (target == null)
				{
					// With a null target, the result is a new instance of the underlying type,
					// which is its default value.
					result = Activator.CreateInstance(Nullable.GetUnderlyingType(method.DeclaringType));
				}
				else
				{
					result = target;
				}
			}
			else
			{
				// Any other Nullable member on a null instance target returns null here. Static
				// members and non-null targets return false and are not handled here.
				if (target != null || method.IsStatic)
				{
					return false;
				}
				result = null;
			}
			return true;
		}
		if (declaringType == AssemblyType)
		{
			if (method.Name.Equals(StringDecoder.GetString(1905222818), StringComparison.Ordinal))
			{
				result = TypeHelper.ExecutingAssembly;
				return true;
			}
			// The first Assembly found in ArgumentValues is the answer. If none is found, control
			// reaches the final return false.
			if (ArgumentValues != null && method.Name == StringDecoder.GetString(1905222841))
			{
				foreach (object value in ArgumentValues)
				{
					Assembly assembly = value as Assembly;
					if (assembly == null)
					{
						continue;
					}
					result = assembly;
					return true;
				}
			}
		}
		else if (declaringType == MethodBaseType)
		{
			if (method.Name == StringDecoder.GetString(1905222870))
			{
				if (ArgumentValues != null)
				{
					MethodBase methodBase = null;
					foreach (object value in ArgumentValues)
					{
						methodBase = value as MethodBase;
						if (methodBase != null)
						{
							result = methodBase;
							return true;
						}
					}
				}
				// GetCurrentMethod reports this method itself. It is used only when ArgumentValues
				// holds no MethodBase.
				result = MethodBase.GetCurrentMethod();
				return true;
			}
		}
		else if (declaringType.IsArray && declaringType.GetArrayRank() >= 2)
		{
			return TryInvokeArrayAddress(method, target, ref result, arguments);
		}
		return false;
	}

	private static void HandleLoadElementUInt16(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushArrayElement(typeof(ushort));
	}

	private static StackEntry Subtract(StackEntry left, StackEntry right, bool checkOverflow, bool isUnsigned)
	{
		if (left.GetKind() == 7)
		{
			if (right.GetKind() == 7)
			{
				if (!isUnsigned)
				{
					int first = ((Int32Value)left).GetValue();
					int second = ((Int32Value)right).GetValue();
					int difference;
					if (checkOverflow)
					{
						difference = checked(first - second);
					}
					else
					{
						difference = first - second;
					}
					return new Int32Value(difference);
				}
				// The unsigned path reinterprets both bits as uint. Checked, 1 - 2 throws.
				// Unchecked, it wraps to 0xFFFFFFFF, which is stored as -1.
				uint firstUnsigned = (uint)((Int32Value)left).GetValue();
				uint secondUnsigned = (uint)((Int32Value)right).GetValue();
				uint unsignedDifference;
				if (checkOverflow)
				{
					unsignedDifference = checked(firstUnsigned - secondUnsigned);
				}
				else
				{
					unsignedDifference = firstUnsigned - secondUnsigned;
				}
				return new Int32Value((int)unsignedDifference);
			}
			if (right.GetKind() == 22)
			{
				// When an Int32 meets an Int64, the Int32 is sign-extended so both operands are
				// 64-bit.
				return ComputeSubtract(new Int64Value((long)((Int32Value)left).GetValue()), right, checkOverflow, isUnsigned);
			}
			if (right.GetKind() == 2)
			{
				// An enum operand is widened by its underlying type: long and ulong enums become
				// 64-bit, all others 32-bit.
				Type underlyingType = Enum.GetUnderlyingType(right.GetContent().GetType());
				if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
				{
					return ComputeSubtract(new Int64Value((long)((Int32Value)left).GetValue()), new Int64Value(Convert.ToInt64(right.GetContent())), checkOverflow, isUnsigned);
				}
				return Subtract(left, new Int32Value(Convert.ToInt32(right.GetContent())), checkOverflow, isUnsigned);
			}
		}
		if (left.GetKind() == 22)
		{
			if (right.GetKind() == 22)
			{
				return ComputeSubtract(left, right, checkOverflow, isUnsigned);
			}
			if (right.GetKind() == 7)
			{
				return ComputeSubtract(left, new Int64Value((long)((Int32Value)right).GetValue()), checkOverflow, isUnsigned);
			}
			if (right.GetKind() == 2)
			{
				Type underlyingType2 = Enum.GetUnderlyingType(right.GetContent().GetType());
				if (underlyingType2 == typeof(long) || underlyingType2 == typeof(ulong))
				{
					return ComputeSubtract(left, new Int64Value(Convert.ToInt64(right.GetContent())), checkOverflow, isUnsigned);
				}
				return ComputeSubtract(left, new Int32Value(Convert.ToInt32(right.GetContent())), checkOverflow, isUnsigned);
			}
		}
		// Doubles are subtracted only with doubles. Mixing a double with an integer reaches the
		// throw below.
		if (left.GetKind() == 8 && right.GetKind() == 8)
		{
			DoubleValue result = new DoubleValue();
			result.SetValue(((DoubleValue)left).GetValue() - ((DoubleValue)right).GetValue());
			return result;
		}
		if (left.GetKind() == 2)
		{
			Type underlyingType3 = Enum.GetUnderlyingType(left.GetContent().GetType());
			if (underlyingType3 == typeof(long) || underlyingType3 == typeof(ulong))
			{
				return Subtract(new Int64Value(Convert.ToInt64(left.GetContent())), right, checkOverflow, isUnsigned);
			}
			return Subtract(new Int32Value(Convert.ToInt32(left.GetContent())), right, checkOverflow, isUnsigned);
		}
		throw new InvalidOperationException();
	}

	private static void HandleConvertToSByteChecked(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.ConvertToSByte(true);
	}

	private static void HandleStoreLocalToken(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.StoreLocal2(((TokenOperand)operand).GetToken());
	}

	private void LoadIndirect(Type type)
	{
		LocalSlotMarker slot = (LocalSlotMarker)PopValue();
		PushOperand(StackEntry.FromObject(ResolveReference(slot).GetContent(), type));
	}

	private static void HandleLoadVirtualFunction(ILInterpreter interpreter, StackEntry operand)
	{
		Int32Value token = (Int32Value)operand;
		MethodBase method = interpreter.ResolveMethod(token.GetValue());
		Type declaringType = method.DeclaringType;
		Type instanceType = interpreter.PopValue().GetContent().GetType();
		ParameterInfo[] parameters = method.GetParameters();
		Type[] parameterTypes = new Type[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			parameterTypes[i] = parameters[i].ParameterType;
		}
		MethodBase target = null;
		// Walks from the runtime type up toward the declaring type, stopping before it. The first
		// declared method with matching name and exact parameter types whose base definition is
		// the resolved method is taken as the override.
		for (Type type = instanceType; type != null && type != declaringType; type = type.BaseType)
		{
			MethodInfo candidate = type.GetMethod(method.Name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.ExactBinding, null, CallingConventions.Any, parameterTypes, null);
			if (candidate != null && candidate.GetBaseDefinition() == method)
			{
				target = candidate;
				break;
			}
		}
		// If no override is found, the resolved method itself is used.
		if (target == null)
		{
			target = method;
		}
		MethodSource source = new MethodSource();
		source.SetMethod(target);
		interpreter.PushOperand(source);
	}

	private void EnsureOpcodeTable()
	{
		if (!Host.IsInitialized())
		{
			// Double-checked lock, so the table is built once per Host. SetInitialized comes last
			// so other threads see the flag only after the table is assigned.
			lock (Host)
			{
				if (!Host.IsInitialized())
				{
					Dictionary<int, OpcodeHandler> table = BuildOpcodeTable(Host);
					InternalCallTable = table;
					DoNothing();
					Host.SetInitialized(true);
				}
			}
		}
		// A caller that finds the host already initialised may still have a null table, and builds
		// its own here.
		if (InternalCallTable == null)
		{
			InternalCallTable = BuildOpcodeTable(Host);
		}
	}

	private static void HandleLoadElementSByte(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushArrayElement(typeof(sbyte));
	}

	private static void HandleCheckFinite(ILInterpreter interpreter, StackEntry operand)
	{
		DoubleValue value = (DoubleValue)interpreter.PopValue();
		if (double.IsNaN(value.GetValue()) || double.IsInfinity(value.GetValue()))
		{
			throw new OverflowException(StringDecoder.GetString(1905223792));
		}
		// A finite value is pushed back unchanged. NaN and infinities throw OverflowException.
		interpreter.PushOperand(value);
	}

	private static void HandleLoadElementByte(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushArrayElement(typeof(byte));
	}

	private static void HandleStoreStaticField(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).GetValue();
		FieldInfo fieldInfo = interpreter.GetFieldInfo(token);
		// The value is converted to the field type before storing, so a 32-bit stack value can
		// fill, for example, a short field.
		StackEntry value = StackEntry.FromObject(interpreter.PopValue().GetContent(), fieldInfo.FieldType);
		fieldInfo.SetValue(null, value.GetContent());
	}

	private static void HandleConvertToUInt64(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry entry = interpreter.PopValue();
		int kind = entry.GetKind();
		long value;
		switch (kind)
		{
		case 7:
			// An Int32 is zero-extended, so -1 becomes 4294967295. This case is not
			// overflow-checked.
			value = (uint)((Int32Value)entry).GetValue();
			break;
		case 2:
			value = checked((long)Convert.ToUInt64(((BoxedValue)entry).GetValue()));
			break;
		case 22:
			// This cast is checked, so a negative Int64 throws OverflowException instead of being
			// reinterpreted.
			value = checked((long)(ulong)((Int64Value)entry).GetValue());
			break;
		case 8:
			value = checked((long)((DoubleValue)entry).GetValue());
			break;
		case 15:
			if (IntPtr.Size == 4)
			{
				value = (uint)(int)(IntPtr)((PointerValue)entry).GetPointer();
			}
			else
			{
				value = checked((long)(ulong)(long)(IntPtr)((PointerValue)entry).GetPointer());
			}
			break;
		default:
			throw new InvalidOperationException();
		}
		interpreter.PushOperand(new Int64Value(value));
	}

	private void LoadLocal(int index)
	{
		// The local is cloned so later changes to the stack copy leave the local unchanged.
		PushOperand(LocalValues[index].Clone());
	}

	/// <summary>
	/// Fields are read in the exact order they are encoded. Reordering these calls misreads
	/// everything after.
	/// </summary>
	private ExecutionFrame ReadFrame(CodeReader reader)
	{
		ExecutionFrame frame = new ExecutionFrame();
		frame.SetMethodToken(reader.ReadInt32());
		frame.SetIsStatic(reader.ReadBoolean());
		frame.SetArguments(ReadArguments(reader));
		frame.SetEntries(CreateEntries(reader));
		frame.SetCode(reader.ReadCode());
		frame.SetDeclaringTypeToken(reader.ReadInt32());
		return frame;
	}

	private static void HandleCall(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.ResolveAndInvokeMethod(operand);
	}

	private void HandleEndScope()
	{
		// When no scope is open, control returns, but first rethrows ThisObject if TailCallPending
		// is set.
		if (ScopeStack.Count == 0)
		{
			if (TailCallPending)
			{
				ThrowException2(ThisObject);
			}
			return;
		}
		ExecutionScope scope = ScopeStack.Pop();
		// A scope with a context pushes it onto the stack before jumping. Otherwise the pending
		// values are reset.
		if (scope.GetContext() != null)
		{
			ObjectReferenceValue reference = new ObjectReferenceValue();
			reference.SetContent(scope.GetContext());
			PushOperand(reference);
		}
		else
		{
			ResetPendingValues();
		}
		// Execution resumes at the target stored in the scope.
		SetLastToken(scope.GetValue());
	}

	private static void HandleStoreElementInt16(ILInterpreter interpreter, StackEntry operand)
	{
		// Operands are popped in reverse push order: value, then index, then array.
		object value = interpreter.PopValue().GetContent();
		long index = interpreter.PopIndexAsLong();
		Array array = (Array)interpreter.PopValue().GetContent();
		Type elementType = array.GetType().GetElementType();
		// The same instruction stores into short, ushort and char arrays, and each is converted to
		// its own element type. Enums use their own type, and anything else falls back to short.
		if (elementType == typeof(short))
		{
			StackEntry converted = StackEntry.FromObject(value, typeof(short));
			((short[])array)[index] = (short)converted.GetContent();
		}
		else if (elementType == typeof(ushort))
		{
			StackEntry converted2 = StackEntry.FromObject(value, typeof(ushort));
			((ushort[])array)[index] = (ushort)converted2.GetContent();
		}
		else if (elementType == typeof(char))
		{
			StackEntry converted3 = StackEntry.FromObject(value, typeof(char));
			((char[])array)[index] = (char)converted3.GetContent();
		}
		else if (elementType.IsEnum)
		{
			interpreter.StoreElement(elementType, value, index, array);
		}
		else
		{
			interpreter.StoreElement(typeof(short), value, index, array);
		}
	}

	private static void HandleLoadLocal(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.LoadLocal(((IndexOperand)operand).GetIndex());
	}

	private static ExceptionHandler[] ReadExceptionHandlers(CodeReader reader)
	{
		int count = reader.ReadCount();
		ExceptionHandler[] array = new ExceptionHandler[count];
		for (int i = 0; i < count; i++)
		{
			array[i] = ReadExceptionHandler(reader);
		}
		return array;
	}

	private static void HandleLoadIndirectNativeInt(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.LoadIndirect(NativeIntType);
	}

	private static void HandlePushOperand(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushOperand(operand);
	}

	private static void HandleLoadElement(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).GetValue();
		Type type = interpreter.ResolveType(token, true);
		interpreter.PushArrayElement(type);
	}

	private static void HandleCallNative(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.CallNativeMethod(operand);
	}

	private static void HandleStoreElementInt64(ILInterpreter interpreter, StackEntry operand)
	{
		object value = interpreter.PopValue().GetContent();
		long index = interpreter.PopIndexAsLong();
		Array array = (Array)interpreter.PopValue().GetContent();
		Type elementType = array.GetType().GetElementType();
		// Long and ulong arrays each get their own conversion. Enum arrays use their element type,
		// and anything else falls back to long.
		if (elementType == typeof(long))
		{
			StackEntry converted = StackEntry.FromObject(value, typeof(long));
			((long[])array)[index] = (long)converted.GetContent();
		}
		else if (elementType == typeof(ulong))
		{
			StackEntry converted2 = StackEntry.FromObject(value, typeof(ulong));
			((ulong[])array)[index] = (ulong)converted2.GetContent();
		}
		else if (elementType.IsEnum)
		{
			interpreter.StoreElement(elementType, value, index, array);
		}
		else
		{
			interpreter.StoreElement(typeof(long), value, index, array);
		}
	}

	private void SortExceptionHandlers()
	{
		ExceptionHandler[] array = ExceptionClauses;
		// The comparison delegate is created once and cached for later sorts.
		Comparison<ExceptionHandler> comparison = ClauseOrdering.SortComparison;
		if (comparison == null)
		{
			comparison = new Comparison<ExceptionHandler>(ClauseOrdering.Instance.CompareEntries);
			ClauseOrdering.SortComparison = comparison;
		}
		// A stable sort keeps clauses that compare equal in the order they were read.
		StableSort(array, comparison);
	}

	/// <summary>
	/// Read order here must match the encoded clause layout.
	/// </summary>
	private static ExceptionHandler ReadExceptionHandler(CodeReader reader)
	{
		ExceptionHandler handler = new ExceptionHandler();
		handler.SetIsFilter(reader.ReadBoolean());
		handler.SetKind(reader.ReadInt32());
		handler.SetTryStart(reader.ReadUInt32());
		handler.SetTryEnd(reader.ReadUInt32());
		handler.SetHandlerStart(reader.ReadUInt32());
		handler.SetHandlerEnd(reader.ReadUInt32());
		return handler;
	}

	private static void HandleLoadConstant7(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushInt32(7);
	}

	public static object GetDefaultValue(Type type)
	{
		if (type.IsValueType)
		{
			return Activator.CreateInstance(type);
		}
		return null;
	}

	private static void HandleLoadIndirect(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).GetValue();
		Type type = interpreter.ResolveType(token, true);
		interpreter.LoadIndirect(type);
	}

	private static void HandleLoadElementInt64(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushArrayElement(typeof(long));
	}

	private long DecodeInt64(string text)
	{
		// The text decodes into bytes, and one Int64 is read with the same version-aware reader
		// used for method data.
		MemoryStream input = new MemoryStream(PayloadDecoder.Decode(text));
		long result = new CodeReader(new StreamAdapter(input, GetVersionCode())).ReadInt64();
		input.Dispose();
		return result;
	}

	private StackEntry[] CreateArgumentEntries(object[] arguments)
	{
		// Precondition: arguments holds at least one value per signature, including the instance
		// at index 0 for instance methods.
		MethodSignature[] signatures = CurrentFrame.GetArguments();
		int count = signatures.Length;
		StackEntry[] entries = new StackEntry[count];
		for (int i = 0; i < count; i++)
		{
			object value = arguments[i];
			Type type = ResolveType(signatures[i].GetTypeToken(), false);
			Type actualType = null;
			Type elementType = TypeHelper.StripOneElementType(type);
			// For object and Nullable parameters the declared type is kept. Boxing a Nullable
			// produces its underlying type or null, so the runtime type would lose the Nullable
			// type.
			if (elementType == TypeHelper.ObjectType || TypeHelper.IsNullableType(elementType))
			{
				actualType = type;
			}
			else
			{
				actualType = ((value == null) ? type : value.GetType());
			}
			if (value != null && !type.IsAssignableFrom(actualType) && type.IsByRef && !type.GetElementType().IsAssignableFrom(actualType))
			{
				throw new ArgumentException(string.Format(StringDecoder.GetString(1905223925), actualType, type));
			}
			entries[i] = StackEntry.FromObject(value, actualType);
		}
		// For an instance method on a value type, argument 0 is wrapped as a reference so writes
		// through this reach the caller's value.
		if (!CurrentFrame.IsStatic() && ResolveType(CurrentFrame.GetDeclaringTypeToken(), false).IsValueType)
		{
			ArrayElementRef reference = new ArrayElementRef();
			reference.SetTarget(entries[0]);
			entries[0] = reference;
		}
		// By-ref parameters are wrapped the same way so stores through them reach the shared
		// entry.
		for (int j = 0; j < count; j++)
		{
			if (signatures[j].IsByRef())
			{
				ArrayElementRef reference2 = new ArrayElementRef();
				reference2.SetTarget(entries[j]);
				entries[j] = reference2;
			}
		}
		return entries;
	}

	private static void HandleUnsupported(ILInterpreter interpreter, StackEntry operand)
	{
		throw new NotSupportedException(StringDecoder.GetString(1905223354));
	}

	private static void HandleUnsupportedReference(ILInterpreter interpreter, StackEntry operand)
	{
		throw new NotSupportedException(StringDecoder.GetString(1905222992));
	}

	private StackEntry BitwiseNot(StackEntry entry)
	{
		if (entry.GetKind() == 7)
		{
			int value = ((Int32Value)entry).GetValue();
			Int32Value result = new Int32Value();
			// For example, ~5 is -6. Enums follow the same 32- or 64-bit split as subtraction.
			result.SetValue(~value);
			return result;
		}
		if (entry.GetKind() == 22)
		{
			long value2 = ((Int64Value)entry).GetValue();
			Int64Value result2 = new Int64Value();
			result2.SetValue(~value2);
			return result2;
		}
		if (entry.GetKind() == 2)
		{
			Type underlyingType = Enum.GetUnderlyingType(entry.GetContent().GetType());
			if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
			{
				return new Int64Value(~Convert.ToInt64(entry.GetContent()));
			}
			return new Int32Value(~Convert.ToInt32(entry.GetContent()));
		}
		throw new InvalidOperationException();
	}

	private static string FormatErrorMessage(string first, string second)
	{
		string text = typeof(ILInterpreter).Assembly.FullName;
		return string.Concat(StringDecoder.GetString(1905223452), first, StringDecoder.GetString(1905223474), second, StringDecoder.GetString(1905223488), Environment.NewLine, 
			Environment.NewLine, StringDecoder.GetString(1905223507), text, StringDecoder.GetString(1905223520));
	}

	private static void HandleConvertToDouble(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry entry = interpreter.PopValue();
		int kind = entry.GetKind();
		double value;
		switch (kind)
		{
		case 7:
			// An Int32 converts exactly, for example -3 becomes -3.0.
			value = ((Int32Value)entry).GetValue();
			break;
		case 2:
			value = Convert.ToUInt64(((BoxedValue)entry).GetValue());
			break;
		case 22:
			value = ((Int64Value)entry).GetValue();
			break;
		case 8:
			value = ((DoubleValue)entry).GetValue();
			break;
		default:
			throw new InvalidOperationException();
		}
		DoubleValue result = new DoubleValue();
		result.SetValue(value);
		interpreter.PushOperand(result);
	}

	private static void HandleConvertUnchecked(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.EmitConvertedValue(false);
	}

	private bool TryInvokeRuntimeHelpers(MethodBase method, object target, StackEntry[] entries, object[] arguments, bool isVirtualCall, ref object result)
	{
		Type declaringType = method.DeclaringType;
		if (declaringType == null)
		{
			return false;
		}
		// Matching the full signature text as well as the name and two arguments picks one exact
		// overload. That overload is answered by ArrayHelper instead of being invoked.
		if (declaringType == RuntimeHelpersType && method.Name == StringDecoder.GetString(1905223839) && arguments.Length == 2 && method.ToString() == StringDecoder.GetString(1905223857))
		{
			ArrayHelper.InitializeArray((Array)arguments[0], (RuntimeFieldHandle)arguments[1]);
			return true;
		}
		return false;
	}

	private static void HandleStoreLocal3(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.StoreLocal(3);
	}

	private static void HandleCompareUnsigned(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushCompareWithSign(false);
	}

	private static void HandleLoadConstant4(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.PushInt32(4);
	}

	/// <summary>
	/// Both attempts swallow every exception, so this method never throws. If the first call
	/// succeeds, the serialization round-trip is skipped.
	/// </summary>
	private static void PreserveStackTrace(Exception exception)
	{
		MethodInfo methodInfo = null;
		try
		{
			methodInfo = typeof(Exception).GetMethod(StringDecoder.GetString(1905223157), BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
			if (methodInfo != null)
			{
				methodInfo.Invoke(exception, null);
				return;
			}
		}
		catch
		{
		}
		try
		{
			Type type = exception.GetType();
			if (type.IsSerializable)
			{
				// Fallback: the exception's own data is run through GetObjectData and
				// ObjectManager fixups with a cross-AppDomain context.
				StreamingContext context = new StreamingContext(StreamingContextStates.CrossAppDomain);
				ObjectManager objectManager = new ObjectManager(null, context);
				SerializationInfo serializationInfo = new SerializationInfo(type, new FormatterConverter());
				exception.GetObjectData(serializationInfo, context);
				objectManager.RegisterObject(exception, 1L, serializationInfo);
				objectManager.DoFixups();
			}
		}
		catch
		{
		}
	}

	private static void HandleIgnored(ILInterpreter interpreter, StackEntry operand)
	{
	}

	private static void HandleLoadFieldAddress(ILInterpreter interpreter, StackEntry operand)
	{
		int token = ((Int32Value)operand).GetValue();
		FieldInfo fieldInfo = interpreter.GetFieldInfo(token);
		StackEntry entry = interpreter.PopValue();
		LocalSlotMarker slot = entry as LocalSlotMarker;
		// When the address comes from a local slot, the owner is the object that slot refers to.
		// The slot is passed along as well.
		object owner = ((slot == null) ? entry.GetContent() : interpreter.ResolveReference(slot).GetContent());
		interpreter.PushOperand(new FieldPointer(fieldInfo, owner, slot));
	}

	private static void HandleNot(ILInterpreter interpreter, StackEntry operand)
	{
		StackEntry entry = interpreter.PopValue();
		interpreter.PushOperand(interpreter.BitwiseNot(entry));
	}

	private static void HandleStoreField(ILInterpreter interpreter, StackEntry operand)
	{
		interpreter.StoreFieldValue();
	}
}
