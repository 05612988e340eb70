using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed partial class ILInterpreter
{
	private readonly Stack<BranchEntry> PendingBlocks = new Stack<BranchEntry>();
	private static Type NativeIntType;

	private ValueWrapper PendingValue;

	private static readonly Dictionary<int, object> ConstantCache;

	private Type[] TypeArguments;

	private static Type VoidType;

	private ByteStreamReader Body;

	private bool IsUnwinding;

	private Stack<ILInterpreter.DisposableScope> FrameStack;

	private BoxDimensions[] Handlers;

	private readonly Module OwnerModule;

	private static object SyncRoot;

	private Type[] ParameterTypes;

	private static Dictionary<int, ILInterpreter.CachedRoutine> CallSiteCache;

	private uint CodeLength;

	private static readonly Dictionary<ILInterpreter.MethodKey, ILInterpreter.CompiledDelegate> CompiledCache;

	private static Type AssemblyType;

	private object[] Arguments;

	private byte[] Code;

	private static Type ObjectArrayType;
	
	// 運作中的 IL 堆疊。
	private readonly Stack<ValueWrapper> valueStack = new Stack<ValueWrapper>(16);

	private static readonly Dictionary<MethodBase, object> CompilingMethods;

	private ValueWrapper Operand;

	private Stream CodeStream;

	private object Target;

	private static Type RuntimeHelpersType;

	private Type PendingDeclaringType;

	private ByteStreamReader CurrentBody;

	private long Position;

	private readonly CssPropertyTable Host;

	private static readonly Dictionary<MethodBase, int> MethodTokens;

	private bool IsComplete;
	private ValueWrapper[] localSlots;

	private SegmentState Emitter;

	private static Type MethodBaseType;

	private ValueWrapper[] ValueArray;

	private uint NextOffset;

	private uint CurrentOffset;

	private uint? PendingOffset;

	public ILInterpreter(CssPropertyTable host, Module module)
	{
		this.Host = host;
		this.OwnerModule = module;
		this.EnsureCache();
	}

	public ILInterpreter(CssPropertyTable host) : this(host, typeof(ILInterpreter).Module)
	{
	}

	static ILInterpreter()
	{
		ILInterpreter.CompiledCache = new Dictionary<ILInterpreter.MethodKey, ILInterpreter.CompiledDelegate>(256);
		ILInterpreter.MethodTokens = new Dictionary<MethodBase, int>(256);
		ILInterpreter.CompilingMethods = new Dictionary<MethodBase, object>();
		ILInterpreter.ConstantCache = new Dictionary<int, object>();
		ILInterpreter.SyncRoot = new object();
		ILInterpreter.VoidType = typeof(void);
		ILInterpreter.ObjectArrayType = typeof(object[]);
		ILInterpreter.NativeIntType = typeof(IntPtr);
		ILInterpreter.AssemblyType = typeof(Assembly);
		ILInterpreter.MethodBaseType = typeof(MethodBase);
		ILInterpreter.RuntimeHelpersType = typeof(RuntimeHelpers);
	}

	private static void PushInt0(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteArgumentLoad(0);
	}

	private static void PushInt8(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteArgumentLoad(8);
	}

	private static void BranchIfEquals(ILInterpreter interpreter, ValueWrapper operand)
	{
		// The right operand is popped first because it was pushed last.
		ValueWrapper right = interpreter.PopValue();
		// Branches only when the two values differ.
		if (!ILInterpreter.ValuesEqual(interpreter.PopValue(), right))
		{
			uint target = ((UnsignedValue)operand).GetValue4();
			interpreter.SetPendingOffset(target);
		}
	}

	private static void PushValue(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.Push(operand);
	}

	private static ILInterpreter.CompiledDelegate GetCompiledDelegate(ILInterpreter.MethodKey key)
	{
		ILInterpreter.CompiledDelegate compiled;
		// The cache is read under its own lock first so the common hit path never touches the
		// per-method compile gate.
		lock (ILInterpreter.CompiledCache)
		{
			ILInterpreter.CompiledCache.TryGetValue(key, out compiled);
		}
		ILInterpreter.CompiledDelegate result;
		if (compiled != null)
		{
			result = compiled;
		}
		else
		{
			MethodBase methodBase = key.GetMethod();
			// Only one thread compiles a given method at a time; others wait here until the entry
			// is removed and PulseAll wakes them.
			lock (ILInterpreter.CompilingMethods)
			{
				while (ILInterpreter.CompilingMethods.ContainsKey(methodBase))
				{
					Monitor.Wait(ILInterpreter.CompilingMethods);
				}
				// The null value only marks the method as being compiled; the dictionary is used
				// as a set.
				ILInterpreter.CompilingMethods[methodBase] = null;
			}
			try
			{
				// The cache is checked again because a thread that waited may find the delegate
				// already stored by the thread it waited on.
				lock (ILInterpreter.CompiledCache)
				{
					ILInterpreter.CompiledCache.TryGetValue(key, out compiled);
				}
				if (compiled == null)
				{
					compiled = ILInterpreter.CompileMethodDelegate(methodBase, key.IsVirtual());
					lock (ILInterpreter.CompiledCache)
					{
						ILInterpreter.CompiledCache[key] = compiled;
					}
				}
				result = compiled;
			}
			finally
			{
				// Runs even when compilation throws, so waiting threads are always released and
				// can try the compile themselves.
				lock (ILInterpreter.CompilingMethods)
				{
					ILInterpreter.CompilingMethods.Remove(methodBase);
					Monitor.PulseAll(ILInterpreter.CompilingMethods);
				}
			}
		}
		return result;
	}

	private static void ExecBoxType(ILInterpreter interpreter, ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		Type type = interpreter.ResolveType(token, true);
		// Wraps the popped value as the resolved type so later steps see it typed.
		ValueWrapper value = ValueWrapper.Wrap(interpreter.PopValue().GetValue5(), type);
		interpreter.Push(value);
	}

	private static void PushInt1(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteLocalLoad(1);
	}

	private static void ExecBoolTrue(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteConvertToUInt64Checked(true);
	}

	private static void LoadStaticField(ILInterpreter interpreter, ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		FieldInfo fieldInfo = interpreter.ResolveField(token);
		// A null target reads a static field.
		interpreter.Push(ValueWrapper.Wrap(fieldInfo.GetValue(null), fieldInfo.FieldType));
	}

	private static void ExecJumpToOffset(ILInterpreter interpreter, ValueWrapper operand)
	{
		uint target = ((UnsignedValue)operand).GetValue4();
		interpreter.SetPendingOffset(target);
	}

	private void ExecuteStream(Stream stream, string executionContext)
	{
		this.ExecuteStream(stream, 0L, executionContext);
	}

	private int GetSignature()
	{
		return -1418198776;
	}

	private static bool AlwaysFalse()
	{
		return false;
	}

	/// <summary>
	/// Builds a delegate taking (target, object[] args) and returning object. Example: for int
	/// Add(int, ref int) it unboxes args[0] and args[1] into locals, calls Add with the second
	/// local by address, boxes the int result, and in a finally block boxes the second local back
	/// into args[1].
	/// </summary>
	private static ILInterpreter.CompiledDelegate CompileMethodDelegate(MethodBase method, bool isVirtual)
	{
		DynamicMethod dynamicMethod = null;
		if (dynamicMethod == null)
		{
			// Owner module plus skipVisibility true lets the emitted body call non-public members.
			dynamicMethod = new DynamicMethod(string.Empty, TypeUtilities.ObjectType, new Type[]
			{
				TypeUtilities.ObjectType,
				ILInterpreter.ObjectArrayType
			}, typeof(ILInterpreter).Module, true);
		}
		ILGenerator iLGenerator = dynamicMethod.GetILGenerator();
		ParameterInfo[] parameters = method.GetParameters();
		Type[] parameterTypes = new Type[parameters.Length];
		bool hasByRef = false;
		for (int i = 0; i < parameters.Length; i++)
		{
			Type type = parameters[i].ParameterType;
			if (type.IsByRef)
			{
				hasByRef = true;
				// By-ref parameters are stored in locals of their element type so the call can
				// pass the local's address.
				type = type.GetElementType();
			}
			parameterTypes[i] = type;
		}
		LocalBuilder[] locals = new LocalBuilder[parameterTypes.Length];
		if (locals.Length != 0)
		{
			// Locals are zeroed before use because the finally block may read them after an early
			// exception.
			dynamicMethod.InitLocals = true;
		}
		for (int j = 0; j < parameterTypes.Length; j++)
		{
			locals[j] = iLGenerator.DeclareLocal(parameterTypes[j]);
		}
		for (int k = 0; k < parameterTypes.Length; k++)
		{
			iLGenerator.Emit(OpCodes.Ldarg_1);
			ILInterpreter.EmitInt32Constant(iLGenerator, k);
			iLGenerator.Emit(OpCodes.Ldelem_Ref);
			ILInterpreter.EmitUnboxAny(iLGenerator, parameterTypes[k]);
			iLGenerator.Emit(OpCodes.Stloc, locals[k]);
		}
		if (hasByRef)
		{
			// The try starts after arguments are unpacked, so only the call itself is covered by
			// the write-back.
			iLGenerator.BeginExceptionBlock();
		}
		if (!method.IsStatic && !method.IsConstructor)
		{
			iLGenerator.Emit(OpCodes.Ldarg_0);
			Type declaringType = method.DeclaringType;
			if (declaringType.IsValueType)
			{
				// Value-type instances are unboxed to a managed pointer, and the call is made
				// non-virtual because such methods need a direct call on that pointer.
				iLGenerator.Emit(OpCodes.Unbox, declaringType);
				isVirtual = false;
			}
			else
			{
				ILInterpreter.EmitCastClass(iLGenerator, declaringType);
			}
		}
		for (int l = 0; l < parameterTypes.Length; l++)
		{
			if (parameters[l].ParameterType.IsByRef)
			{
				iLGenerator.Emit(OpCodes.Ldloca_S, locals[l]);
			}
			else
			{
				iLGenerator.Emit(OpCodes.Ldloc, locals[l]);
			}
		}
		if (method.IsConstructor)
		{
			// Constructors are invoked through newobj, so no target is loaded and the new instance
			// is the result, boxed if it is a struct.
			iLGenerator.Emit(OpCodes.Newobj, (ConstructorInfo)method);
			ILInterpreter.EmitBoxIfValueType(iLGenerator, method.DeclaringType);
		}
		else
		{
			MethodInfo methodInfo = (MethodInfo)method;
			if (!isVirtual || method.IsStatic)
			{
				iLGenerator.EmitCall(OpCodes.Call, methodInfo, null);
			}
			else
			{
				iLGenerator.EmitCall(OpCodes.Callvirt, methodInfo, null);
			}
			if (methodInfo.ReturnType == ILInterpreter.VoidType)
			{
				// Void methods return null so every delegate has the same object result shape.
				iLGenerator.Emit(OpCodes.Ldnull);
			}
			else
			{
				ILInterpreter.EmitBoxIfValueType(iLGenerator, methodInfo.ReturnType);
			}
		}
		if (hasByRef)
		{
			LocalBuilder resultLocal = iLGenerator.DeclareLocal(TypeUtilities.ObjectType);
			iLGenerator.Emit(OpCodes.Stloc, resultLocal);
			// Copying by-ref locals back in a finally makes out and ref values visible in the
			// caller's array even when the call throws.
			iLGenerator.BeginFinallyBlock();
			for (int m = 0; m < parameterTypes.Length; m++)
			{
				if (parameters[m].ParameterType.IsByRef)
				{
					iLGenerator.Emit(OpCodes.Ldarg_1);
					ILInterpreter.EmitInt32Constant(iLGenerator, m);
					iLGenerator.Emit(OpCodes.Ldloc, locals[m]);
					// Value types and generic-parameter-rooted types must be boxed before they can
					// be stored in an object array.
					if (locals[m].LocalType.IsValueType || TypeUtilities.GetRootElementType(locals[m].LocalType).IsGenericParameter)
					{
						iLGenerator.Emit(OpCodes.Box, locals[m].LocalType);
					}
					iLGenerator.Emit(OpCodes.Stelem_Ref);
				}
			}
			iLGenerator.EndExceptionBlock();
			// The saved result is reloaded after the protected block, because a value cannot stay
			// on the evaluation stack across leaving a try.
			iLGenerator.Emit(OpCodes.Ldloc, resultLocal);
		}
		iLGenerator.Emit(OpCodes.Ret);
		return (ILInterpreter.CompiledDelegate)dynamicMethod.CreateDelegate(typeof(ILInterpreter.CompiledDelegate));
	}

	private static void ExecPushIntToken(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteLocalLoad((int)((UShortValue)operand).GetValue3());
	}

	private static void PushInt5(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteArgumentLoad(5);
	}

	private static void ExecStoreField(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.StoreFieldValue();
	}

	private static void ExecPushNativeIntType(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteTypeOf(ILInterpreter.NativeIntType);
	}

	private static void ExecPushFalse(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.PushBoolean(false);
	}

	private static void ExecPushIntType(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteConvert(typeof(int));
	}

	private static void ExecNewArrayOfType(ILInterpreter interpreter, ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		Type type = interpreter.ResolveType(token, true);
		ValueWrapper value = ValueWrapper.Wrap(interpreter.PopValue().GetValue5(), type);
		value.SetValueType(type);
		interpreter.Push(value);
	}

	private static void ExecBranchIfTrue(ILInterpreter interpreter, ValueWrapper operand)
	{
		ValueWrapper value = interpreter.PopValue();
		bool flag = false;
		switch (value.GetTypeCode())
		{
		case 1:
			flag = (((IntValue)value).GetValue2() != 0);
			break;
		case 15:
			flag = (((PointerValue)value).Pointer() != IntPtr.Zero);
			break;
		case 26:
			flag = (((LongValue)value).GetLongValue() != 0L);
			break;
		case 7:
			flag = (((NativeUnsignedValue)value).Value() != UIntPtr.Zero);
			break;
		case 8:
			flag = (((ObjectValue)value).GetStoredValue() != null);
			break;
		case 13:
			flag = Convert.ToBoolean(((EnumPropertyValue)value).GetEnumValue());
			break;
		default:
			flag = (value.GetValue5() != null);
			break;
		}
		if (flag)
		{
			uint target = ((UnsignedValue)operand).GetValue4();
			interpreter.SetPendingOffset(target);
		}
	}

	private static void ExecLoadVirtualMethod(ILInterpreter interpreter, ValueWrapper operand)
	{
		IntValue tokenValue = (IntValue)operand;
		MethodBase methodBase = interpreter.ResolveMethodBase(tokenValue.GetValue2());
		Type declaringType = methodBase.DeclaringType;
		Type type = interpreter.PopValue().GetValue5().GetType();
		ParameterInfo[] parameters = methodBase.GetParameters();
		Type[] parameterTypes = new Type[parameters.Length];
		for (int i = 0; i < parameters.Length; i++)
		{
			parameterTypes[i] = parameters[i].ParameterType;
		}
		MethodBase resolved = null;
		// Walks from the runtime type toward the declaring type to find the most derived override
		// of the resolved method; if none matches, the declared method is used.
		for (Type current = type; current != null && current != declaringType; current = current.BaseType)
		{
			MethodInfo method = current.GetMethod(methodBase.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.ExactBinding | BindingFlags.DeclaredOnly, null, CallingConventions.Any, parameterTypes, null);
			// An override only counts if its base definition is the declared method, which rules
			// out same-signature methods that merely hide it.
			if (method != null && method.GetBaseDefinition() == methodBase)
			{
				resolved = method;
				break;
			}
		}
		if (resolved == null)
		{
			resolved = methodBase;
		}
		MethodItem methodItem = new MethodItem();
		methodItem.Method(resolved);
		interpreter.Push(methodItem);
	}

	private static void ExecCallMethod(ILInterpreter interpreter, ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		// The operand packs flags into its top two bits: bit 31 selects a call by metadata token,
		// bit 30 requests a virtual call, and the low 30 bits hold the token or table index.
		bool byToken = (token & int.MinValue) != 0;
		bool isVirtual = (token & 1073741824) != 0;
		token &= 1073741823;
		if (byToken)
		{
			interpreter.ExecuteCallByToken(token, null, null, isVirtual);
			return;
		}
		// Without the token flag, the index refers to an interpreted body range and the call runs
		// inside this interpreter.
		OffsetRange range = (OffsetRange)interpreter.GetTokenEntry(token).GetReference();
		interpreter.ExecuteCall(range);
	}

	/// <summary>
	/// Compares two stack values by their type codes, with mixed forms allowed: an integer against
	/// a null reference compares with zero, and against an enum by its numeric value.
	/// </summary>
	private static bool ValuesEqual(ValueWrapper left, ValueWrapper right)
	{
		bool flag = false;
		switch (left.GetTypeCode())
		{
		case 1:
			if (right.GetTypeCode() == 13)
			{
				flag = (((IntValue)left).GetValue2() == Convert.ToInt64(((EnumPropertyValue)right).GetEnumValue()));
			}
			else if (right.GetTypeCode() == 8 && right.GetValue5() == null)
			{
				flag = (((IntValue)left).GetValue2() == 0);
			}
			else
			{
				flag = (((IntValue)left).GetValue2() == ((IntValue)right).GetValue2());
			}
			break;
		case 26:
			if (right.GetTypeCode() == 13)
			{
				flag = (((LongValue)left).GetLongValue() == Convert.ToInt64(((EnumPropertyValue)right).GetEnumValue()));
			}
			else if (right.GetTypeCode() == 8 && right.GetValue5() == null)
			{
				flag = (((LongValue)left).GetLongValue() == 0L);
			}
			else
			{
				flag = (((LongValue)left).GetLongValue() == ((LongValue)right).GetLongValue());
			}
			break;
		case 15:
			if (right.GetTypeCode() == 8 && right.GetValue5() == null)
			{
				flag = (((PointerValue)left).Pointer() == IntPtr.Zero);
			}
			else if (right.GetTypeCode() == 1)
			{
				flag = (((PointerValue)left).Pointer() == new IntPtr(((IntValue)right).GetValue2()));
			}
			else if (right.GetTypeCode() == 26)
			{
				flag = (((PointerValue)left).Pointer() == new IntPtr(((LongValue)right).GetLongValue()));
			}
			else
			{
				flag = (((PointerValue)left).Pointer() == ((PointerValue)right).Pointer());
			}
			break;
		case 7:
			if (right.GetTypeCode() == 8 && right.GetValue5() == null)
			{
				flag = (((NativeUnsignedValue)left).Value() == UIntPtr.Zero);
			}
			else if (right.GetTypeCode() == 1)
			{
				flag = (((NativeUnsignedValue)left).Value() == new UIntPtr((uint)((IntValue)right).GetValue2()));
			}
			else if (right.GetTypeCode() == 26)
			{
				flag = (((NativeUnsignedValue)left).Value() == new UIntPtr((ulong)((LongValue)right).GetLongValue()));
			}
			else
			{
				flag = (((NativeUnsignedValue)left).Value() == ((NativeUnsignedValue)right).Value());
			}
			break;
		case 8:
			// Object values compare by reference, not by Equals.
			flag = (left.GetValue5() == right.GetValue5());
			break;
		case 24:
			if (right.GetTypeCode() == 8 && right.GetValue5() == null)
			{
				// A value of this kind is never equal to a null reference.
				flag = false;
			}
			else
			{
				flag = (((ValueHolder2)left).ReadValue() == ((ValueHolder2)right).ReadValue());
			}
			break;
		case 13:
		{
			EnumPropertyValue enumValue = (EnumPropertyValue)left;
			if (right.GetTypeCode() == 13)
			{
				flag = (Convert.ToInt64(enumValue.GetEnumValue()) == Convert.ToInt64(((EnumPropertyValue)right).GetEnumValue()));
			}
			else if (enumValue.GetEnumValue() == null)
			{
				flag = (right.GetValue5() == null);
			}
			else if (right.GetValue5() != null)
			{
				flag = (Convert.ToInt64(enumValue.GetEnumValue()) == Convert.ToInt64(right.GetValue5()));
			}
			break;
		}
		case 20:
		{
			double leftNumber = ((DoubleValue)left).GetNumber();
			double rightNumber = ((DoubleValue)right).GetNumber();
			// NaN is never equal to anything, including itself, matching the IL equality rule.
			if (double.IsNaN(leftNumber) || double.IsNaN(rightNumber))
			{
				flag = false;
			}
			else
			{
				flag = leftNumber.Equals(rightNumber);
			}
			break;
		}
		case 4:
		case 14:
		{
			TypedBase typedLeft = (TypedBase)left;
			TypedBase typedRight = (TypedBase)right;
			flag = typedLeft.IsCompatibleWith(typedRight);
			break;
		}
		case 21:
		{
			FieldReferenceNode leftField = (FieldReferenceNode)left;
			FieldReferenceNode rightField = (FieldReferenceNode)right;
			flag = (leftField.GetTarget() == rightField.GetTarget() && leftField.GetFieldInfo() == rightField.GetFieldInfo());
			break;
		}
		case 6:
		{
			ArgumentOperand leftArgument = (ArgumentOperand)left;
			ArgumentOperand rightArgument = (ArgumentOperand)right;
			flag = (leftArgument.Value() == rightArgument.Value());
			break;
		}
		case 5:
		{
			CopyableWrapper leftWrapper = (CopyableWrapper)left;
			CopyableWrapper rightWrapper = (CopyableWrapper)right;
			flag = ILInterpreter.ValuesEqual(leftWrapper.GetWrappedItem(), rightWrapper.GetWrappedItem());
			break;
		}
		default:
			flag = (left.GetValue5() == right.GetValue5());
			break;
		}
		return flag;
	}

	/// <summary>
	/// Shifts right; the unsigned form casts to an unsigned type first so zeros fill the top bits.
	/// Example: -8 as int gives -4 signed but 2147483644 unsigned when shifted by 1.
	/// </summary>
	private static ValueWrapper ShiftValues(ValueWrapper left, ValueWrapper right, bool isUnsigned)
	{
		if (left.GetTypeCode() != 1)
		{
			if (left.GetTypeCode() != 26)
			{
				if (left.GetTypeCode() == 13)
				{
					// Enums are shifted as their underlying width: 64-bit when the base is long or
					// ulong, otherwise 32-bit.
					Type underlyingType = Enum.GetUnderlyingType(left.GetValue5().GetType());
					if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
					{
						return ILInterpreter.ShiftValues(new LongValue(Convert.ToInt64(left.GetValue5())), right, isUnsigned);
					}
					return ILInterpreter.ShiftValues(new IntValue(Convert.ToInt32(left.GetValue5())), right, isUnsigned);
				}
			}
			else
			{
				if (right.GetTypeCode() == 1)
				{
					return new LongValue(isUnsigned ? (long)((ulong)((LongValue)left).GetLongValue() >> ((IntValue)right).GetValue2()) : (((LongValue)left).GetLongValue() >> ((IntValue)right).GetValue2()));
				}
				if (right.GetTypeCode() == 13)
				{
					return ILInterpreter.ShiftValues(left, new IntValue(Convert.ToInt32(right.GetValue5())), isUnsigned);
				}
			}
		}
		else
		{
			if (right.GetTypeCode() == 1)
			{
				return new IntValue(isUnsigned ? (int)((uint)((IntValue)left).GetValue2() >> ((IntValue)right).GetValue2()) : (((IntValue)left).GetValue2() >> ((IntValue)right).GetValue2()));
			}
			if (right.GetTypeCode() == 13)
			{
				return ILInterpreter.ShiftValues(left, new IntValue(Convert.ToInt32(right.GetValue5())), isUnsigned);
			}
		}
		// Any other combination, such as a double, is rejected.
		throw new InvalidOperationException();
	}

	private static void ExecStoreFieldValue(ILInterpreter interpreter, ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		FieldInfo fieldInfo = interpreter.ResolveField(token);
		ValueWrapper value = interpreter.PopValue();
		ValueWrapper targetValue = interpreter.PopValue();
		object target;
		ValueBase reference;
		// When the target is a reference to a location, it is dereferenced to reach the actual
		// object or struct.
		if ((reference = (targetValue as ValueBase)) != null)
		{
			target = interpreter.Dereference(reference).GetValue5();
		}
		else
		{
			target = targetValue.GetValue5();
		}
		if (target == null)
		{
			throw new NullReferenceException();
		}
		// The value is converted to the field's type before SetValue, since stack values may be
		// held in a wider form.
		ValueWrapper converted = ValueWrapper.Wrap(value.GetValue5(), fieldInfo.FieldType);
		fieldInfo.SetValue(target, converted.GetValue5());
		// SetValue on a struct changes only the boxed copy, so the copy is written back to the
		// referenced location.
		if (reference != null && target != null && target.GetType().IsValueType)
		{
			interpreter.ExecuteStore(reference, ValueWrapper.Wrap(target, null));
		}
	}

	private static void ExecCallFunction(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ResolveMethod(operand);
	}

	/// <summary>
	/// Runs instructions until completion or the end of code. An exception is passed to the handler
	/// search, then the loop resumes once through a nested call; inside that call a later exception
	/// continues the same loop.
	/// </summary>
	private void RunLoop(bool isRetry)
	{
		uint codeLength = this.CodeLength;
		while (true)
		{
			try
			{
				while (!this.IsComplete)
				{
					// A pending branch target takes priority over the end-of-code check, so a jump
					// to the final offset still executes.
					if (this.PendingOffset != null)
					{
						this.CurrentOffset = this.PendingOffset.Value;
						this.SetStackOffset((long)((ulong)this.CurrentOffset));
						this.PendingOffset = null;
					}
					else if (this.CurrentOffset >= codeLength)
					{
						break;
					}
					this.DispatchCall();
				}
			}
			catch (Exception exception)
			{
				this.EnterBlock(exception, 0u);
				if (!isRetry)
				{
					this.RunLoop(true);
					break;
				}
				continue;
			}
			break;
		}
	}

	private static void ExecLoadArg(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteLoadArgument(operand);
	}

	private static void ExecRunNested(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteNestedRun(false, false);
	}

	private static void ExecCallBool(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteLeave(false);
	}

	private static void PushInt3(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteArgumentStore(3);
	}

	private static void ExecNoOp(ILInterpreter interpreter, ValueWrapper operand)
	{
	}

	private static void ExecPushUIntType(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteConvert(typeof(uint));
	}

	private static void ExecConvertToNativeInt(ILInterpreter interpreter, ValueWrapper operand)
	{
		ValueWrapper value = interpreter.PopValue();
		int typeCode = value.GetTypeCode();
		IntPtr ptr;
		switch (typeCode)
		{
		case 1:
			// The checked cast makes a negative int throw OverflowException instead of producing a
			// large pointer.
			ptr = new IntPtr((long)checked((uint)((IntValue)value).GetValue2()));
			break;
		case 26:
			ptr = new IntPtr(checked((long)(ulong)((LongValue)value).GetLongValue()));
			break;
		case 13:
			ptr = new IntPtr(checked((long)Convert.ToUInt64(((EnumPropertyValue)value).GetEnumValue())));
			break;
		case 20:
			// A double outside the long range throws OverflowException here.
			ptr = new IntPtr(checked((long)((DoubleValue)value).GetNumber()));
			break;
		default:
			throw new InvalidOperationException();
		}
		PointerValue pointerValue = new PointerValue();
		pointerValue.Pointer(ptr);
		interpreter.Push(pointerValue);
	}

	public static object CreateDefaultValue(Type type)
	{
		object result;
		if (type.IsValueType)
		{
			result = Activator.CreateInstance(type);
		}
		else
		{
			result = null;
		}
		return result;
	}

	/// <summary>
	/// Computes bitwise NOT keeping the operand width; an int 5 yields -6.
	/// </summary>
	private ValueWrapper NegateValue(ValueWrapper value)
	{
		if (value.GetTypeCode() == 1)
		{
			int intNumber = ((IntValue)value).GetValue2();
			IntValue intResult = new IntValue();
			intResult.SetValue(~intNumber);
			return intResult;
		}
		if (value.GetTypeCode() == 26)
		{
			long longNumber = ((LongValue)value).GetLongValue();
			LongValue longResult = new LongValue();
			longResult.SetLongValue(~longNumber);
			return longResult;
		}
		if (value.GetTypeCode() == 13)
		{
			Type underlyingType = Enum.GetUnderlyingType(value.GetValue5().GetType());
			if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
			{
				return new LongValue(~Convert.ToInt64(value.GetValue5()));
			}
			return new IntValue(~Convert.ToInt32(value.GetValue5()));
		}
		else
		{
			throw new InvalidOperationException();
		}
	}

	private static void ExecBreak(ILInterpreter interpreter, ValueWrapper operand)
	{
	}

	[Conditional("DEBUG")]
	public static void TraceLine(string message)
	{
	}

	private SegmentState SerializeBody(ByteStreamReader reader)
	{
		SegmentState state = new SegmentState();
		state.SetSegments(this.ReadSegments(reader));
		state.SetFlags(reader.ReadByte());
		state.SetIndex(reader.ReadInt32());
		state.SetText(reader.ReadString());
		state.SetValues(this.ReadValues(reader));
		state.SetPosition(reader.ReadInt32());
		return state;
	}

	private static void ExecCompareBranch(ILInterpreter interpreter, ValueWrapper operand)
	{
		ValueWrapper right = interpreter.PopValue();
		ValueWrapper left = interpreter.PopValue();
		// Branches when left is not greater than right; doubles and integers use separate
		// comparisons.
		bool flag = (left.GetTypeCode() != 20) ? (!ILInterpreter.IsGreaterThanInteger(left, right)) : (!ILInterpreter.IsGreaterThan(left, right));
		if (flag)
		{
			uint target = ((UnsignedValue)operand).GetValue4();
			interpreter.SetPendingOffset(target);
		}
	}

	private static void ExecLeaveBlock(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteLeave(true);
	}

	private static void ExecLoadHandle(ILInterpreter interpreter, ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		StyleState2 entry = interpreter.GetTokenEntry(token);
		object handle;
		// Kind 1 entries resolve directly from the metadata token; other entries choose field,
		// type or method handle by member kind.
		if (entry.GetKind() == 1)
		{
			handle = interpreter.ResolveToken(entry.GetToken());
		}
		else
		{
			switch (entry.GetReference().GetMemberKind())
			{
			case 0:
				handle = interpreter.ResolveField(token).FieldHandle;
				break;
			case 1:
				handle = interpreter.ResolveType(token, true).TypeHandle;
				break;
			case 2:
				handle = interpreter.ResolveMethodBase(token).MethodHandle;
				break;
			default:
				throw new InvalidOperationException();
			}
		}
		ObjectValue objectValue = new ObjectValue();
		objectValue.SetStoredValue(handle);
		interpreter.Push(objectValue);
	}

	private static void ExecCallIndirect(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteIndirectCall(false);
	}

	private int GetVersionMarker()
	{
		return 1128356840;
	}

	private void SetPendingOffset(uint value)
	{
		// The jump takes effect before the next dispatch in the run loop, not immediately.
		this.PendingOffset = new uint?(value);
	}

	private static void ExecSetDeclaringType(ILInterpreter interpreter, ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		interpreter.PendingDeclaringType = interpreter.ResolveType(token, true);
	}

	private static void ExecStoreStackTop(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.StoreFieldValue();
	}

	private static void ExecRunLoopTrue(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteNestedRun(true, false);
	}

	private void StoreFieldValue()
	{
		ValueWrapper value = this.PopValue();
		ValueBase target = (ValueBase)this.PopValue();
		this.ExecuteStore(target, value);
	}

	private void EmitLabel(int value)
	{
		ArgumentOperand argument = new ArgumentOperand();
		argument.Value(value);
		this.Push(argument);
	}

	private static void ExecRunChild(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.BranchIfNonZero(operand);
	}

	/// <summary>
	/// Integer remainder of two long values; the unsigned form reinterprets both as ulong, so -1 %
	/// 3 is 0 when unsigned. A zero divisor throws DivideByZeroException.
	/// </summary>
	private static ValueWrapper RemainderValues(ValueWrapper left, ValueWrapper right, bool unsigned)
	{
		long divisor;
		if (!unsigned)
		{
			long dividend = ((LongValue)left).GetLongValue();
			divisor = ((LongValue)right).GetLongValue();
			return new LongValue(dividend % divisor);
		}
		long unsignedDividend = ((LongValue)left).GetLongValue();
		ulong unsignedDivisor = (ulong)((LongValue)right).GetLongValue();
		return new LongValue((long)((ulong)unsignedDividend % unsignedDivisor));
	}

	private static void ExecNewArray(ILInterpreter interpreter, ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		Type type = interpreter.ResolveType(token, true);
		ValueWrapper value = interpreter.PopValue();
		int length;
		// The array length may arrive as int, native int or native unsigned int; any other form
		// fails.
		if (value as IntValue != null)
		{
			length = ((IntValue)value).GetValue2();
		}
		else if (value as PointerValue != null)
		{
			length = ((IntPtr)((PointerValue)value).Pointer()).ToInt32();
		}
		else if (value as NativeUnsignedValue != null)
		{
			length = (int)((UIntPtr)((NativeUnsignedValue)value).Value()).ToUInt32();
		}
		else
		{
			throw new Exception();
		}
		// A negative length makes Array.CreateInstance throw.
		Array array = Array.CreateInstance(type, length);
		ArrayItem arrayItem = new ArrayItem();
		arrayItem.SetArray(array);
		interpreter.Push(arrayItem);
	}

	private static void ExecBranchAbove(ILInterpreter interpreter, ValueWrapper operand)
	{
		ValueWrapper value = interpreter.PopValue();
		interpreter.BranchOnValue(value.GetValue5());
	}

	private void ExecApplyBinary(bool reverse)
	{
		ValueWrapper right = this.PopValue();
		ValueWrapper left = this.PopValue();
		ValueWrapper result = ILInterpreter.RemainderValues2(left, right, reverse);
		this.Push(result);
	}

	/// <summary>
	/// Bitwise OR that widens to long when either side is long or a 64-bit-based enum; otherwise
	/// the result stays int.
	/// </summary>
	private ValueWrapper OrValues(ValueWrapper left, ValueWrapper right)
	{
		if (left.GetTypeCode() == 1)
		{
			if (right.GetTypeCode() == 1)
			{
				int leftInt = ((IntValue)left).GetValue2();
				int rightInt = ((IntValue)right).GetValue2();
				return new IntValue(leftInt | rightInt);
			}
			if (right.GetTypeCode() == 13)
			{
				int leftInt = ((IntValue)left).GetValue2();
				Type underlyingType = Enum.GetUnderlyingType(right.GetValue5().GetType());
				if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
				{
					long rightLong = Convert.ToInt64(right.GetValue5());
					// The int is sign-extended before the OR, so -1 | 0L gives -1L.
					return new LongValue((long)leftInt | rightLong);
				}
				int rightInt = Convert.ToInt32(right.GetValue5());
				return new IntValue(leftInt | rightInt);
			}
		}
		if (left.GetTypeCode() == 26)
		{
			if (right.GetTypeCode() == 26)
			{
				long leftLong = ((LongValue)left).GetLongValue();
				long rightLong = ((LongValue)right).GetLongValue();
				return new LongValue(leftLong | rightLong);
			}
			if (right.GetTypeCode() == 13)
			{
				long leftLong = ((LongValue)left).GetLongValue();
				long rightLong = Convert.ToInt64(right.GetValue5());
				return new LongValue(leftLong | rightLong);
			}
		}
		if (left.GetTypeCode() == 13)
		{
			if (right.GetTypeCode() == 1)
			{
				int rightInt = ((IntValue)right).GetValue2();
				Type underlyingType = Enum.GetUnderlyingType(left.GetValue5().GetType());
				if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
				{
					return new LongValue(Convert.ToInt64(left.GetValue5()) | (long)rightInt);
				}
				return new IntValue(Convert.ToInt32(left.GetValue5()) | rightInt);
			}
			if (right.GetTypeCode() == 26)
			{
				long leftLong = Convert.ToInt64(left.GetValue5());
				long rightLong = ((LongValue)right).GetLongValue();
				return new LongValue(leftLong | rightLong);
			}
			if (right.GetTypeCode() == 13)
			{
				Type leftUnderlyingType = Enum.GetUnderlyingType(left.GetValue5().GetType());
				Type rightUnderlyingType = Enum.GetUnderlyingType(right.GetValue5().GetType());
				if (leftUnderlyingType == typeof(long) || leftUnderlyingType == typeof(ulong) || rightUnderlyingType == typeof(long) || rightUnderlyingType == typeof(ulong))
				{
					long leftLong = Convert.ToInt64(left.GetValue5());
					long rightLong = Convert.ToInt64(right.GetValue5());
					return new LongValue(leftLong | rightLong);
				}
				int leftInt = Convert.ToInt32(left.GetValue5());
				int rightInt = Convert.ToInt32(right.GetValue5());
				return new IntValue(leftInt | rightInt);
			}
		}
		throw new InvalidOperationException();
	}

	private static void ExecRunIntType(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecuteTypeOf(typeof(int));
	}

	private void ResolveMethod(ValueWrapper operand)
	{
		int token = ((IntValue)operand).GetValue2();
		MethodBase methodBase = this.ResolveMethodBase(token);
		// A pending declaring type from a prior constrained-style prefix redirects the call to
		// that type's matching method, and is cleared so it applies to one call only.
		if (this.PendingDeclaringType != null)
		{
			ParameterInfo[] parameters = methodBase.GetParameters();
			Type[] parameterTypes = new Type[parameters.Length];
			int index = 0;
			foreach (ParameterInfo parameterInfo in parameters)
			{
				parameterTypes[index++] = parameterInfo.ParameterType;
			}
			MethodInfo method = this.PendingDeclaringType.GetMethod(methodBase.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty | BindingFlags.SetProperty | BindingFlags.InvokeMethod, null, parameterTypes, null);
			if (method != null)
			{
				methodBase = method;
			}
			this.PendingDeclaringType = null;
		}
		this.InvokeMethod(methodBase, true);
	}

	private static void ExecApplyBinaryChecked(ILInterpreter interpreter, ValueWrapper operand)
	{
		interpreter.ExecApplyBinary(true);
	}

	private static void ExecConvertToFloat(ILInterpreter interpreter, ValueWrapper operand)
	{
		ValueWrapper value = interpreter.PopValue();
		int typeCode = value.GetTypeCode();
		float number;
		switch (typeCode)
		{
		case 1:
			number = (float)((IntValue)value).GetValue2();
			break;
		case 13:
			// Enums go through UInt64, so a negative enum value throws OverflowException.
			number = (float)Convert.ToUInt64(((EnumPropertyValue)value).GetEnumValue());
			break;
		case 20:
			number = (float)((DoubleValue)value).GetNumber();
			break;
		case 26:
			number = (float)((LongValue)value).GetLongValue();
			break;
		default:
			throw new InvalidOperationException();
		}
		DoubleValue doubleValue = new DoubleValue();
		// Rounding to float first keeps single precision before it is stored as a double.
		doubleValue.SetNumber((double)number);
		interpreter.Push(doubleValue);
	}
}
