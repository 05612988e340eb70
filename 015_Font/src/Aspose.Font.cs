/*
 * Implements part of an IL interpreter: handlers pop tagged StackEntry values from the value
 * stack, compute a result and push it back, and branch handlers change control flow by calling
 * SetLastToken with a BranchOffset target. GetKind() tells the representations apart: 7 is
 * Int32Value, 22 is Int64Value, 8 is DoubleValue, 15 is PointerValue and 2 is a BoxedValue, which
 * the arithmetic helpers treat as an enum and unwrap through its underlying type. Type references
 * are read as MethodKey records from a shared byte source and resolved through reflection, with
 * generic parameters replaced by the current method's or type's generic arguments. Narrowing
 * conversions push their result as Int32Value, so values smaller than int are held widened on the
 * stack.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

internal sealed partial class ILInterpreter
{
    /// <summary>
    /// Kind 0 keys are plain metadata tokens; any other kind carries a TypeSpecToken that is
    /// resolved by name. isOpenGeneric is cleared only when a generic parameter is substituted or a
    /// generic instance is closed; in every other case the caller's value is kept.
    /// </summary>
    private Type ResolveTypeReference(int index, MethodKey key, ref bool isOpenGeneric, bool throwOnError)
    {
        if (key.GetKind() == 0)
        {
            return DeclaringModule.ResolveType(key.GetToken());
        }
        Type type;
        TypeSpecToken spec = (TypeSpecToken)key.GetTypeSpec();
        // A generic parameter is replaced by the matching entry in MethodGenericArguments or
        // TypeGenericArguments. Modifiers parsed from the spec's name are then applied to the
        // substituted type.
        if (spec.IsGenericParameter())
        {
            if (spec.GetMethodGenericParameterIndex() != -1)
            {
                if (MethodGenericArguments == null)
                {
                    throw new InvalidOperationException(StringDecoder.GetString(1905223059));
                }
                type = MethodGenericArguments[spec.GetMethodGenericParameterIndex()];
            }
            else if (spec.GetTypeGenericParameterIndex() != -1)
            {
                if (TypeGenericArguments == null)
                {
                    throw new InvalidOperationException(StringDecoder.GetString(1905223072));
                }
                type = TypeGenericArguments[spec.GetTypeGenericParameterIndex()];
            }
            else
            {
                // A generic parameter with neither index set cannot be resolved.
                throw new Exception();
            }
            Stack<TypeModifier> modifiers = TypeHelper.ParseModifierStack(spec.GetName());
            type = TypeHelper.ApplyModifiers(type, modifiers);
            isOpenGeneric = false;
            return type;
        }
        string typeName = spec.GetName();
        // First tries the name as given, assembly-qualified, through Type.GetType.
        type = Type.GetType(typeName);
        if (type == null)
        {
            // The name is split at its first comma: "N.T, Asm" gives shortName "N.T" and
            // assemblyName "Asm". The fallback therefore expects a comma in the name.
            int commaIndex = typeName.IndexOf(',');
            string shortName = typeName.Substring(0, commaIndex);
            string assemblyName = typeName.Substring(commaIndex + 1).Trim();
            Assembly executingAssembly = TypeHelper.ExecutingAssembly;
            // If the name refers to the executing assembly, the type is looked up there directly.
            if (assemblyName.Equals(executingAssembly.FullName, StringComparison.Ordinal))
            {
                type = executingAssembly.GetType(shortName);
            }
            else
            {
                // Otherwise only loaded assemblies without a file location are searched, and the
                // assembly's full name must match exactly (ordinal).
                foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    string location = null;
                    try
                    {
                        // Assembly.Location throws NotSupportedException for dynamic assemblies;
                        // location then stays null and such an assembly counts as location-less.
                        location = assembly.Location;
                    }
                    catch (NotSupportedException)
                    {
                    }
                    if (string.IsNullOrEmpty(location) && assembly.FullName.Equals(assemblyName, StringComparison.Ordinal))
                    {
                        type = assembly.GetType(shortName);
                        if (type != null)
                        {
                            break;
                        }
                    }
                }
            }
            // Last resort, used only for short names with a specific prefix that contain a
            // specific separator: load the assembly and compare FullName against every type. Any
            // failure is swallowed so that the TypeLoadException below reports it.
            if (type == null && shortName.StartsWith(StringDecoder.GetString(1905223089), StringComparison.Ordinal) && shortName.Contains(StringDecoder.GetString(1905222541)))
            {
                try
                {
                    foreach (Type candidate in Assembly.Load(assemblyName).GetTypes())
                    {
                        if (candidate.FullName == shortName)
                        {
                            type = candidate;
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
        }
        if (type == null)
        {
            throw new TypeLoadException(string.Format(StringDecoder.GetString(1905223131), typeName));
        }
        // Closes a generic instance. Each argument key is resolved recursively, and the generic
        // definition is taken from the root element type. Modifiers captured from the resolved
        // type are re-applied after MakeGenericType, so wrappers around the generic type survive.
        if (spec.HasGenericArguments())
        {
            MethodKey[] argumentKeys = spec.GetGenericArguments();
            Type[] arguments = new Type[argumentKeys.Length];
            for (int i = 0; i < argumentKeys.Length; i++)
            {
                arguments[i] = ResolveType(argumentKeys[i].GetToken(), throwOnError);
            }
            Type definition = TypeHelper.GetRootElementType(type).GetGenericTypeDefinition();
            Stack<TypeModifier> modifiers = TypeHelper.BuildModifierStack(type);
            type = definition.MakeGenericType(arguments);
            type = TypeHelper.ApplyModifiers(type, modifiers);
            isOpenGeneric = false;
        }
        return type;
    }

    /// <summary>
    /// The operand is ignored; this handler always emits the constant true.
    /// </summary>
    private static void ApplyFlagTrue(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.EmitConvertedValue(true);
    }

    /// <summary>
    /// Right shift for int32 and int64 values. isUnsigned picks a logical shift over an arithmetic
    /// one: -8 &gt;&gt; 1 gives -4 signed, but 0xFFFFFFF8 &gt;&gt; 1 = 2147483644 unsigned. A
    /// BoxedValue shift count is converted to Int32Value and the call retried. An enum value is
    /// widened to Int64Value when its underlying type is long or ulong, otherwise to Int32Value.
    /// Any other combination, for example int32 shifted by int64, throws InvalidOperationException.
    /// </summary>
    private static StackEntry ShiftRightValues(StackEntry value, StackEntry shift, bool isUnsigned)
    {
        if (value.GetKind() == 7)
        {
            if (shift.GetKind() == 7)
            {
                int number = ((Int32Value)value).GetValue();
                int amount = ((Int32Value)shift).GetValue();
                if (!isUnsigned)
                {
                    return new Int32Value(number >> amount);
                }
                return new Int32Value((int)((uint)number >> amount));
            }
            if (shift.GetKind() == 2)
            {
                return ShiftRightValues(value, new Int32Value(Convert.ToInt32(shift.GetContent())), isUnsigned);
            }
        }
        if (value.GetKind() == 22)
        {
            if (shift.GetKind() == 7)
            {
                long number = ((Int64Value)value).GetValue();
                int amount = ((Int32Value)shift).GetValue();
                if (!isUnsigned)
                {
                    return new Int64Value(number >> amount);
                }
                return new Int64Value((long)((ulong)number >> amount));
            }
            if (shift.GetKind() == 2)
            {
                return ShiftRightValues(value, new Int32Value(Convert.ToInt32(shift.GetContent())), isUnsigned);
            }
        }
        if (value.GetKind() == 2)
        {
            Type underlying = Enum.GetUnderlyingType(value.GetContent().GetType());
            if (underlying == typeof(long) || underlying == typeof(ulong))
            {
                return ShiftRightValues(new Int64Value(Convert.ToInt64(value.GetContent())), shift, isUnsigned);
            }
            return ShiftRightValues(new Int32Value(Convert.ToInt32(value.GetContent())), shift, isUnsigned);
        }
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Both ends are inclusive: with start 10 and length 5, values 10 through 15 return true and 16
    /// returns false.
    /// </summary>
    private static bool IsInRange(uint value, uint start, uint length)
    {
        if (value < start)
        {
            return false;
        }
        return value <= start + length;
    }

    /// <summary>
    /// Resolves the field token and pushes a FieldPointer whose target object is null.
    /// </summary>
    private static void StoreStaticField(ILInterpreter interpreter, StackEntry operand)
    {
        int token = ((Int32Value)operand).GetValue();
        FieldInfo field = interpreter.ResolveField(token);
        interpreter.PushValue(new FieldPointer(field, null));
    }

    /// <summary>
    /// A pending ScratchValue takes priority over the top of ValueStack, and the stack is not
    /// popped.
    /// </summary>
    private StackEntry PeekTop()
    {
        StackEntry entry = ScratchValue;
        if (entry == null)
        {
            entry = ValueStack.Peek();
        }
        return entry;
    }

    /// <summary>
    /// Narrows the popped value to sbyte. With checkOverflow, out-of-range input throws
    /// OverflowException; without it, 200 wraps to -56. The result is pushed widened as Int32Value.
    /// Boxed values go through Convert.ToUInt64, which throws for negative input whatever the flag.
    /// </summary>
    private void ConvertToSByte(bool checkOverflow)
    {
        StackEntry entry = PopValue();
        sbyte result;
        switch (entry.GetKind())
        {
            case 2:
            {
                ulong number = Convert.ToUInt64(((BoxedValue)entry).GetValue());
                result = checkOverflow ? checked((sbyte)number) : unchecked((sbyte)number);
                break;
            }
            case 7:
            {
                int number = ((Int32Value)entry).GetValue();
                result = checkOverflow ? checked((sbyte)number) : unchecked((sbyte)number);
                break;
            }
            case 22:
            {
                long number = ((Int64Value)entry).GetValue();
                result = checkOverflow ? checked((sbyte)number) : unchecked((sbyte)number);
                break;
            }
            case 8:
            {
                double number = ((DoubleValue)entry).GetValue();
                result = checkOverflow ? checked((sbyte)number) : unchecked((sbyte)number);
                break;
            }
            case 15:
            {
                IntPtr pointer = ((PointerValue)entry).GetPointer();
                // The pointer is cast through int or long to match its own size, because an
                // explicit IntPtr-to-int conversion on a 64-bit process throws when the value does
                // not fit.
                if (IntPtr.Size == 4)
                {
                    result = checkOverflow ? checked((sbyte)(int)pointer) : unchecked((sbyte)(int)pointer);
                }
                else
                {
                    result = checkOverflow ? checked((sbyte)(long)pointer) : unchecked((sbyte)(long)pointer);
                }
                break;
            }
            default:
                throw new InvalidOperationException();
        }
        Int32Value value = new Int32Value();
        value.SetValue(result);
        PushValue(value);
    }

    /// <summary>
    /// The operand is ignored; the call is made with both flags false.
    /// </summary>
    private static void InvokeNoArgs(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.ExecuteCall(false, false);
    }

    /// <summary>
    /// Same effect as CloseBlock and EndFilterBlock: each of them just calls ExitBlock.
    /// </summary>
    private static void CloseScope(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.ExitBlock();
    }

    /// <summary>
    /// The right operand is on top of the stack, so it is popped first. This branch uses AreEqual,
    /// while BranchIfNotEqual and CompareEqualValues use ValuesEqual.
    /// </summary>
    private static void BranchIfEqual(ILInterpreter interpreter, StackEntry operand)
    {
        StackEntry right = interpreter.PopValue();
        if (AreEqual(interpreter.PopValue(), right))
        {
            uint target = ((BranchOffset)operand).GetTarget();
            interpreter.SetLastToken(target);
        }
    }

    private static void BranchIfNotEqual(ILInterpreter interpreter, StackEntry operand)
    {
        StackEntry right = interpreter.PopValue();
        if (!ValuesEqual(interpreter.PopValue(), right))
        {
            uint target = ((BranchOffset)operand).GetTarget();
            interpreter.SetLastToken(target);
        }
    }

    /// <summary>
    /// Remainder. A mix of int32 and int64 is widened to int64 and handled by RemainderInt64Values,
    /// and enum operands are unwrapped by their underlying type. Example: -7 rem 3 gives -1 signed,
    /// but 0 unsigned, since 4294967289 is a multiple of 3. An integer divisor of zero throws
    /// DivideByZeroException.
    /// </summary>
    private static StackEntry RemainderValues(StackEntry left, StackEntry right, bool isUnsigned)
    {
        if (left.GetKind() == 7)
        {
            if (right.GetKind() == 7)
            {
                int dividend = ((Int32Value)left).GetValue();
                int divisor = ((Int32Value)right).GetValue();
                if (!isUnsigned)
                {
                    return new Int32Value(dividend % divisor);
                }
                return new Int32Value((int)((uint)dividend % (uint)divisor));
            }
            if (right.GetKind() == 22)
            {
                return RemainderInt64Values(new Int64Value((long)((Int32Value)left).GetValue()), right, isUnsigned);
            }
            if (right.GetKind() == 2)
            {
                Type underlying = Enum.GetUnderlyingType(right.GetContent().GetType());
                if (underlying == typeof(long) || underlying == typeof(ulong))
                {
                    return RemainderInt64Values(new Int64Value((long)((Int32Value)left).GetValue()), new Int64Value(Convert.ToInt64(right.GetContent())), isUnsigned);
                }
                return RemainderValues(left, new Int32Value(Convert.ToInt32(right.GetContent())), isUnsigned);
            }
        }
        if (left.GetKind() == 22)
        {
            if (right.GetKind() == 22)
            {
                return RemainderInt64Values(left, right, isUnsigned);
            }
            if (right.GetKind() == 7)
            {
                return RemainderInt64Values(left, new Int64Value((long)((Int32Value)right).GetValue()), isUnsigned);
            }
            // An enum divisor is widened to Int64Value here whatever its underlying type.
            if (right.GetKind() == 2)
            {
                Type underlying = Enum.GetUnderlyingType(right.GetContent().GetType());
                if (underlying == typeof(long) || underlying == typeof(ulong))
                {
                    return RemainderInt64Values(left, new Int64Value(Convert.ToInt64(right.GetContent())), isUnsigned);
                }
                return RemainderInt64Values(left, new Int64Value(Convert.ToInt64(right.GetContent())), isUnsigned);
            }
        }
        // A floating remainder needs both operands to be doubles; a double mixed with an integer
        // ends in InvalidOperationException.
        if (left.GetKind() == 8 && right.GetKind() == 8)
        {
            DoubleValue result = new DoubleValue();
            result.SetValue(((DoubleValue)left).GetValue() % ((DoubleValue)right).GetValue());
            return result;
        }
        if (left.GetKind() == 2)
        {
            Type underlying = Enum.GetUnderlyingType(left.GetContent().GetType());
            if (underlying == typeof(long) || underlying == typeof(ulong))
            {
                return RemainderValues(new Int64Value(Convert.ToInt64(left.GetContent())), right, isUnsigned);
            }
            return RemainderValues(new Int32Value(Convert.ToInt32(left.GetContent())), right, isUnsigned);
        }
        throw new InvalidOperationException();
    }

    /// <summary>
    /// Bitwise OR. The result is Int64Value when either side is int64 or a long/ulong-based enum,
    /// and Int32Value otherwise. Example: int 1 OR an enum with value 0x100000000 gives Int64Value
    /// 0x100000001. Int32 mixed with plain Int64Value is not handled and throws.
    /// </summary>
    private StackEntry BitwiseOrValues(StackEntry left, StackEntry right)
    {
        if (left.GetKind() == 7)
        {
            if (right.GetKind() == 7)
            {
                return new Int32Value(((Int32Value)left).GetValue() | ((Int32Value)right).GetValue());
            }
            if (right.GetKind() == 2)
            {
                int number = ((Int32Value)left).GetValue();
                Type underlying = Enum.GetUnderlyingType(right.GetContent().GetType());
                if (underlying == typeof(long) || underlying == typeof(ulong))
                {
                    // The int operand is sign-extended before the OR, so -1 OR any long gives -1.
                    long wide = Convert.ToInt64(right.GetContent());
                    return new Int64Value(number | wide);
                }
                int narrow = Convert.ToInt32(right.GetContent());
                return new Int32Value(number | narrow);
            }
        }
        if (left.GetKind() == 22)
        {
            if (right.GetKind() == 22)
            {
                return new Int64Value(((Int64Value)left).GetValue() | ((Int64Value)right).GetValue());
            }
            if (right.GetKind() == 2)
            {
                long number = ((Int64Value)left).GetValue();
                long wide = Convert.ToInt64(right.GetContent());
                return new Int64Value(number | wide);
            }
        }
        if (left.GetKind() == 2)
        {
            if (right.GetKind() == 7)
            {
                int number = ((Int32Value)right).GetValue();
                Type underlying = Enum.GetUnderlyingType(left.GetContent().GetType());
                if (underlying == typeof(long) || underlying == typeof(ulong))
                {
                    return new Int64Value(Convert.ToInt64(left.GetContent()) | number);
                }
                return new Int32Value(Convert.ToInt32(left.GetContent()) | number);
            }
            if (right.GetKind() == 22)
            {
                long wide = Convert.ToInt64(left.GetContent());
                long number = ((Int64Value)right).GetValue();
                return new Int64Value(wide | number);
            }
            if (right.GetKind() == 2)
            {
                Type leftUnderlying = Enum.GetUnderlyingType(left.GetContent().GetType());
                Type rightUnderlying = Enum.GetUnderlyingType(right.GetContent().GetType());
                if (leftUnderlying == typeof(long) || leftUnderlying == typeof(ulong) || rightUnderlying == typeof(long) || rightUnderlying == typeof(ulong))
                {
                    long leftWide = Convert.ToInt64(left.GetContent());
                    long rightWide = Convert.ToInt64(right.GetContent());
                    return new Int64Value(leftWide | rightWide);
                }
                int leftNarrow = Convert.ToInt32(left.GetContent());
                int rightNarrow = Convert.ToInt32(right.GetContent());
                return new Int32Value(leftNarrow | rightNarrow);
            }
        }
        throw new InvalidOperationException();
    }

    /// <summary>
    /// The operand is ignored; the marker is stored as 0.
    /// </summary>
    private static void ClearMarker(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.StoreMarker(0);
    }

    /// <summary>
    /// Throws only if ReturnFalse() returns true and the current frame is not security-critical
    /// while the target is security-critical and not safe-critical. The exception names both
    /// members, formatted by DescribeMemberReference.
    /// </summary>
    private void ThrowIfInaccessible(ExecutionFrame target)
    {
        if (ReturnFalse() && !CurrentFrame.IsSecurityCritical() && target.IsSecurityCritical() && !target.IsSecuritySafeCritical())
        {
            string targetName = DescribeMemberReference(target);
            throw CreateMethodAccessException(DescribeMemberReference(CurrentFrame), targetName);
        }
    }

    /// <summary>
    /// Always checked. Integer input is first reinterpreted as unsigned, so -1 overflows and only
    /// int values 0..32767 pass. A double such as -1.0 converts directly and does pass. The short
    /// result is pushed widened as Int32Value.
    /// </summary>
    private static void ConvertToInt16(ILInterpreter interpreter, StackEntry operand)
    {
        StackEntry entry = interpreter.PopValue();
        short result;
        switch (entry.GetKind())
        {
            case 2:
                result = checked((short)Convert.ToUInt64(((BoxedValue)entry).GetValue()));
                break;
            case 7:
                result = checked((short)(uint)((Int32Value)entry).GetValue());
                break;
            case 22:
                result = checked((short)(ulong)((Int64Value)entry).GetValue());
                break;
            case 8:
                result = checked((short)((DoubleValue)entry).GetValue());
                break;
            case 15:
                if (IntPtr.Size == 4)
                {
                    result = checked((short)(uint)(int)((PointerValue)entry).GetPointer());
                }
                else
                {
                    result = checked((short)(ulong)(long)((PointerValue)entry).GetPointer());
                }
                break;
            default:
                throw new InvalidOperationException();
        }
        interpreter.PushValue(new Int32Value((int)result));
    }

    /// <summary>
    /// The count is read first, then that many signatures are read in order with
    /// ReadLocalSignature.
    /// </summary>
    private MethodSignature[] ReadArguments(CodeReader reader)
    {
        MethodSignature[] signatures = new MethodSignature[(int)reader.ReadCount()];
        for (int i = 0; i < signatures.Length; i++)
        {
            signatures[i] = ReadLocalSignature(reader);
        }
        return signatures;
    }

    private static void CloseBlock(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.ExitBlock();
    }

    /// <summary>
    /// Unlike PushSByteType, which calls ConvertToType, this handler calls PushTypedValue with
    /// float.
    /// </summary>
    private static void PushFloat32Type(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.PushTypedValue(typeof(float));
    }

    /// <summary>
    /// throwOnError is true, so a token that cannot be resolved throws instead of storing null in
    /// ReturnType.
    /// </summary>
    private static void SetLastType(ILInterpreter interpreter, StackEntry operand)
    {
        int token = ((Int32Value)operand).GetValue();
        interpreter.ReturnType = interpreter.ResolveType(token, true);
    }

    /// <summary>
    /// Reads the same layout that ResolveTypeReference consumes: a kind byte, then an int32 token
    /// for kind 0 or a type spec for any other kind. The source is locked while it seeks to the
    /// absolute offset and reads, so the seek and the reads are not interleaved with other users of
    /// the shared reader.
    /// </summary>
    private MethodKey ReadTypeSignature(int offset)
    {
        if (BackupCodeReader == null)
        {
            throw new InvalidOperationException();
        }
        ByteSource2 source = BackupCodeReader.GetSource();
        lock (source)
        {
            BackupCodeReader.GetSource().Seek(offset, 0);
            MethodKey key = new MethodKey();
            key.SetKind(BackupCodeReader.ReadByte());
            if (key.GetKind() != 0)
            {
                key.SetTypeSpec(ReadTypeSpec(BackupCodeReader));
            }
            else
            {
                key.SetToken(BackupCodeReader.ReadInt32());
            }
            return key;
        }
    }

    /// <summary>
    /// Both operands must already be Int64Value, since they are cast directly. The unsigned path
    /// reinterprets the bits: with checkOverflow, -1 + 1 throws because 0xFFFFFFFFFFFFFFFF + 1
    /// overflows as ulong, while the signed path gives 0.
    /// </summary>
    private static StackEntry AddValues(StackEntry left, StackEntry right, bool checkOverflow, bool isUnsigned)
    {
        if (!isUnsigned)
        {
            long first = ((Int64Value)left).GetValue();
            long second = ((Int64Value)right).GetValue();
            long sum;
            if (checkOverflow)
            {
                sum = checked(first + second);
            }
            else
            {
                sum = unchecked(first + second);
            }
            return new Int64Value(sum);
        }
        ulong firstUnsigned = (ulong)((Int64Value)left).GetValue();
        ulong secondUnsigned = (ulong)((Int64Value)right).GetValue();
        ulong unsignedSum;
        if (checkOverflow)
        {
            unsignedSum = checked(firstUnsigned + secondUnsigned);
        }
        else
        {
            unsignedSum = unchecked(firstUnsigned + secondUnsigned);
        }
        return new Int64Value((long)unsignedSum);
    }

    /// <summary>
    /// Pushes 1 if the two values are equal and 0 otherwise, as an Int32Value.
    /// </summary>
    private static void CompareEqualValues(ILInterpreter interpreter, StackEntry operand)
    {
        StackEntry right = interpreter.PopValue();
        StackEntry left = interpreter.PopValue();
        interpreter.PushValue(new Int32Value(ValuesEqual(left, right) ? 1 : 0));
    }

    /// <summary>
    /// Fields that are not init-only can always be assigned. An init-only field needs a frame with
    /// the same static-ness as the field, in a static frame the frame's name must match one
    /// specific name, and the frame's declaring type must be exactly the field's declaring type, so
    /// a derived type's frame is refused.
    /// </summary>
    private bool CanAssignField(FieldPointer pointer)
    {
        if (!pointer.GetField().IsInitOnly)
        {
            return true;
        }
        if (pointer.GetField().IsStatic != CurrentFrame.IsStatic())
        {
            return false;
        }
        if (CurrentFrame.IsStatic() && CurrentFrame.GetName() != StringDecoder.GetString(1905223296))
        {
            return false;
        }
        return ResolveType(CurrentFrame.GetDeclaringTypeToken(), true) == pointer.GetField().DeclaringType;
    }

    /// <summary>
    /// For constructors, target is ignored and a new instance is created through Activator with
    /// public and non-public binding. If the arguments fit more than one constructor
    /// (AmbiguousMatchException), the specific ConstructorInfo is invoked instead.
    /// </summary>
    private static object InvokeMethodBase(MethodBase method, object target, object[] arguments)
    {
        if (method.IsConstructor)
        {
            try
            {
                return Activator.CreateInstance(method.DeclaringType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, arguments, null);
            }
            catch (AmbiguousMatchException)
            {
                return ((ConstructorInfo)method).Invoke(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, arguments, (CultureInfo)null);
            }
        }
        return method.Invoke(target, arguments);
    }

    /// <summary>
    /// Narrows the popped value to byte. The checked path reinterprets signed integers as unsigned,
    /// so -1 throws; the unchecked path turns -1 into 255. The result is pushed as Int32Value.
    /// </summary>
    private void ConvertToByte(bool checkOverflow)
    {
        StackEntry entry = PopValue();
        byte result;
        switch (entry.GetKind())
        {
            case 2:
            {
                ulong number = Convert.ToUInt64(((BoxedValue)entry).GetValue());
                result = checkOverflow ? checked((byte)number) : unchecked((byte)number);
                break;
            }
            case 7:
            {
                int number = ((Int32Value)entry).GetValue();
                result = checkOverflow ? checked((byte)(uint)number) : unchecked((byte)number);
                break;
            }
            case 22:
            {
                long number = ((Int64Value)entry).GetValue();
                result = checkOverflow ? checked((byte)(ulong)number) : unchecked((byte)number);
                break;
            }
            case 8:
            {
                double number = ((DoubleValue)entry).GetValue();
                result = checkOverflow ? checked((byte)number) : unchecked((byte)number);
                break;
            }
            case 15:
            {
                IntPtr pointer = ((PointerValue)entry).GetPointer();
                if (IntPtr.Size == 4)
                {
                    result = checkOverflow ? checked((byte)(int)pointer) : unchecked((byte)(int)pointer);
                }
                else
                {
                    result = checkOverflow ? checked((byte)(ulong)(long)pointer) : unchecked((byte)(long)pointer);
                }
                break;
            }
            default:
                throw new InvalidOperationException();
        }
        PushValue(new Int32Value((int)result));
    }

    /// <summary>
    /// Pushes a reference to the buf slot at the operand's index, wrapped in an ArrayElementRef,
    /// not the slot's current value.
    /// </summary>
    private static void LoadArrayElement(ILInterpreter interpreter, StackEntry operand)
    {
        IndexOperand index = (IndexOperand)operand;
        ArrayElementRef reference = new ArrayElementRef();
        reference.SetTarget(interpreter.buf[(int)index.GetIndex()]);
        interpreter.PushValue(reference);
    }

    /// <summary>
    /// Wraps the number in an IntegerOperand, not an Int32Value.
    /// </summary>
    private void PushInt(int number)
    {
        IntegerOperand value = new IntegerOperand();
        value.SetValue(number);
        PushValue(value);
    }

    /// <summary>
    /// Builds the declaring type's full name, a separator, the member name, and the parameter type
    /// names joined inside delimiters. Types are resolved without throwing, so an unresolved
    /// parameter contributes null, which string.Join renders as empty.
    /// </summary>
    private string DescribeMemberReference(ExecutionFrame frame)
    {
        Type declaringType = ResolveType(frame.GetDeclaringTypeToken(), false);
        MethodSignature[] parameters = frame.GetParameters();
        string[] parameterNames = new string[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            parameterNames[i] = ResolveType(parameters[i].GetTypeToken(), false)?.FullName;
        }
        string parameterList = string.Join(StringDecoder.GetString(1905222532), parameterNames);
        return declaringType.FullName + StringDecoder.GetString(1905222541) + frame.GetName() + StringDecoder.GetString(1905222549) + parameterList + StringDecoder.GetString(1905222557);
    }

    private static void LeaveScope(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.LeaveBlock(false);
    }

    private static void EndFilterBlock(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.ExitBlock();
    }

    /// <summary>
    /// The right operand is popped first because it is on top; this order matters for operations
    /// that are not commutative.
    /// </summary>
    private void ApplyBinaryWithFlags(bool checkOverflow, bool isUnsigned)
    {
        StackEntry right = PopValue();
        StackEntry left = PopValue();
        PushValue(ApplyBinaryOperation(left, right, checkOverflow, isUnsigned));
    }

    /// <summary>
    /// Branches when the left value is not less than the right, which includes equal values and any
    /// kind pair for which IsLessThan2 returns false, such as comparisons involving NaN.
    /// </summary>
    private static void BranchIfNotLessThan(ILInterpreter interpreter, StackEntry operand)
    {
        StackEntry right = interpreter.PopValue();
        if (!IsLessThan2(interpreter.PopValue(), right))
        {
            uint target = ((BranchOffset)operand).GetTarget();
            interpreter.SetLastToken(target);
        }
    }

    /// <summary>
    /// A LocalSlotMarker replaces the slot outright. Any other value is merged into the existing
    /// slot entry through MergeFrom, so the slot object keeps its identity.
    /// </summary>
    private void StoreLocal(int index)
    {
        StackEntry entry = PopValue();
        if (entry is LocalSlotMarker)
        {
            LocalValues[index] = entry;
            return;
        }
        LocalValues[index].MergeFrom(entry);
    }

    private static void PushSByteType(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.ConvertToType(typeof(sbyte));
    }

    /// <summary>
    /// Widens or narrows to native int according to pointer size. On 64-bit, int32 input goes
    /// through uint: -1 becomes 0xFFFFFFFF unchecked and throws when checked. On 32-bit, the
    /// unchecked path keeps -1. Boxed values ignore checkOverflow, and pointer input is rejected.
    /// </summary>
    private void ConvertToIntPtr(bool checkOverflow)
    {
        StackEntry entry = PopValue();
        bool is32Bit = IntPtr.Size == 4;
        IntPtr result;
        switch (entry.GetKind())
        {
            case 2:
                result = new IntPtr(Convert.ToInt64(((BoxedValue)entry).GetValue()));
                break;
            case 7:
            {
                int number = ((Int32Value)entry).GetValue();
                if (is32Bit)
                {
                    result = checkOverflow ? new IntPtr(checked((int)(uint)number)) : new IntPtr(number);
                }
                else
                {
                    result = checkOverflow ? new IntPtr((long)checked((uint)number)) : new IntPtr((long)unchecked((uint)number));
                }
                break;
            }
            case 22:
            {
                long number = ((Int64Value)entry).GetValue();
                if (is32Bit)
                {
                    result = checkOverflow ? new IntPtr(checked((int)(ulong)number)) : new IntPtr(unchecked((int)number));
                }
                else
                {
                    result = checkOverflow ? new IntPtr(checked((long)(ulong)number)) : new IntPtr(number);
                }
                break;
            }
            case 8:
            {
                double number = ((DoubleValue)entry).GetValue();
                if (is32Bit)
                {
                    result = checkOverflow ? new IntPtr(checked((int)(ulong)number)) : new IntPtr(unchecked((int)(ulong)number));
                }
                else
                {
                    result = checkOverflow ? new IntPtr(checked((long)(ulong)number)) : new IntPtr(unchecked((long)number));
                }
                break;
            }
            default:
                throw new InvalidOperationException();
        }
        PointerValue pointer = new PointerValue();
        pointer.SetPointer(result);
        PushValue(pointer);
    }

    /// <summary>
    /// throwOnError is true, so an unknown token throws instead of pushing a null type.
    /// </summary>
    private static void PushTypeByIndex(ILInterpreter interpreter, StackEntry operand)
    {
        int token = ((Int32Value)operand).GetValue();
        Type type = interpreter.ResolveType(token, true);
        interpreter.PushTypedValue(type);
    }

    private static void ConvertToSByteUnchecked(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.ConvertToSByte(false);
    }

    /// <summary>
    /// Truthiness depends on the kind. Boxed values use Convert.ToBoolean, numeric and pointer
    /// kinds test against zero, object references test against null, and any other kind tests its
    /// content against null.
    /// </summary>
    private static void BranchIfTrue(ILInterpreter interpreter, StackEntry operand)
    {
        StackEntry entry = interpreter.PopValue();
        bool condition;
        switch (entry.GetKind())
        {
            case 2:
                condition = Convert.ToBoolean(((BoxedValue)entry).GetValue());
                break;
            case 6:
                condition = ((UIntPtrValue)entry).GetValue() != UIntPtr.Zero;
                break;
            case 7:
                condition = ((Int32Value)entry).GetValue() != 0;
                break;
            case 22:
                condition = ((Int64Value)entry).GetValue() != 0L;
                break;
            case 15:
                condition = ((PointerValue)entry).GetPointer() != IntPtr.Zero;
                break;
            case 17:
                condition = ((ObjectReferenceValue)entry).GetValue() != null;
                break;
            default:
                condition = entry.GetContent() != null;
                break;
        }
        if (condition)
        {
            uint target = ((BranchOffset)operand).GetTarget();
            interpreter.SetLastToken(target);
        }
    }

    /// <summary>
    /// Both operands must be Int64Value. Signed division truncates toward zero, so -7 / 2 = -3. The
    /// unsigned path reinterprets the bits: -8 / 2 gives 0x7FFFFFFFFFFFFFFC. A zero divisor throws
    /// DivideByZeroException.
    /// </summary>
    private static StackEntry DivideValues(StackEntry left, StackEntry right, bool isUnsigned)
    {
        long dividend = ((Int64Value)left).GetValue();
        long divisor = ((Int64Value)right).GetValue();
        if (!isUnsigned)
        {
            return new Int64Value(dividend / divisor);
        }
        return new Int64Value((long)((ulong)dividend / (ulong)divisor));
    }

    /// <summary>
    /// A boxed left value is widened to int64, and a boxed or int32 right value is brought to the
    /// left side's width before comparing. Doubles compare only with doubles, and any unlisted left
    /// kind returns false.
    /// </summary>
    private static bool IsLessThan2(StackEntry left, StackEntry right)
    {
        switch (left.GetKind())
        {
            case 2:
                return IsLessThan2(new Int64Value(Convert.ToInt64(((BoxedValue)left).GetValue())), right);
            case 7:
                if (right.GetKind() == 2)
                {
                    return IsLessThan2(left, new Int32Value(Convert.ToInt32(((BoxedValue)right).GetValue())));
                }
                return ((Int32Value)left).GetValue() < ((Int32Value)right).GetValue();
            case 22:
                if (right.GetKind() == 2)
                {
                    return IsLessThan2(left, new Int64Value(Convert.ToInt64(((BoxedValue)right).GetValue())));
                }
                if (right.GetKind() == 7)
                {
                    return IsLessThan2(left, new Int64Value((long)((Int32Value)right).GetValue()));
                }
                return ((Int64Value)left).GetValue() < ((Int64Value)right).GetValue();
            case 8:
                return ((DoubleValue)left).GetValue() < ((DoubleValue)right).GetValue();
            default:
                return false;
        }
    }

    /// <summary>
    /// Produces a PointerValue. Int32 input is sign-extended with no check, so -1 becomes IntPtr
    /// -1. Boxed input is read as ulong, and its checked cast to long throws above long.MaxValue.
    /// On 32-bit, int64 and double input is narrowed to int, checked or unchecked according to the
    /// flag.
    /// </summary>
    private void ConvertToUIntPtr(bool checkOverflow)
    {
        StackEntry entry = PopValue();
        bool is32Bit = IntPtr.Size == 4;
        IntPtr result;
        switch (entry.GetKind())
        {
            case 2:
            {
                ulong number = Convert.ToUInt64(((BoxedValue)entry).GetValue());
                result = checkOverflow ? new IntPtr(checked((long)number)) : new IntPtr(unchecked((long)number));
                break;
            }
            case 7:
                result = new IntPtr(((Int32Value)entry).GetValue());
                break;
            case 22:
            {
                long number = ((Int64Value)entry).GetValue();
                if (is32Bit)
                {
                    result = checkOverflow ? new IntPtr(checked((int)number)) : new IntPtr(unchecked((int)number));
                }
                else
                {
                    result = new IntPtr(number);
                }
                break;
            }
            case 8:
            {
                double number = ((DoubleValue)entry).GetValue();
                if (is32Bit)
                {
                    result = checkOverflow ? new IntPtr(checked((int)number)) : new IntPtr(unchecked((int)number));
                }
                else
                {
                    result = checkOverflow ? new IntPtr(checked((long)number)) : new IntPtr(unchecked((long)number));
                }
                break;
            }
            default:
                throw new InvalidOperationException();
        }
        PointerValue pointer = new PointerValue();
        pointer.SetPointer(result);
        PushValue(pointer);
    }
}
