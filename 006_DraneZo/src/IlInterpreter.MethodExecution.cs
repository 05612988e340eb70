using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;

internal sealed partial class IlInterpreter
{
    private void RunMethod(int offset, Type[] methodTypeArguments, Type[] declaringTypeArguments, bool isCallVirt)
    {
        // The seek origin 0 is Begin. One instruction is skipped before the method body header is
        // read.
        this.Cursor.GetBaseStream().Seek(offset, 0);
        this.SkipInstruction(this.Cursor);
        MethodBody body = this.ReadMethodBody(this.Cursor);
        this.CheckMemberAccess(body);
        int count = body.GetParameters().Length;
        object[] arguments = new object[count];
        StackItem[] items = new StackItem[count];
        int start;
        int index;
        if (this.CurrentType != null & isCallVirt)
        {
            start = (body.IsStatic() ? 0 : 1);
            // GetParameters includes the receiver at index 0 for instance methods. That is why the
            // receiver is skipped here and why start is 1.
            Type[] parameterTypes = new Type[count - start];
            for (index = count - 1; index >= start; index--)
            {
                parameterTypes[index - start] = this.ResolveType(body.GetParameters()[index].GetTypeToken(), true);
            }
            // The lookup is by name and by parameter types without the receiver, so it matches an
            // override declared on the runtime type.
            MethodInfo method = this.CurrentType.GetMethod(body.GetName(), BindingFlags.SetProperty | BindingFlags.GetProperty | BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, parameterTypes, null);
            // CurrentType is cleared before invoking, so it applies to this one call only and does
            // not reach a nested call.
            this.CurrentType = null;
            if (method != null)
            {
                // The found method takes its operands straight from the evaluation stack. Nothing
                // has been popped at this point.
                this.InvokeMethodBase(method, true);
                return;
            }
        }
        // Arguments are popped in reverse because the last argument was pushed last. items keeps
        // the original stack items so by-ref ones can be written back later.
        for (index = count - 1; index >= 0; index--)
        {
            StackItem item = this.PopOperand();
            items[index] = item;
            if (item is ByRefItem reference)
            {
                item = this.ResolveReference(reference);
            }
            if (item.GetValueType() != null)
            {
                // An item that carries a value type is first rebuilt as that type. Only then is it
                // converted to the declared parameter type.
                item = StackItem.Create(null, item.GetValueType()).ConvertFrom(item);
            }
            StackItem converted = StackItem.Create(null, this.ResolveType(body.GetParameters()[index].GetTypeToken(), true)).ConvertFrom(item);
            arguments[index] = converted.GetValue();
            // This mirrors callvirt on a null receiver. Index 0 is popped last, so all arguments
            // are already off the stack when it throws.
            if (index == 0 && isCallVirt && !body.IsStatic() && arguments[index] == null)
            {
                throw new NullReferenceException();
            }
        }
        // Each call gets its own interpreter that shares syncRoot. Tokens in the callee resolve
        // against the declaring module's assembly passed as context.
        IlInterpreter interpreter = new IlInterpreter(this.syncRoot);
        object[] context = new object[1] { this.declaringModule.Assembly };
        object result;
        try
        {
            result = interpreter.InvokeBody(this.inputStream, offset, arguments, methodTypeArguments, declaringTypeArguments, context);
        }
        finally
        {
            // By-ref arguments are written back even when the callee throws. For an instance
            // method the loop visits slots 1 to count-1 and then slot 0. With count 3 the order is
            // 1, 2, 0, so the receiver is stored last.
            bool hasThis = !body.IsStatic();
            for (start = 0; start < count; start++)
            {
                int slot;
                if (hasThis)
                {
                    slot = start + 1;
                    if (slot == count)
                    {
                        slot = 0;
                    }
                }
                else
                {
                    slot = start;
                }
                if (items[slot] is ByRefItem target)
                {
                    // The store uses the value now held in arguments[slot], not the one popped
                    // before the call.
                    this.DispatchStore(target, StackItem.Create(arguments[slot], null));
                }
            }
        }
        // The return type is resolved by the callee interpreter, because the token belongs to the
        // body it loaded. A void return pushes nothing.
        Type type = interpreter.ResolveType(interpreter.OwnerType.GetReturnTypeToken(), true);
        if (type != voidType2)
        {
            this.PushValue(StackItem.Create(result, type));
        }
    }

    private FieldInfo ResolveField(int token, OperandValue operand, ref bool cacheable)
    {
        if (operand.GetKind() == 0)
        {
            // A module token is resolved afresh each time, so the result is never cacheable.
            cacheable = false;
            return this.declaringModule.ResolveField(operand.GetToken());
        }
        VariableInstruction fieldRef = (VariableInstruction)operand.GetReference();
        Type type = this.ResolveType(fieldRef.GetDeclaringType().GetToken(), false);
        if (type.IsGenericType)
        {
            // A field of a generic type depends on the current type arguments, so it is not
            // cacheable. When neither branch clears cacheable, the caller's value stands.
            cacheable = false;
        }
        BindingFlags bindingAttr = this.BuildBindingFlags(fieldRef.IsStatic());
        return type.GetField(fieldRef.GetName(), bindingAttr);
    }

    private void ApplyBinaryOp(bool checkOverflow, bool unsigned)
    {
        StackItem right = this.PopOperand();
        StackItem left = this.PopOperand();
        this.PushValue(this.BinaryMultiply(left, right, checkOverflow, unsigned));
    }

    private void ResetStacks()
    {
        // Both cached top slots must be cleared along with evalStack. Otherwise stale operands
        // would still sit above an empty stack.
        this.pendingOperand = null;
        this.spareOperand = null;
        this.evalStack.Clear();
    }

    private static bool IsSecurityCheckEnabled()
    {
        return false;
    }

    private static StackItem Divide(StackItem left, StackItem right, bool unsigned)
    {
        if (!unsigned)
        {
            // With a zero divisor C# throws DivideByZeroException. With long.MinValue / -1 it
            // throws OverflowException.
            long dividend = ((Int64Item)left).GetInt64();
            long divisor = ((Int64Item)right).GetInt64();
            return new Int64Item(dividend / divisor);
        }
        long unsignedDividend = ((Int64Item)left).GetInt64();
        long unsignedDivisor = ((Int64Item)right).GetInt64();
        // The operand bits are reinterpreted as unsigned. For example, -1 / 2 gives
        // 0x7FFFFFFFFFFFFFFF.
        return new Int64Item((long)((ulong)unsignedDividend / (ulong)unsignedDivisor));
    }

    private object InvokeBody(Stream stream, int offset, object[] arguments, Type[] methodTypeArguments, Type[] declaringTypeArguments, object[] context)
    {
        // The stream must be set before LoadAssembly reads from it.
        this.inputStream = stream;
        this.LoadAssembly(stream, offset, null);
        return this.RunMethod(arguments, methodTypeArguments, declaringTypeArguments, context);
    }

    private HeaderInfo ReadHeader(BodyReader reader)
    {
        HeaderInfo header = new HeaderInfo();
        header.SetFlags(reader.ReadInt32());
        return header;
    }

    private static ExceptionClause ReadExceptionClause(BodyReader reader)
    {
        // Clause fields are read in a fixed order: kind, catch token, try start, try end, handler
        // start, handler end.
        ExceptionClause clause = new ExceptionClause();
        clause.SetKind(reader.ReadKind());
        clause.SetCatchTypeToken(reader.ReadInt32());
        clause.SetTryStart(reader.ReadOffset());
        clause.SetTryEnd(reader.ReadOffset());
        clause.SetHandlerStart(reader.ReadOffset());
        clause.SetHandlerEnd(reader.ReadOffset());
        return clause;
    }

    private static void CopyToStack(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.PushValue(operand);
    }

    private static void PushLongType(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.PushTypeOf(typeof(long));
    }

    private static object InvokeWithRecursionGuard(MethodBase method, object target, object[] arguments, bool isVirtualCall)
    {
        DynamicCallKey key = new DynamicCallKey(method, isVirtualCall);
        CompiledCall call = LookupCompiledCall(key);
        if (call == null)
        {
            bool compile;
            lock (methodIds)
            {
                methodIds.TryGetValue(method, out int count);
                // A method compiles on its 51st call: calls one through fifty read counts 0 to 49
                // and only increment. The read and the increment share the lock, so two threads
                // cannot both record the same count.
                compile = count >= 50;
                if (!compile)
                {
                    methodIds[method] = count + 1;
                }
            }
            // Reflection is used only when the call is under the threshold, has a virtual flag, a
            // target, or is static or a constructor, has no by-ref parameter, and is not vararg.
            // Every other case is compiled. Masking with Any and comparing to VarArgs requires the
            // VarArgs bit set and the Standard bit clear.
            compile = !(!compile && (isVirtualCall || target != null || method.IsStatic || method.IsConstructor) && !HasByRefParameter(method)) || (method.CallingConvention & CallingConventions.Any) == CallingConventions.VarArgs;
            if (!compile)
            {
                return CallMethodBase(method, target, arguments);
            }
            call = CompileCall(key);
            lock (methodIds)
            {
                // The counter is dropped once a compiled call exists, so later calls start from
                // zero.
                methodIds.Remove(method);
            }
        }
        return call.Invoke(target, arguments);
    }

    private void ExecuteCall(FieldInstruction instruction)
    {
        OperandValue operand = this.ReadStackFrame(instruction.GetOperandToken());
        MethodBase methodBase = this.ResolveMethodBase(instruction.GetOperandToken(), operand);
        int methodId = instruction.GetMethodId();
        // Bit 0x40000000 of the method id marks a callvirt. The next line clears only that bit,
        // since -1073741825 is ~0x40000000.
        bool isCallVirt = (methodId & 0x40000000) != 0;
        methodId &= -1073741825;
        Type[] savedTypeArguments = this.typeArguments;
        Type[] savedGenericArguments = this.genericMethodArguments;
        try
        {
            // ConstructorInfo.GetGenericArguments throws NotSupportedException, so constructors
            // pass null instead.
            this.typeArguments = ((methodBase is ConstructorInfo) ? null : methodBase.GetGenericArguments());
            this.genericMethodArguments = methodBase.DeclaringType.GetGenericArguments();
            this.RunMethod(methodId, this.typeArguments, this.genericMethodArguments, isCallVirt);
        }
        finally
        {
            this.typeArguments = savedTypeArguments;
            this.genericMethodArguments = savedGenericArguments;
        }
    }

    private static void PushSizeOf(IlInterpreter interpreter, StackItem operand)
    {
        int token = ((Int32Item)operand).GetInt32();
        Type type = interpreter.ResolveType(token, true);
        // Marshal.SizeOf gives the unmanaged size, which can differ from the managed size. It
        // throws ArgumentException for types with no marshaled layout.
        interpreter.PushValue(new Int32Item(Marshal.SizeOf(type)));
    }

    private int GetSeedValue()
    {
        return -828863036;
    }

    private static void StoreArrayElementInt32(IlInterpreter interpreter, StackItem operand)
    {
        // Operands come off in reverse of push order: value, then index, then array.
        object value = interpreter.PopOperand().GetValue();
        long index = interpreter.PopInt64();
        Array array = (Array)interpreter.PopOperand().GetValue();
        Type elementType = array.GetType().GetElementType();
        // A 32-bit store covers both int and uint arrays. Enums store through their own element
        // type, and any other element type falls back to int.
        if (elementType == typeof(int))
        {
            StackItem item = StackItem.Create(value, typeof(int));
            ((int[])array)[index] = (int)item.GetValue();
        }
        else if (elementType == typeof(uint))
        {
            StackItem item = StackItem.Create(value, typeof(uint));
            ((uint[])array)[index] = (uint)item.GetValue();
        }
        else if (elementType.IsEnum)
        {
            interpreter.StoreArrayElement(elementType, value, index, array);
        }
        else
        {
            interpreter.StoreArrayElement(typeof(int), value, index, array);
        }
    }

    private static void LoadSByteElement(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.LoadArrayElement(typeof(sbyte));
    }

    private static void SetStackIndex(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.DispatchOpcode(((StringValue)operand).GetStoredValue());
    }

    private static void ExecuteMultiply(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.ApplyMultiply(false);
    }

    public static void StableSort<T>(T[] items, Comparison<T> comparison)
    {
        // Each element is paired with its original index. Array.Sort rearranges items in step with
        // these pairs, and an empty array sorts to nothing.
        KeyValuePair<int, T>[] array = new KeyValuePair<int, T>[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            array[i] = new KeyValuePair<int, T>(i, items[i]);
        }
        Array.Sort(array, items, new ComparisonComparer<T>(comparison));
    }

    private static void StoreArrayElementInt16(IlInterpreter interpreter, StackItem operand)
    {
        object value = interpreter.PopOperand().GetValue();
        long index = interpreter.PopInt64();
        Array array = (Array)interpreter.PopOperand().GetValue();
        Type elementType = array.GetType().GetElementType();
        // short, ushort and char arrays all take the same 16-bit store.
        if (elementType == typeof(short))
        {
            StackItem item = StackItem.Create(value, typeof(short));
            ((short[])array)[index] = (short)item.GetValue();
        }
        else if (elementType == typeof(ushort))
        {
            StackItem item = StackItem.Create(value, typeof(ushort));
            ((ushort[])array)[index] = (ushort)item.GetValue();
        }
        else if (elementType == typeof(char))
        {
            StackItem item = StackItem.Create(value, typeof(char));
            ((char[])array)[index] = (char)item.GetValue();
        }
        else if (elementType.IsEnum)
        {
            interpreter.StoreArrayElement(elementType, value, index, array);
        }
        else
        {
            interpreter.StoreArrayElement(typeof(short), value, index, array);
        }
    }

    private void ExecuteReturn()
    {
        this.ExecuteLoop(false);
    }

    private void LoadArrayElement(Type elementType)
    {
        long index = this.PopInt64();
        Array array = (Array)this.PopOperand().GetValue();
        this.PushValue(StackItem.Create(array.GetValue(index), elementType));
    }

    private static void ExecuteConditionalJump(IlInterpreter interpreter, StackItem operand)
    {
        // The right operand is popped first. The branch is taken when left is greater than right.
        StackItem right = interpreter.PopOperand();
        if (IsGreaterThan(interpreter.PopOperand(), right))
        {
            uint target = ((BranchTargetItem)operand).GetTarget();
            interpreter.SetPendingLength(target);
        }
    }

    private static void ExecuteAdd(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.ConvertToInt64(false);
    }

    private static void PushSingleType(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.ExecuteStoreElement(typeof(float));
    }

    private static StackItem SubtractValues2(StackItem left, StackItem right, bool checkOverflow, bool unsigned)
    {
        if (!unsigned)
        {
            long minuend = ((Int64Item)left).GetInt64();
            long subtrahend = ((Int64Item)right).GetInt64();
            long difference;
            if (checkOverflow)
            {
                difference = checked(minuend - subtrahend);
            }
            else
            {
                difference = minuend - subtrahend;
            }
            return new Int64Item(difference);
        }
        ulong unsignedMinuend = (ulong)((Int64Item)left).GetInt64();
        ulong unsignedSubtrahend = (ulong)((Int64Item)right).GetInt64();
        ulong unsignedDifference;
        if (checkOverflow)
        {
            // When checked, 0 - 1 throws OverflowException. Unchecked, it wraps to 2^64-1 and is
            // stored as -1.
            unsignedDifference = checked(unsignedMinuend - unsignedSubtrahend);
        }
        else
        {
            unsignedDifference = unsignedMinuend - unsignedSubtrahend;
        }
        return new Int64Item((long)unsignedDifference);
    }

    private static void ExecuteDuplicate4(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.PushValue(operand);
    }

    private void ConvertToInt32(bool checkOverflow)
    {
        StackItem item = this.PopOperand();
        int result;
        switch (item.GetKind())
        {
            case 0:
                if (IntPtr.Size == 4)
                {
                    result = (int)((IntPtrItem)item).GetIntPtr();
                }
                else if (checkOverflow)
                {
                    // On 64-bit, the checked form throws outside the int range. The unchecked form
                    // keeps the low 32 bits, so 0x100000005 becomes 5.
                    result = checked((int)(long)((IntPtrItem)item).GetIntPtr());
                }
                else
                {
                    result = (int)(long)((IntPtrItem)item).GetIntPtr();
                }
                break;
            case 1:
                result = ((Int32Item)item).GetInt32();
                break;
            case 13:
                if (checkOverflow)
                {
                    result = checked((int)((Int64Item)item).GetInt64());
                }
                else
                {
                    result = (int)((Int64Item)item).GetInt64();
                }
                break;
            case 19:
                if (Convert.GetTypeCode(((EnumItem)item).GetEnumValue()) != TypeCode.UInt64)
                {
                    result = checkOverflow ? checked((int)Convert.ToInt64(((EnumItem)item).GetEnumValue())) : (int)Convert.ToInt64(((EnumItem)item).GetEnumValue());
                }
                else if (checkOverflow)
                {
                    result = checked((int)Convert.ToUInt64(((EnumItem)item).GetEnumValue()));
                }
                else
                {
                    result = (int)Convert.ToUInt64(((EnumItem)item).GetEnumValue());
                }
                break;
            case 8:
                if (checkOverflow)
                {
                    // A checked cast of NaN or an out-of-range double throws OverflowException.
                    // Unchecked, the result is unspecified.
                    result = checked((int)((DoubleItem)item).GetDouble());
                }
                else
                {
                    result = (int)((DoubleItem)item).GetDouble();
                }
                break;
            default:
                throw new InvalidOperationException();
        }
        Int32Item converted = new Int32Item();
        converted.SetInt32(result);
        this.PushValue(converted);
    }

    private int GetHashSeed()
    {
        return 375397975;
    }

    private static void ExecuteOffset(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.PushInt32(2);
    }

    private void SortExceptionClauses()
    {
        Comparison<ExceptionClause> comparison = ComparisonCache.SortComparison;
        // The delegate is created lazily and cached. Threads that race here each build an equal
        // delegate.
        if (comparison == null)
        {
            comparison = new Comparison<ExceptionClause>(ComparisonCache.Instance.CompareEntries);
            ComparisonCache.SortComparison = comparison;
        }
        StableSort(this.exceptionClauses, comparison);
    }

    private void ApplyMultiply(bool flag)
    {
        StackItem right = this.PopOperand();
        StackItem left = this.PopOperand();
        this.PushValue(this.BinaryShiftRight(left, right, flag));
    }

    private static void ExecuteIsInstance(IlInterpreter interpreter, StackItem operand)
    {
        int token = ((Int32Item)operand).GetInt32();
        Type type = interpreter.ResolveType(token, true);
        StackItem value = interpreter.PopOperand();
        if (interpreter.IsCompatibleValue(value, type))
        {
            interpreter.PushValue(value);
            return;
        }
        // A failed type test pushes an empty slot instead of throwing.
        interpreter.PushValue(new ObjectSlot());
    }

    private static void PushNullReference(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.PushTypeOf(TypeHelper.NullReferenceType);
    }

    private void ApplyRelationalOp(bool flag)
    {
        StackItem right = this.PopOperand();
        StackItem left = this.PopOperand();
        this.PushValue(this.DivideValues(left, right, flag));
    }

    private static void LoadInt16Element(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.LoadArrayElement(typeof(short));
    }

    private static ExceptionClause[] ReadExceptionClauses(BodyReader reader)
    {
        int count = reader.ReadCount();
        ExceptionClause[] array = new ExceptionClause[count];
        for (int i = 0; i < count; i++)
        {
            array[i] = ReadExceptionClause(reader);
        }
        return array;
    }

    private static void ConvertToFloat64(IlInterpreter interpreter, StackItem operand)
    {
        StackItem item = interpreter.PopOperand();
        double result;
        switch (item.GetKind())
        {
            case 1:
                result = ((Int32Item)item).GetInt32();
                break;
            case 8:
                result = ((DoubleItem)item).GetDouble();
                break;
            case 13:
                // Values above 2^53 may round. For example, 2^53+1 becomes 2^53.
                result = ((Int64Item)item).GetInt64();
                break;
            case 19:
                result = Convert.ToUInt64(((EnumItem)item).GetEnumValue());
                break;
            default:
                throw new InvalidOperationException();
        }
        DoubleItem converted = new DoubleItem();
        converted.SetDouble(result);
        interpreter.PushValue(converted);
    }

    private void CheckSecurityCriticalAccess(MemberInfo member)
    {
        // IsSecurityCheckEnabled returns false, so this method returns at this test.
        if (!IsSecurityCheckEnabled() || this.OwnerType.IsTrusted())
        {
            return;
        }
        bool critical = false;
        bool decided = false;
        Assembly assembly = typeof(SecurityCriticalAttribute).Assembly;
        MemberInfo memberInfo = member;
        // The walk goes from the member outward through its declaring types. The first attribute
        // from the assembly of SecurityCriticalAttribute that matches a listed name decides, so an
        // inner member's attribute overrides an outer type's.
        while (memberInfo != null && !decided)
        {
            foreach (object item in memberInfo.GetCustomAttributes(false))
            {
                Type type = item.GetType();
                if (type.Assembly != assembly)
                {
                    continue;
                }
                string name = type.FullName;
                if (StringTable.Get(619639909).Equals(name, StringComparison.Ordinal))
                {
                    critical = true;
                    decided = true;
                    break;
                }
                if (StringTable.Get(619639893).Equals(name, StringComparison.Ordinal))
                {
                    decided = true;
                    break;
                }
            }
            memberInfo = memberInfo.DeclaringType;
        }
        if (critical)
        {
            // The kind of member chooses the error thrown. Any other member kind gets a plain
            // SecurityException.
            if (member is MethodBase method)
            {
                throw CreateAccessException(BuildSignatureName(this.OwnerType), DescribeMethod(method));
            }
            if (member is FieldInfo)
            {
                throw BuildFieldAccessError(BuildSignatureName(this.OwnerType), member.DeclaringType.FullName + StringTable.Get(619639833) + member.Name);
            }
            if (member is Type memberType)
            {
                throw CreateTypeLoadError(BuildSignatureName(this.OwnerType), memberType.FullName);
            }
            throw new SecurityException(StringTable.Get(619639825));
        }
    }

    private static void PushUInt32Type(IlInterpreter interpreter, StackItem operand)
    {
        interpreter.PushTypeOf(typeof(uint));
    }

    private void PushValue(StackItem value)
    {
        if (value == null)
        {
            // Null is rejected. An empty stack slot must be a StackItem, not null.
            throw new ArgumentNullException(StringTable.Get(619639947));
        }
        StackItem result;
        if (value.GetValueType() != null)
        {
            result = value;
        }
        else
        {
            // Values without a value type are widened to stack forms. Small integers, characters,
            // booleans and branch targets become Int32. Singles become Double, and Int64 literals
            // become Int64.
            switch (value.GetKind())
            {
                case 22:
                {
                    DoubleItem converted = new DoubleItem();
                    converted.SetDouble(((SingleValue)value).GetSingle());
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 12:
                {
                    Int32Item converted = new Int32Item((int)((StringValue)value).GetStoredValue());
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 17:
                {
                    Int32Item converted = new Int32Item((int)((BooleanValue)value).GetStoredValue());
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 16:
                {
                    Int32Item converted = new Int32Item((int)((Int16Value)value).GetInt16());
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 3:
                {
                    Int32Item converted = new Int32Item((int)((BranchTargetItem)value).GetTarget());
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 14:
                {
                    Int64Item converted = new Int64Item((long)((Int64Literal)value).GetStoredValue());
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 15:
                {
                    Int32Item converted = new Int32Item(((BooleanValue2)value).GetBoolean() ? 1 : 0);
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 6:
                {
                    Int32Item converted = new Int32Item((int)((UInt16Value)value).GetUInt16());
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 26:
                {
                    Int32Item converted = new Int32Item((int)((ByteValue)value).GetByte());
                    converted.SetValueType(value.GetValueType());
                    result = converted;
                    break;
                }
                case 7:
                {
                    object obj = value.GetValue();
                    if (obj == null)
                    {
                        result = value;
                    }
                    else
                    {
                        Type type = obj.GetType();
                        // Pointer and by-ref types are unwrapped to their element type. Arrays
                        // keep their own type.
                        if (type.HasElementType && !type.IsArray)
                        {
                            type = type.GetElementType();
                        }
                        // Reference types stay as they are. Boxed value types and enums are
                        // re-created as typed items.
                        if (type != null && !type.IsValueType && !type.IsEnum)
                        {
                            result = value;
                        }
                        else
                        {
                            result = StackItem.Create(obj, type);
                        }
                    }
                    break;
                }
                default:
                    result = value;
                    break;
            }
        }
        // The top two stack entries live in pendingOperand (the top) and spareOperand (the one
        // below). Only older entries go to evalStack, so a push moves at most one item into it.
        if (this.pendingOperand != null)
        {
            if (this.spareOperand != null)
            {
                this.evalStack.Push(this.spareOperand);
            }
            this.spareOperand = this.pendingOperand;
        }
        this.pendingOperand = result;
    }

    private static void ExecuteCompareEqual3(IlInterpreter interpreter, StackItem operand)
    {
        StackItem right = interpreter.PopOperand();
        StackItem left = interpreter.PopOperand();
        // Pushes 1 when left is less than right, and 0 otherwise.
        interpreter.PushValue(new Int32Item(IsLessThan(left, right) ? 1 : 0));
    }

    private static void LoadIndexedValue(IlInterpreter interpreter, StackItem operand)
    {
        StackItem item = interpreter.PopOperand();
        uint index;
        switch (item.GetKind())
        {
            case 1:
                // A negative index becomes a large unsigned value, so -1 becomes 4294967295. It
                // then fails the bounds test below.
                index = (uint)((Int32Item)item).GetInt32();
                break;
            case 13:
                index = (uint)((Int64Item)item).GetInt64();
                break;
            case 19:
                index = (uint)Convert.ToInt64(item.GetValue());
                break;
            default:
                throw new InvalidOperationException();
        }
        Int32Item[] targets = (Int32Item[])((ArrayItem)operand).GetItems();
        // An index past the table leaves control flow unchanged and falls through, as the switch
        // opcode does.
        if (index >= targets.Length)
        {
            return;
        }
        uint target = (uint)targets[index].GetInt32();
        interpreter.SetPendingLength(target);
    }

    private void ConvertToUInt64(bool checkOverflow)
    {
        StackItem item = this.PopOperand();
        ulong result;
        switch (item.GetKind())
        {
            case 0:
                if (IntPtr.Size == 4)
                {
                    if (checkOverflow)
                    {
                        result = checked((uint)(int)((IntPtrItem)item).GetIntPtr());
                    }
                    else
                    {
                        result = (uint)(int)((IntPtrItem)item).GetIntPtr();
                    }
                }
                else if (checkOverflow)
                {
                    result = checked((ulong)(long)((IntPtrItem)item).GetIntPtr());
                }
                else
                {
                    result = (ulong)(long)((IntPtrItem)item).GetIntPtr();
                }
                break;
            case 1:
                if (checkOverflow)
                {
                    // When checked, a negative Int32 throws. Unchecked, -1 becomes 4294967295.
                    result = checked((uint)((Int32Item)item).GetInt32());
                }
                else
                {
                    result = (uint)((Int32Item)item).GetInt32();
                }
                break;
            case 8:
                if (checkOverflow)
                {
                    result = checked((ulong)((DoubleItem)item).GetDouble());
                }
                else
                {
                    result = (ulong)((DoubleItem)item).GetDouble();
                }
                break;
            case 13:
                if (checkOverflow)
                {
                    result = checked((ulong)((Int64Item)item).GetInt64());
                }
                else
                {
                    result = (ulong)((Int64Item)item).GetInt64();
                }
                break;
            case 19:
                result = Convert.ToUInt64(((EnumItem)item).GetEnumValue());
                break;
            case 20:
                if (UIntPtr.Size == 4)
                {
                    result = (uint)((NativeUIntItem)item).GetUIntPtr();
                }
                else
                {
                    result = (ulong)((NativeUIntItem)item).GetUIntPtr();
                }
                break;
            default:
                throw new InvalidOperationException();
        }
        // Unsigned results are kept as the same bits in an Int64Item. For example, 2^64-1 is
        // stored as -1.
        this.PushValue(new Int64Item((long)result));
    }

    private static ArrayCreation InitializeArrayFromBytes(IlInterpreter interpreter)
    {
        StackItem lengthItem = interpreter.PopOperand();
        StackItem dataItem = interpreter.PopOperand();
        StackItem tokenItem = interpreter.PopOperand();
        // Operands are popped as length, data, then token. Each must have the expected kind, or
        // InvalidOperationException is thrown.
        if (lengthItem.GetKind() != 13)
        {
            throw new InvalidOperationException();
        }
        long length = ((Int64Item)lengthItem).GetInt64();
        switch (dataItem.GetKind())
        {
            case 7:
            case 9:
            {
                byte[] data = BytesConverter.ToBytes(dataItem.GetValue());
                if (tokenItem.GetKind() != 1)
                {
                    throw new InvalidOperationException();
                }
                int token = ((Int32Item)tokenItem).GetInt32();
                ArrayCreation creation = new ArrayCreation();
                creation.SetToken(token);
                creation.SetData(data);
                creation.SetLength(length);
                return creation;
            }
        }
        throw new InvalidOperationException();
    }
}
