/*
 * Opcode handlers for a stack-based interpreter. Each static handler receives the HandlerTable and
 * its decoded operand, pops inputs with PopPendingValue (the last pushed comes first), and pushes
 * results with PushValue. Numeric handlers branch on GetKind: the casts pair kind 1 with
 * IntegerValue, 8 with DoubleVariant, 13 with LongValue, 19 with an enum, and 0 with
 * NativeIntValue. Call handlers turn a token into a MethodBase, may redirect it through
 * pendingInstanceType, and run it either by reflection or through a delegate that CreateInvoker
 * builds from emitted IL.
 */
using System;

internal sealed partial class HandlerTable {
	/// <summary>
	/// Pops one value and pushes its unsigned reading as a LongValue. For example, IntegerValue -1
	/// is zero-extended to 4294967295.
	/// </summary>
	private static void ConvertToLong(HandlerTable handlers, ValueBase2 operand)
	{
		ValueBase2 value = handlers.PopPendingValue();
		int kind = value.GetKind();
		long result;
		if (kind != 1)
		{
			if (kind != 8)
			{
				if (kind != 13)
				{
					if (kind != 19)
					{
						// Any kind other than 1, 8, 13, 19 and 0 is rejected here.
						if (kind != 0)
						{
							throw new global::System.InvalidOperationException();
						}
						// On 32-bit processes the native int is zero-extended without a check. On
						// 64-bit processes the checked chain throws OverflowException for a
						// negative value, because the (ulong) conversion sits inside checked.
						if (global::System.IntPtr.Size == 4)
						{
							result = (long)(uint)(int)((NativeIntValue)value).GetValue();
						}
						else
						{
							result = checked((long)(ulong)(long)((NativeIntValue)value).GetValue());
						}
					}
					else
					{
						// Convert.ToUInt64 throws on a negative enum value, and the checked cast
						// throws above long.MaxValue.
						result = checked((long)global::System.Convert.ToUInt64(((EnumHolder)value).GetEnumValue()));
					}
				}
				else
				{
					// A negative long throws OverflowException here: inside checked, the (ulong)
					// conversion is checked as well.
					result = checked((long)(ulong)((LongValue)value).GetValue());
				}
			}
			else
			{
				// Throws OverflowException when the double lies outside the long range.
				result = checked((long)((DoubleVariant)value).GetValue());
			}
		}
		else
		{
			result = (long)(uint)((IntegerValue)value).GetValue();
		}
		handlers.PushValue(new LongValue(result));
	}

	/// <summary>
	/// The virtualCall flag only takes effect on the compiled path. When FeatureProbe reports no
	/// support, InvokeOrConstruct is used and the flag is ignored.
	/// </summary>
	private static object InvokeMethod(global::System.Reflection.MethodBase method, object target, object[] arguments, bool virtualCall)
	{
		if (!HandlerTable.FeatureProbe.IsSupported)
		{
			return HandlerTable.InvokeOrConstruct(method, target, arguments);
		}
		return HandlerTable.InvokeCompiled(method, target, arguments, virtualCall);
	}

	/// <summary>
	/// Pushes a CopyableItem that wraps the LocalSlots entry itself, not a copy of its current
	/// value. The ushort operand is the slot index.
	/// </summary>
	private static void LoadSlotReference(HandlerTable handlers, ValueBase2 operand)
	{
		UShortValue slotIndex = (UShortValue)operand;
		CopyableItem item = new CopyableItem();
		item.SetPayload(handlers.LocalSlots[(int)slotIndex.GetValue()]);
		handlers.PushValue(item);
	}

	private static void PushDefaultUInt16(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.LoadTypedValue(typeof(ushort));
	}

	/// <summary>
	/// Returns a new value and leaves the input untouched. An enum is first widened to its
	/// underlying size and then negated through the recursive call. For example, an enum backed by
	/// byte with value 5 becomes IntegerValue 5, which yields -5. Enums backed by long or ulong go
	/// through LongValue instead.
	/// </summary>
	private ValueBase2 NegateValue(ValueBase2 value)
	{
		if (value.GetKind() == 1)
		{
			return new IntegerValue(-((IntegerValue)value).GetValue());
		}
		if (value.GetKind() == 13)
		{
			return new LongValue(-((LongValue)value).GetValue());
		}
		if (value.GetKind() == 8)
		{
			DoubleVariant negated = new DoubleVariant();
			negated.SetValue(-((DoubleVariant)value).GetValue());
			return negated;
		}
		if (value.GetKind() != 19)
		{
			throw new global::System.InvalidOperationException();
		}
		global::System.Type underlyingType = global::System.Enum.GetUnderlyingType(value.GetObjectValue().GetType());
		if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
		{
			return this.NegateValue(new LongValue(global::System.Convert.ToInt64(value.GetObjectValue())));
		}
		return this.NegateValue(new IntegerValue(global::System.Convert.ToInt32(value.GetObjectValue())));
	}

	/// <summary>
	/// ValueBase2.Create converts the value to elementType before Array.SetValue is called, so the
	/// boxed object matches the element type. The index is a long, as SetValue accepts.
	/// </summary>
	private void StoreArrayElement(global::System.Type elementType, object value, long index, global::System.Array array)
	{
		ValueBase2 converted = ValueBase2.Create(value, elementType);
		array.SetValue(converted.GetObjectValue(), index);
	}

	/// <summary>
	/// The integer operand is a token that ResolveStringToken turns into the pushed string.
	/// </summary>
	private static void LoadString(HandlerTable handlers, ValueBase2 operand)
	{
		StringValueWrapper text = new StringValueWrapper();
		text.SetValue(handlers.ResolveStringToken(((IntegerValue)operand).GetValue()));
		handlers.PushValue(text);
	}

	/// <summary>
	/// The type token is resolved before the target reference is popped. Reference types get a
	/// fresh AngleOption written to the target. Nullable types get an AngleOption that carries the
	/// type. Any other value type has each instance field reset to CreateDefaultValue on the object
	/// loaded from the target.
	/// </summary>
	private static void InitializeObject(HandlerTable handlers, ValueBase2 operand)
	{
		int typeToken = ((IntegerValue)operand).GetValue();
		global::System.Type type = handlers.ResolveType(typeToken, true);
		ReferenceNodeBase target = (ReferenceNodeBase)handlers.PopPendingValue();
		if (!type.IsValueType)
		{
			handlers.StoreToTarget(target, new AngleOption());
			return;
		}
		object value = handlers.LoadStoreTarget(target).GetObjectValue();
		if (TypeHelper.IsNullableType(type))
		{
			AngleOption option = new AngleOption();
			option.SetType(type);
			handlers.StoreToTarget(target, option);
			return;
		}
		global::System.Reflection.FieldInfo[] fields = type.GetFields(global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.FlattenHierarchy);
		for (int i = 0; i < fields.Length; i++)
		{
			fields[i].SetValue(value, HandlerTable.CreateDefaultValue(fields[i].FieldType));
		}
	}

	private static bool AlwaysFalse()
	{
		return false;
	}

	/// <summary>
	/// Pops the right operand first and then the left, because the left was pushed earlier. Both go
	/// to DivideValues with the unsigned flag, and the result is pushed.
	/// </summary>
	private void CompareValues(bool unsigned)
	{
		ValueBase2 right = this.PopPendingValue();
		ValueBase2 left = this.PopPendingValue();
		this.PushValue(this.DivideValues(left, right, unsigned));
	}

	private static void ThrowUnsupported(HandlerTable handlers, ValueBase2 operand)
	{
		// The message text comes from ResourceStrings by numeric id.
		throw new global::System.NotSupportedException(global::ResourceStrings.GetString(1061110489));
	}

	/// <summary>
	/// Matches a generic method definition against a header signature. Parameter counts must equal
	/// the primary block count, and generic arity must equal the secondary block count. The score
	/// sums the per-parameter MatchTypeSignature values; for example, parameter scores 2 and 1 give
	/// 3.
	/// </summary>
	private bool MatchGenericMethod(global::System.Reflection.MethodInfo method, ArchiveHeader header, global::System.Type[] genericArguments, out int score)
	{
		score = 0;
		if (!method.IsGenericMethodDefinition)
		{
			return false;
		}
		global::System.Reflection.ParameterInfo[] parameters = method.GetParameters();
		if (parameters.Length != header.GetPrimaryBlocks().Length)
		{
			return false;
		}
		if (method.GetGenericArguments().Length != header.GetSecondaryBlocks().Length)
		{
			return false;
		}
		// Index -1 stands for the return type, which is checked against GetSecondaryBlock but
		// never adds to the score.
		for (int i = -1; i < parameters.Length; i++)
		{
			global::System.Type type = (i == -1) ? method.ReturnType : parameters[i].ParameterType;
			// Only generic parameters declared by a method are substituted, taken by position from
			// genericArguments. A null entry keeps the open parameter.
			if (genericArguments != null && type.IsGenericParameter)
			{
				global::System.Reflection.MethodBase declaringMethod = type.DeclaringMethod;
				if (declaringMethod != null)
				{
					type = (genericArguments[type.GenericParameterPosition] ?? type);
				}
			}
			StateHolder expected = (i == -1) ? header.GetSecondaryBlock() : header.GetPrimaryBlocks()[i];
			// A null expected block places no constraint on that position.
			if (expected != null)
			{
				int num;
				if (!this.MatchTypeSignature(type, expected, out num))
				{
					return false;
				}
				if (i >= 0)
				{
					score += num;
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Pops right, then left, and calls SetAlignment with the uint operand only when
	/// IsGreaterThanValue(left, right) holds.
	/// </summary>
	private static void StoreUIntIfMatch(HandlerTable handlers, ValueBase2 operand)
	{
		ValueBase2 right = handlers.PopPendingValue();
		if (HandlerTable.IsGreaterThanValue(handlers.PopPendingValue(), right))
		{
			handlers.SetAlignment(((UnsignedIntVariant)operand).GetValue());
		}
	}

	/// <summary>
	/// The resolved type lasts only for the next CallMethod, which uses it to redirect the call and
	/// then clears it.
	/// </summary>
	private static void SetPendingType(HandlerTable handlers, ValueBase2 operand)
	{
		int typeToken = ((IntegerValue)operand).GetValue();
		handlers.pendingInstanceType = handlers.ResolveType(typeToken, true);
	}

	/// <summary>
	/// The value, index and array are popped in reverse of their push order. Arrays of sbyte, byte
	/// and bool are written through typed indexers after conversion. Enum arrays convert to their
	/// own element type, and any other element type is converted as sbyte.
	/// </summary>
	private static void StoreElementByType(HandlerTable handlers, ValueBase2 operand)
	{
		object value = handlers.PopPendingValue().GetObjectValue();
		long index = handlers.PopInt64();
		Array array = (Array)handlers.PopPendingValue().GetObjectValue();
		global::System.Type elementType = array.GetType().GetElementType();
		if (elementType == typeof(sbyte))
		{
			ValueBase2 converted = ValueBase2.Create(value, typeof(sbyte));
			((sbyte[])array)[index] = (sbyte)converted.GetObjectValue();
			return;
		}
		if (elementType == typeof(byte))
		{
			ValueBase2 converted = ValueBase2.Create(value, typeof(byte));
			((byte[])array)[index] = (byte)converted.GetObjectValue();
			return;
		}
		if (elementType == typeof(bool))
		{
			ValueBase2 converted = ValueBase2.Create(value, typeof(bool));
			((bool[])array)[index] = (bool)converted.GetObjectValue();
			return;
		}
		if (elementType.IsEnum)
		{
			handlers.StoreArrayElement(elementType, value, index, array);
			return;
		}
		handlers.StoreArrayElement(typeof(sbyte), value, index, array);
	}

	private static void CallMethodOne(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.DispatchCall(1);
	}

	private static void LoadConstantSeven(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.PushInt32(7);
	}

	/// <summary>
	/// Same pattern as StoreUIntIfMatch, but the test is IsGreaterThanUnsigned.
	/// </summary>
	private static void StoreUIntIfComparable(HandlerTable handlers, ValueBase2 operand)
	{
		ValueBase2 right = handlers.PopPendingValue();
		if (HandlerTable.IsGreaterThanUnsigned(handlers.PopPendingValue(), right))
		{
			handlers.SetAlignment(((UnsignedIntVariant)operand).GetValue());
		}
	}

	private static void PushFalse(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.ExecuteBooleanOp(false);
	}

	private static void PushTrue(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.ExecuteBooleanOp(true);
	}

	/// <summary>
	/// The ushort operand selects the argument slot that StoreArgumentAt writes.
	/// </summary>
	private static void JumpToOffset(HandlerTable handlers, ValueBase2 operand)
	{
		UShortValue slotIndex = (UShortValue)operand;
		handlers.StoreArgumentAt((int)slotIndex.GetValue());
	}

	private static void PassThroughValue(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.PushValue(operand);
	}

	private static void LoadTrueFalseFlags(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.ExecuteOverflowOp(true, false);
	}

	private static void BranchOnTrue(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.ExecuteCompareValues(true);
	}

	/// <summary>
	/// No castclass is emitted for object, because every reference already satisfies it.
	/// </summary>
	private static void EmitCastclass(global::System.Reflection.Emit.ILGenerator generator, global::System.Type type)
	{
		if (type == TypeHelper.ObjectType)
		{
			return;
		}
		generator.Emit(global::System.Reflection.Emit.OpCodes.Castclass, type);
	}

	/// <summary>
	/// Boxes value types and types whose root element type is a generic parameter; other reference
	/// types stay as they are.
	/// </summary>
	private static void EmitBox(global::System.Reflection.Emit.ILGenerator generator, global::System.Type type)
	{
		if (type.IsValueType || TypeHelper.GetRootElementType(type).IsGenericParameter)
		{
			generator.Emit(global::System.Reflection.Emit.OpCodes.Box, type);
		}
	}

	private static void PushInt64Zero(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.LoadTypedValue(typeof(long));
	}

	private static void ForwardValue(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.PushValue(operand);
	}

	private static void LoadTrueFalse(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.ArithmeticOp(true, false);
	}

	private static void BranchToOffset(HandlerTable handlers, ValueBase2 operand)
	{
		handlers.InvokeStoredMethod((int)((ByteWrapper)operand).GetValue());
	}

	/// <summary>
	/// Builds a DynamicMethod shaped as (object target, object[] args) returning object. It is
	/// created with skip-visibility in HandlerTable's module, so non-public members can be called.
	/// Each argument is unpacked into a typed local before the call.
	/// </summary>
	private static HandlerTable.ProxyInvoker CreateInvoker(global::System.Reflection.MethodBase method, bool virtualCall)
	{
		global::System.Reflection.Emit.DynamicMethod dynamicMethod = null;
		if (dynamicMethod == null)
		{
			dynamicMethod = new global::System.Reflection.Emit.DynamicMethod(string.Empty, TypeHelper.ObjectType, new global::System.Type[]
			{
				TypeHelper.ObjectType,
				HandlerTable.argumentArrayType
			}, typeof(HandlerTable).Module, true);
		}
		global::System.Reflection.Emit.ILGenerator ilgenerator = dynamicMethod.GetILGenerator();
		global::System.Reflection.ParameterInfo[] parameters = method.GetParameters();
		global::System.Type[] array = new global::System.Type[parameters.Length];
		global::System.Type type = null;
		for (int i = 0; i < parameters.Length; i++)
		{
			type = parameters[i].ParameterType;
			// By-ref parameter types are reduced to their element type, so that a plain local can
			// hold the value and its address can be passed later.
			if (type.IsByRef)
			{
				type = type.GetElementType();
			}
			array[i] = type;
		}
		global::System.Reflection.Emit.LocalBuilder[] array2 = new global::System.Reflection.Emit.LocalBuilder[array.Length];
		if (array2.Length != 0)
		{
			dynamicMethod.InitLocals = true;
			for (int i = 0; i < array.Length; i++)
			{
				array2[i] = ilgenerator.DeclareLocal(array[i]);
			}
		}
		for (int i = 0; i < array.Length; i++)
		{
			ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldarg_1);
			HandlerTable.EmitInt32Constant(ilgenerator, i);
			ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldelem_Ref);
			HandlerTable.EmitUnboxOrCast(ilgenerator, array[i]);
			ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Stloc, array2[i]);
		}
		bool flag = false;
		for (int i = 0; i < parameters.Length; i++)
		{
			if (parameters[i].ParameterType.IsByRef)
			{
				flag = true;
				break;
			}
		}
		// When any parameter is by-ref, the call runs inside try/finally. The finally block copies
		// each by-ref local back into the args array, so callers see out and ref results even if
		// the call throws.
		if (flag)
		{
			ilgenerator.BeginExceptionBlock();
		}
		if (!method.IsStatic && !method.IsConstructor)
		{
			ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldarg_0);
			global::System.Type declaringType = method.DeclaringType;
			// A value-type receiver is unboxed to get a managed pointer, and a direct call is
			// forced for it.
			if (declaringType.IsValueType)
			{
				ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Unbox, declaringType);
				virtualCall = false;
			}
			else
			{
				HandlerTable.EmitCastclass(ilgenerator, declaringType);
			}
		}
		for (int i = 0; i < array.Length; i++)
		{
			if (parameters[i].ParameterType.IsByRef)
			{
				ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldloca_S, array2[i]);
			}
			else
			{
				ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldloc, array2[i]);
			}
		}
		// Constructors use newobj, and a value-type result is boxed so that it fits the object
		// return.
		if (method.IsConstructor)
		{
			ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Newobj, (global::System.Reflection.ConstructorInfo)method);
			HandlerTable.EmitBox(ilgenerator, method.DeclaringType);
		}
		else
		{
			global::System.Reflection.MethodInfo methodInfo = (global::System.Reflection.MethodInfo)method;
			if (!virtualCall || method.IsStatic)
			{
				ilgenerator.EmitCall(global::System.Reflection.Emit.OpCodes.Call, methodInfo, null);
			}
			else
			{
				ilgenerator.EmitCall(global::System.Reflection.Emit.OpCodes.Callvirt, methodInfo, null);
			}
			// Void methods return null so the delegate always has a value to return.
			if (methodInfo.ReturnType == HandlerTable.voidType)
			{
				ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldnull);
			}
			else
			{
				HandlerTable.EmitBox(ilgenerator, methodInfo.ReturnType);
			}
		}
		if (flag)
		{
			// The result is kept in a local because the evaluation stack must be empty when
			// leaving a protected block. It is reloaded after EndExceptionBlock.
			global::System.Reflection.Emit.LocalBuilder local = ilgenerator.DeclareLocal(TypeHelper.ObjectType);
			ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Stloc, local);
			ilgenerator.BeginFinallyBlock();
			for (int i = 0; i < array.Length; i++)
			{
				if (parameters[i].ParameterType.IsByRef)
				{
					ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldarg_1);
					HandlerTable.EmitInt32Constant(ilgenerator, i);
					ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldloc, array2[i]);
					if (array2[i].LocalType.IsValueType || TypeHelper.GetRootElementType(array2[i].LocalType).IsGenericParameter)
					{
						ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Box, array2[i].LocalType);
					}
					ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Stelem_Ref);
				}
			}
			ilgenerator.EndExceptionBlock();
			ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ldloc, local);
		}
		ilgenerator.Emit(global::System.Reflection.Emit.OpCodes.Ret);
		return (HandlerTable.ProxyInvoker)dynamicMethod.CreateDelegate(typeof(HandlerTable.ProxyInvoker));
	}

	/// <summary>
	/// Shifts an int or long left operand right by an int count. For example, with -8 &gt;&gt; 1
	/// the signed form gives -4 and the unsigned form gives 2147483644. C# masks the count, so
	/// shifting an int by 33 acts as shifting by 1.
	/// </summary>
	private static ValueBase2 ShiftValues(ValueBase2 left, ValueBase2 right, bool unsigned)
	{
		if (left.GetKind() == 1)
		{
			if (right.GetKind() == 1)
			{
				int value = ((IntegerValue)left).GetValue();
				int shift = ((IntegerValue)right).GetValue();
				if (!unsigned)
				{
					return new IntegerValue(value >> shift);
				}
				return new IntegerValue((int)((uint)value >> shift));
			}
			// An enum shift count is converted to Int32 and the shift is retried.
			if (right.GetKind() == 19)
			{
				return HandlerTable.ShiftValues(left, new IntegerValue(global::System.Convert.ToInt32(right.GetObjectValue())), unsigned);
			}
		}
		if (left.GetKind() == 13)
		{
			if (right.GetKind() == 1)
			{
				long value = ((LongValue)left).GetValue();
				int shift = ((IntegerValue)right).GetValue();
				if (!unsigned)
				{
					return new LongValue(value >> shift);
				}
				return new LongValue((long)((ulong)value >> shift));
			}
			if (right.GetKind() == 19)
			{
				return HandlerTable.ShiftValues(left, new IntegerValue(global::System.Convert.ToInt32(right.GetObjectValue())), unsigned);
			}
		}
		// An int or long left operand with a count that is neither int nor enum also reaches this
		// throw.
		if (left.GetKind() != 19)
		{
			throw new global::System.InvalidOperationException();
		}
		// An enum left operand is widened by its underlying type and then shifted recursively.
		global::System.Type underlyingType = global::System.Enum.GetUnderlyingType(left.GetObjectValue().GetType());
		if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
		{
			return HandlerTable.ShiftValues(new LongValue(global::System.Convert.ToInt64(left.GetObjectValue())), right, unsigned);
		}
		return HandlerTable.ShiftValues(new IntegerValue(global::System.Convert.ToInt32(left.GetObjectValue())), right, unsigned);
	}

	private void CallMethod(ValueBase2 operand)
	{
		IntegerValue token = (IntegerValue)operand;
		global::System.Reflection.MethodBase methodBase = this.ResolveMethod(token.GetValue());
		// A pending type redirects the call to that type's instance method with the same name and
		// exact parameter types. The pending type is cleared whether or not such a method is
		// found.
		if (this.pendingInstanceType != null)
		{
			global::System.Reflection.ParameterInfo[] parameters = methodBase.GetParameters();
			global::System.Type[] array = new global::System.Type[parameters.Length];
			int num = 0;
			foreach (global::System.Reflection.ParameterInfo parameterInfo in parameters)
			{
				array[num++] = parameterInfo.ParameterType;
			}
			global::System.Reflection.MethodInfo method = this.pendingInstanceType.GetMethod(methodBase.Name, global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.InvokeMethod | global::System.Reflection.BindingFlags.GetProperty | global::System.Reflection.BindingFlags.SetProperty, null, array, null);
			if (method != null)
			{
				methodBase = method;
			}
			this.pendingInstanceType = null;
		}
		this.InvokeMethod(methodBase, true);
	}
}
