using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

internal sealed partial class IlInterpreter
{
	private void ExecuteCall(StackItem operand)
	{
		Int32Item token = (Int32Item)operand;
		MethodBase method = ResolveMethodBase(token.GetInt32());
		if (CurrentType != null) {
			ParameterInfo[] parameters = method.GetParameters();
			Type[] parameterTypes = new Type[parameters.Length];
			for (int i = 0; i < parameters.Length; i++) {
				parameterTypes[i] = parameters[i].ParameterType;
			}
			// Looks up a method on CurrentType with the same name and exact parameter types, so a
			// call through a base declaration reaches the override on that type.
			MethodInfo overrideMethod = CurrentType.GetMethod(method.Name, BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.SetProperty, null, parameterTypes, null);
			if (overrideMethod != null) {
				method = overrideMethod;
			}
			// CurrentType is cleared here, so it applies only to the single call that follows it.
			CurrentType = null;
		}
		InvokeMethod(method, true);
	}

	private static void ExecuteNewObject(IlInterpreter interpreter, StackItem operand)
	{
		Type type = interpreter.ResolveType(((Int32Item)operand).GetInt32(), true);
		ByRefItem target = (ByRefItem)interpreter.PopOperand();
		// A value-type target is reset in place rather than replaced with a new object.
		if (type.IsValueType) {
			object value = interpreter.ResolveReference(target).GetValue();
			// Simple types get a fresh slot initialised for the type and stored through the
			// reference.
			if (TypeHelper.IsSimpleType(type)) {
				ObjectSlot slot = new ObjectSlot();
				slot.InitializeFor(type);
				interpreter.StoreIndirect(target, slot);
				return;
			}
			FieldInfo[] fields = type.GetFields(BindingFlags.FlattenHierarchy | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			// Fields are reset on the boxed value obtained from the reference, including
			// non-public fields.
			foreach (FieldInfo field in fields)
				field.SetValue(value, GetDefaultValue(field.FieldType));
			return;
		}
		// A reference-type target receives an empty slot.
		interpreter.StoreIndirect(target, new ObjectSlot());
	}

	private static void PushInt32Three(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushInt32(3);
	}

	private long GetCurrentOffset()
	{
		// GetCurrentOffset and SeekToOffset are inverses: both convert between cursor positions
		// and absolute offsets using baseOffset.
		return cursorSource.GetCursor().GetPosition() + baseOffset;
	}

	private void ConvertToNativeInt(bool checkOverflow)
	{
		StackItem item = PopOperand();
		bool is32Bit = IntPtr.Size == 4;
		IntPtr value;
		switch (item.GetKind()) {
		case 1: {
			int number = ((Int32Item)item).GetInt32();
			if (is32Bit) {
				if (checkOverflow) {
					// With overflow checking on a 32-bit host, the value is reinterpreted as
					// unsigned and then checked, so any negative input throws.
					value = new IntPtr(checked((int)(uint)number));
				}
				else {
					value = new IntPtr(number);
				}
			}
			else if (checkOverflow) {
				// With overflow checking on a 64-bit host, any negative input throws; otherwise
				// the value is zero-extended.
				value = new IntPtr((long)checked((uint)number));
			}
			else {
				// Zero-extends, so -1 becomes 4294967295 rather than -1.
				value = new IntPtr((long)(uint)number);
			}
			break;
		}
		case 8: {
			double number = ((DoubleItem)item).GetDouble();
			if (is32Bit) {
				if (checkOverflow) {
					value = new IntPtr(checked((int)(ulong)number));
				}
				else {
					value = new IntPtr((int)(ulong)number);
				}
			}
			else if (checkOverflow) {
				value = new IntPtr(checked((long)(ulong)number));
			}
			else {
				// Unchecked conversion on a 64-bit host truncates toward zero through long.
				value = new IntPtr((long)number);
			}
			break;
		}
		case 13: {
			long number = ((Int64Item)item).GetInt64();
			if (is32Bit) {
				if (checkOverflow) {
					value = new IntPtr(checked((int)(ulong)number));
				}
				else {
					value = new IntPtr((int)number);
				}
			}
			else if (checkOverflow) {
				value = new IntPtr(checked((long)(ulong)number));
			}
			else {
				value = new IntPtr(number);
			}
			break;
		}
		case 19:
			value = new IntPtr(Convert.ToInt64(((EnumItem)item).GetEnumValue()));
			break;
		default:
			throw new InvalidOperationException();
		}
		IntPtrItem result = new IntPtrItem();
		result.SetPointer(value);
		PushOperand(result);
	}

	private void DispatchOpcode(int index)
	{
		StackItem value = PopOperand();
		Operands[index].Assign(value);
	}

	private StackItem PopOperand()
	{
		// A pending operand is returned before the stack, and the spare moves up to take its
		// place. This gives two buffered slots ahead of evalStack.
		StackItem result = pendingOperand;
		if (result != null) {
			pendingOperand = spareOperand;
			spareOperand = null;
			return result;
		}
		return evalStack.Pop();
	}

	private void SeekToOffset(long offset)
	{
		cursorSource.GetCursor().SetPosition(offset - baseOffset);
	}

	private StackItem BinaryXor(StackItem left, StackItem right)
	{
		if (left.GetKind() == 1) {
			if (right.GetKind() == 1) {
				int number = ((Int32Item)left).GetInt32();
				int other = ((Int32Item)right).GetInt32();
				return new Int32Item(number ^ other);
			}
			if (right.GetKind() == 19) {
				int number = ((Int32Item)left).GetInt32();
				Type underlyingType = Enum.GetUnderlyingType(right.GetValue().GetType());
				// A 64-bit underlying enum widens the result to Int64; every other enum is treated
				// as Int32.
				if (underlyingType == typeof(long) || underlyingType == typeof(ulong)) {
					long enumValue = Convert.ToInt64(right.GetValue());
					return new Int64Item(number ^ enumValue);
				}
				int enumInt = Convert.ToInt32(right.GetValue());
				return new Int32Item(number ^ enumInt);
			}
		}
		if (left.GetKind() == 13) {
			if (right.GetKind() == 13) {
				long number = ((Int64Item)left).GetInt64();
				long other = ((Int64Item)right).GetInt64();
				return new Int64Item(number ^ other);
			}
			if (right.GetKind() == 19) {
				long number = ((Int64Item)left).GetInt64();
				long enumValue = Convert.ToInt64(right.GetValue());
				return new Int64Item(number ^ enumValue);
			}
		}
		if (left.GetKind() == 19) {
			if (right.GetKind() == 1) {
				int number = ((Int32Item)right).GetInt32();
				Type underlyingType = Enum.GetUnderlyingType(left.GetValue().GetType());
				if (underlyingType == typeof(long) || underlyingType == typeof(ulong)) {
					return new Int64Item(Convert.ToInt64(left.GetValue()) ^ number);
				}
				return new Int32Item(Convert.ToInt32(left.GetValue()) ^ number);
			}
			if (right.GetKind() == 13) {
				long enumValue = Convert.ToInt64(left.GetValue());
				long number = ((Int64Item)right).GetInt64();
				return new Int64Item(enumValue ^ number);
			}
			if (right.GetKind() == 19) {
				Type leftType = Enum.GetUnderlyingType(left.GetValue().GetType());
				Type rightType = Enum.GetUnderlyingType(right.GetValue().GetType());
				// If either enum is 64-bit, both are widened so no bits are lost.
				if (leftType == typeof(long) || leftType == typeof(ulong) || rightType == typeof(long) || rightType == typeof(ulong)) {
					long leftValue = Convert.ToInt64(left.GetValue());
					long rightValue = Convert.ToInt64(right.GetValue());
					return new Int64Item(leftValue ^ rightValue);
				}
				int leftInt = Convert.ToInt32(left.GetValue());
				int rightInt = Convert.ToInt32(right.GetValue());
				return new Int32Item(leftInt ^ rightInt);
			}
		}
		throw new InvalidOperationException();
	}

	private static void ExecuteReturn(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.ReturnFromMethod();
	}

	private static void LoadStaticField(IlInterpreter interpreter, StackItem operand)
	{
		FieldInfo field = interpreter.ResolveFieldInfo(((Int32Item)operand).GetInt32());
		interpreter.PushOperand(StackItem.FromObject(field.GetValue(null), field.FieldType));
	}

	private static void PushInt32One(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushInt32(1);
	}

	private static void NewArray(IlInterpreter interpreter, StackItem operand)
	{
		int token = ((Int32Item)operand).GetInt32();
		Type elementType = interpreter.ResolveType(token, true);
		StackItem lengthItem = interpreter.PopOperand();
		int length;
		Int32Item int32Item = lengthItem as Int32Item;
		if (int32Item != null) {
			length = int32Item.GetInt32();
		}
		else {
			IntPtrItem pointerItem = lengthItem as IntPtrItem;
			if (pointerItem != null) {
				// ToInt32 throws OverflowException when a 64-bit pointer exceeds the Int32 range.
				length = ((IntPtr)pointerItem.GetPointer()).ToInt32();
			}
			else {
				NativeUIntItem unsignedItem = lengthItem as NativeUIntItem;
				if (unsignedItem != null) {
					// Values above int.MaxValue wrap to negative, and Array.CreateInstance then
					// rejects them.
					length = (int)((UIntPtr)unsignedItem.GetUIntPtr()).ToUInt32();
				}
				else {
					throw new Exception();
				}
			}
		}
		Array array = Array.CreateInstance(elementType, length);
		ArrayItem result = new ArrayItem();
		result.SetArray(array);
		interpreter.PushOperand(result);
	}

	private static StackItem BinaryMultiply(StackItem left, StackItem right, bool checkOverflow, bool unsigned)
	{
		if (left.GetKind() == 1) {
			if (right.GetKind() == 1) {
				if (!unsigned) {
					int number = ((Int32Item)left).GetInt32();
					int other = ((Int32Item)right).GetInt32();
					int product;
					if (checkOverflow) {
						product = checked(number * other);
					}
					else {
						product = number * other;
					}
					return new Int32Item(product);
				}
				// Unsigned multiply reinterprets the bits. With checking on, 65536 * 65536 throws;
				// without it, the product wraps to 0.
				uint unsignedNumber = (uint)((Int32Item)left).GetInt32();
				uint unsignedOther = (uint)((Int32Item)right).GetInt32();
				uint unsignedProduct;
				if (checkOverflow) {
					unsignedProduct = checked(unsignedNumber * unsignedOther);
				}
				else {
					unsignedProduct = unsignedNumber * unsignedOther;
				}
				return new Int32Item((int)unsignedProduct);
			}
			if (right.GetKind() == 13) {
				return MultiplyValues(new Int64Item((long)((Int32Item)left).GetInt32()), right, checkOverflow, unsigned);
			}
			if (right.GetKind() == 19) {
				Type underlyingType = Enum.GetUnderlyingType(right.GetValue().GetType());
				if (underlyingType == typeof(long) || underlyingType == typeof(ulong)) {
					return MultiplyValues(new Int64Item((long)((Int32Item)left).GetInt32()), new Int64Item(Convert.ToInt64(right.GetValue())), checkOverflow, unsigned);
				}
				return BinaryMultiply(left, new Int32Item(Convert.ToInt32(right.GetValue())), checkOverflow, unsigned);
			}
		}
		if (left.GetKind() == 13) {
			if (right.GetKind() == 13) {
				return MultiplyValues(left, right, checkOverflow, unsigned);
			}
			if (right.GetKind() == 1) {
				return MultiplyValues(left, new Int64Item((long)((Int32Item)right).GetInt32()), checkOverflow, unsigned);
			}
			if (right.GetKind() == 19) {
				Type underlyingType = Enum.GetUnderlyingType(right.GetValue().GetType());
				if (underlyingType == typeof(long) || underlyingType == typeof(ulong)) {
					return MultiplyValues(left, new Int64Item(Convert.ToInt64(right.GetValue())), checkOverflow, unsigned);
				}
				return MultiplyValues(left, new Int64Item(Convert.ToInt64(right.GetValue())), checkOverflow, unsigned);
			}
		}
		// Doubles multiply only with doubles; mixing with integers falls through to the exception.
		if (left.GetKind() == 8 && right.GetKind() == 8) {
			DoubleItem result = new DoubleItem();
			result.SetDouble(((DoubleItem)left).GetDouble() * ((DoubleItem)right).GetDouble());
			return result;
		}
		// An enum on the left is replaced by its integer value and dispatched again with the same
		// flags.
		if (left.GetKind() == 19) {
			Type underlyingType = Enum.GetUnderlyingType(left.GetValue().GetType());
			if (underlyingType == typeof(long) || underlyingType == typeof(ulong)) {
				return BinaryMultiply(new Int64Item(Convert.ToInt64(left.GetValue())), right, checkOverflow, unsigned);
			}
			return BinaryMultiply(new Int32Item(Convert.ToInt32(left.GetValue())), right, checkOverflow, unsigned);
		}
		throw new InvalidOperationException();
	}

	private static void PushBooleanTrue(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.ConvertStackToUInt32(true);
	}

	private static void InvokeObjectMethod(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.ExecuteStoreElement(declaringType);
	}

	public object Run(Stream stream, string name, object[] arguments, Type[] typeArguments, Type[] methodTypeArguments, object[] context)
	{
		// The stream is stored before loading so later steps can read from it.
		inputStream = stream;
		LoadAssemblyFromStream(stream, name);
		return RunMethod(arguments, typeArguments, methodTypeArguments, context);
	}

	private static void InvokeWithDouble(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.ExecuteStoreElement(typeof(double));
	}

	/// <summary>
	/// Calls to this method, including evaluation of their arguments, are removed from non-DEBUG
	/// builds.
	/// </summary>
	[Conditional("DEBUG")]
	private void LogDebug(object message)
	{
	}

	private static StackItem BinaryShiftRight(StackItem left, StackItem right, bool unsigned)
	{
		if (left.GetKind() == 1) {
			if (right.GetKind() == 1) {
				if (!unsigned) {
					int number = ((Int32Item)left).GetInt32();
					int shift = ((Int32Item)right).GetInt32();
					return new Int32Item(number >> shift);
				}
				int unsignedNumber = ((Int32Item)left).GetInt32();
				int unsignedShift = ((Int32Item)right).GetInt32();
				// Logical shift, so -8 shifted right by 1 gives 0x7FFFFFFC. C# masks the shift
				// count to its low 5 bits.
				return new Int32Item((int)((uint)unsignedNumber >> unsignedShift));
			}
			if (right.GetKind() == 19) {
				return BinaryShiftRight(left, new Int32Item(Convert.ToInt32(right.GetValue())), unsigned);
			}
		}
		if (left.GetKind() == 13) {
			if (right.GetKind() == 1) {
				if (!unsigned) {
					long number = ((Int64Item)left).GetInt64();
					int shift = ((Int32Item)right).GetInt32();
					return new Int64Item(number >> shift);
				}
				long unsignedNumber = ((Int64Item)left).GetInt64();
				int unsignedShift = ((Int32Item)right).GetInt32();
				// Logical 64-bit shift; C# masks the count to its low 6 bits.
				return new Int64Item((long)((ulong)unsignedNumber >> unsignedShift));
			}
			if (right.GetKind() == 19) {
				return BinaryShiftRight(left, new Int32Item(Convert.ToInt32(right.GetValue())), unsigned);
			}
		}
		if (left.GetKind() == 19) {
			Type underlyingType = Enum.GetUnderlyingType(left.GetValue().GetType());
			if (underlyingType == typeof(long) || underlyingType == typeof(ulong)) {
				return BinaryShiftRight(new Int64Item(Convert.ToInt64(left.GetValue())), right, unsigned);
			}
			return BinaryShiftRight(new Int32Item(Convert.ToInt32(left.GetValue())), right, unsigned);
		}
		throw new InvalidOperationException();
	}

	private static void PushBooleanFalse(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushBoolean(false);
	}

	private bool HasOperands()
	{
		// Must agree with PopOperand: a pending operand counts as present even when evalStack is
		// empty.
		if (pendingOperand != null) {
			return true;
		}
		return evalStack.Count != 0;
	}

	private bool TryInterceptInitializeArray(MethodBase method, object target, StackItem[] stackArguments, object[] arguments, bool isVirtual, ref object result)
	{
		Type methodType = method.DeclaringType;
		if (methodType == null) {
			return false;
		}
		// Name, argument count and the full signature string must all match before the arguments
		// are cast, so overloads pass through untouched.
		if (methodType == runtimeHelpersType && method.Name == StringTable.Get(619639754) && arguments.Length == 2 && method.ToString() == StringTable.Get(619639760)) {
			ArrayInitializer.InitializeArray((Array)arguments[0], (RuntimeFieldHandle)arguments[1]);
			return true;
		}
		return false;
	}

	private static void PushInt32Eight(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushInt32(8);
	}

	private static void PushInt64Three(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.StoreLocal(3);
	}

	private static void ConvertToUInt64(IlInterpreter interpreter, StackItem operand)
	{
		StackItem item = interpreter.PopOperand();
		long value;
		switch (item.GetKind()) {
		case 0:
			if (IntPtr.Size == 4) {
				// On a 32-bit host the pointer is zero-extended, so -1 becomes 4294967295.
				value = (uint)(int)(IntPtr)((IntPtrItem)item).GetPointer();
			}
			else {
				value = checked((long)(ulong)(long)(IntPtr)((IntPtrItem)item).GetPointer());
			}
			break;
		case 1:
			// Zero-extends, so an Int32 of -1 becomes 4294967295.
			value = (uint)((Int32Item)item).GetInt32();
			break;
		case 13:
			// A negative Int64 throws OverflowException because it is checked through ulong.
			value = checked((long)(ulong)((Int64Item)item).GetInt64());
			break;
		case 19:
			value = checked((long)Convert.ToUInt64(((EnumItem)item).GetEnumValue()));
			break;
		case 8:
			// Doubles outside the long range throw; fractions are truncated.
			value = checked((long)((DoubleItem)item).GetDouble());
			break;
		default:
			throw new InvalidOperationException();
		}
		interpreter.PushOperand(new Int64Item(value));
	}

	private static void ExecuteBinaryOperation(IlInterpreter interpreter, StackItem operand)
	{
		StackItem right = interpreter.PopOperand();
		StackItem left = interpreter.PopOperand();
		interpreter.PushOperand(interpreter.ApplyBinaryOperator(left, right));
	}

	private static object CallMethodBase(MethodBase method, object target, object[] arguments)
	{
		return DDTWC_dranezo.MethodInvoker(method, target, arguments);
	}

	private static void ExecuteBreak(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.BreakExecution();
	}

	private bool TryMatchGenericSignature(MethodInfo method, MethodSignature signature, Type[] methodTypeArguments, out int score)
	{
		score = 0;
		if (!method.IsGenericMethodDefinition) {
			return false;
		}
		ParameterInfo[] parameters = method.GetParameters();
		// The parameter count and generic arity must both match before any type is compared.
		if (parameters.Length != signature.GetParameters().Length) {
			return false;
		}
		if (method.GetGenericArguments().Length != signature.GetGenericArguments().Length) {
			return false;
		}
		// Index -1 stands for the return type, so one loop checks it along with every parameter;
		// only parameters add to the score.
		for (int i = -1; i < parameters.Length; i++) {
			Type type = (i == -1) ? method.ReturnType : parameters[i].ParameterType;
			// Only generic parameters declared by the method are replaced by caller-supplied
			// arguments; a null entry keeps the open parameter.
			if (methodTypeArguments != null && type.IsGenericParameter && type.DeclaringMethod != null) {
				type = methodTypeArguments[type.GenericParameterPosition] ?? type;
			}
			OperandValue expected = (i == -1) ? signature.GetReturnType() : signature.GetParameters()[i];
			// A null expected type acts as a wildcard and matches any type.
			if (expected == null) {
				continue;
			}
			if (!TryMatchType(type, expected, out int typeScore)) {
				return false;
			}
			if (i >= 0) {
				score += typeScore;
			}
		}
		return true;
	}

	private static void PushInt32MinusOne(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.PushInt32(-1);
	}

	private void ExecuteStoreElement(Type elementType)
	{
		// Operands are popped in reverse push order: value, then index, then array.
		object value = PopOperand().GetValue();
		long index = PopIndex();
		Array array = (Array)PopOperand().GetValue();
		StoreArrayElement(elementType, value, index, array);
	}

	private static void ExecuteConditionalBranch(IlInterpreter interpreter, StackItem operand)
	{
		// The right operand is on top, so it is popped first; the branch is taken when left is
		// less than right.
		StackItem right = interpreter.PopOperand();
		if (CompareLessThan(interpreter.PopOperand(), right)) {
			uint target = ((BranchTargetItem)operand).GetTarget();
			interpreter.SetPendingLength(target);
		}
	}

	private Type ResolveTypeReference(int token, OperandValue reference, ref bool isOpenGeneric, bool resolveGenerics)
	{
		if (reference.GetKind() == 0) {
			return declaringModule.ResolveType(reference.GetToken());
		}
		Type type = null;
		GenericArgInfo info = (GenericArgInfo)reference.GetData();
		if (info.IsGenericParameter()) {
			// The type-parameter index is checked before the method-parameter index; a parameter
			// with neither index throws.
			if (info.TypeParameterIndex() != -1) {
				if (typeArguments == null) {
					throw new InvalidOperationException(StringTable.Get(619638926));
				}
				type = typeArguments[info.TypeParameterIndex()];
			}
			else if (info.MethodParameterIndex() != -1) {
				if (genericMethodArguments == null) {
					throw new InvalidOperationException(StringTable.Get(619638943));
				}
				type = genericMethodArguments[info.MethodParameterIndex()];
			}
			else {
				throw new Exception();
			}
			// Modifiers parsed from the name are reapplied to the substituted argument.
			Stack<TypeArgument> modifiers = TypeHelper.ParseTypeModifiers(info.GetTypeName());
			type = TypeHelper.ApplyTypeModifiers(type, modifiers);
			isOpenGeneric = false;
			return type;
		}
		string typeName = info.GetTypeName();
		try {
			// A BadImageFormatException is ignored, so the manual search below runs instead.
			type = Type.GetType(typeName);
		}
		catch (BadImageFormatException) {
		}
		if (type == null) {
			// The name must be assembly-qualified; without a comma, Substring throws.
			int separator = typeName.IndexOf(',');
			string shortName = typeName.Substring(0, separator);
			string assemblyName = typeName.Substring(separator + 1).Trim();
			Assembly ownAssembly = TypeHelper.OwnAssembly;
			if (assemblyName.Equals(ownAssembly.FullName, StringComparison.OrdinalIgnoreCase)) {
				type = shortName.Equals(StringTable.Get(619638880), StringComparison.Ordinal) ? voidType : ownAssembly.GetType(shortName);
			}
			else {
				Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
				for (int i = 0; i < assemblies.Length; i++) {
					string location = null;
					try {
						location = assemblies[i].Location;
					}
					catch (NotSupportedException) {
					}
					// Only assemblies with no location whose full name matches exactly, ignoring
					// case, are searched here.
					if (!string.IsNullOrEmpty(location) || !assemblies[i].FullName.Equals(assemblyName, StringComparison.OrdinalIgnoreCase)) {
						continue;
					}
					type = assemblies[i].GetType(shortName);
					if (type != null) {
						break;
					}
				}
			}
			// As a last resort, the assembly is loaded and its types are scanned by full name; any
			// failure leaves type null and leads to the TypeLoadException below.
			if (type == null && shortName.StartsWith(StringTable.Get(619638911), StringComparison.Ordinal) && shortName.Contains(StringTable.Get(619639833))) {
				try {
					Assembly assembly = Assembly.Load(assemblyName);
					Type[] types = assembly.GetTypes();
					foreach (Type candidate in types) {
						if (candidate.FullName == shortName) {
							type = candidate;
							break;
						}
					}
				}
				catch {
				}
			}
		}
		if (type == null) {
			throw new TypeLoadException(string.Format(StringTable.Get(619638869), typeName));
		}
		if (info.IsGenericInstance()) {
			// A generic instance with no recorded arguments keeps the resolved type unchanged but
			// is still marked closed.
			if (info.GetTypeArguments().Length != 0) {
				Type[] arguments = new Type[info.GetTypeArguments().Length];
				for (int j = 0; j < info.GetTypeArguments().Length; j++) {
					arguments[j] = ResolveType(info.GetTypeArguments()[j].GetToken(), resolveGenerics);
				}
				// The definition is taken from the element base type, and the collected modifiers
				// are reapplied after construction, so arrays and similar forms of a generic type
				// keep their shape.
				Type definition = TypeHelper.GetElementBaseType(type).GetGenericTypeDefinition();
				Stack<TypeArgument> modifiers = TypeHelper.CollectTypeModifiers(type);
				type = definition.MakeGenericType(arguments);
				type = TypeHelper.ApplyTypeModifiers(type, modifiers);
			}
			isOpenGeneric = false;
		}
		return type;
	}

	private static void InvokeWithDefaultType(IlInterpreter interpreter, StackItem operand)
	{
		interpreter.ExecuteStoreElement(TypeHelper.DefaultType);
	}

	private static void ExecuteArrayLength(IlInterpreter interpreter, StackItem operand)
	{
		Array array = (Array)interpreter.PopOperand().GetValue();
		interpreter.PushOperand(new Int32Item(array.Length));
	}

	private static Exception CreateAccessException(string memberName, string callerName)
	{
		return new MethodAccessException(FormatAccessMessage(StringTable.Get(619640636) + memberName + StringTable.Get(619640592), StringTable.Get(619640055) + callerName + StringTable.Get(619640592)));
	}

	private void StoreArrayElement(Type elementType, object value, long index, Array array)
	{
		StackItem item = StackItem.FromObject(value, elementType);
		array.SetValue(item.GetValue(), index);
	}
}
