/*
 * Executes IL method bodies by interpretation and supplies the pieces that execution relies on.
 * Opcode handlers pop StackEntry operands from the interpreter's evaluation stack, convert or
 * combine them according to each value's csp() kind, and push the result. Static handlers share
 * the EmitCallback shape, which OpcodeHandler pairs with a byte. ExecuteFromStream hands off to
 * ExecuteBody, which sets the per-run arguments and locals, reads the body, returns the typed
 * result and writes by-ref arguments back before clearing that state. Nested helpers cache
 * DynamicMethod call stubs and closed delegate types, probe whether DynamicMethod can be created,
 * and order exception clauses and keyed entries.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;

internal sealed partial class ILInterpreter
{
    /// <summary>
    /// Pops one value and pushes it narrowed to 16 unsigned bits, stored in an Int32Value. Because
    /// the ushort is zero-extended back to int, the pushed value always lies in 0..65535. A kind
    /// that is not handled raises InvalidOperationException.
    /// </summary>
    private void ConvertOperandToUShort(bool checkOverflow)
    {
        var value = PopValue();
        // The case labels are csp() kinds, and each case casts the popped value to the wrapper
        // class read in that branch.
        switch (value.csp())
        {
            case 7:
                {
                    ushort num2;
                    // Unchecked narrowing keeps the low 16 bits, so 70000 becomes 70000 - 65536 =
                    // 4464 and -1 becomes 65535. Checked narrowing throws OverflowException for
                    // both of those values.
                    if (checkOverflow)
                        num2 = checked((ushort)((Int32Value)value).bgz());
                    else
                        num2 = (ushort)((Int32Value)value).bgz();

                    PushOperand(new Int32Value(num2));

                    break;
                }

            case 2:
                {
                    ushort num;
                    // The boxed content goes through Convert.ToUInt64 with a null format provider
                    // before the same checked or unchecked narrowing is applied.
                    if (checkOverflow)
                        num = checked((ushort)Convert.ToUInt64(((BoxedValue)value).csk(), null));
                    else
                        num = (ushort)Convert.ToUInt64(((BoxedValue)value).csk(), null);

                    PushOperand(new Int32Value(num));

                    break;
                }

            case 8:
                {
                    ushort num3;
                    // The double value is narrowed with a cast, so any fractional part is
                    // truncated toward zero. In the checked form, a value outside 0..65535 throws.
                    if (checkOverflow)
                        num3 = checked((ushort)((DoubleValue)value).avs());
                    else
                        num3 = (ushort)((DoubleValue)value).avs();

                    PushOperand(new Int32Value(num3));

                    break;
                }

            case 22:
                {
                    ushort num5;
                    if (checkOverflow)
                        num5 = checked((ushort)((Int64Value)value).cod());
                    else
                        num5 = (ushort)((Int64Value)value).cod();

                    PushOperand(new Int32Value(num5));

                    break;
                }

            // On 64-bit processes the pointer is read with ToInt64 and the inner block breaks out
            // of the case. On 32-bit processes control skips that block and reaches the ToInt32
            // block below.
            case 15:
                if (IntPtr.Size != 4)
                {
                    {
                        ushort num4;
                        if (checkOverflow)
                            num4 = checked((ushort)((PointerValue)value).GetPointer().ToInt64());
                        else
                            num4 = (ushort)((PointerValue)value).GetPointer().ToInt64();

                        PushOperand(new Int32Value(num4));

                        break;
                    }
                }

                {
                    // This block handles 4-byte pointers. ToInt32 is used here, and it is only
                    // reached when IntPtr.Size is 4.
                    ushort num6;
                    if (checkOverflow)
                        num6 = checked((ushort)((PointerValue)value).GetPointer().ToInt32());
                    else
                        num6 = (ushort)((PointerValue)value).GetPointer().ToInt32();

                    PushOperand(new Int32Value(num6));

                    break;
                }

            // Value kinds without a conversion rule are rejected here rather than pushed
            // unchanged.
            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Because of the Conditional attribute, calls to this method are removed from builds where
    /// DEBUG is not defined, and the body is empty in any case.
    /// </summary>
    [Conditional("DEBUG")]
    private void TraceOperand(object value)
    {
    }

    /// <summary>
    /// Emits a box instruction for value types, and also for types whose innermost element type is
    /// a generic parameter, because such a type may turn out to be a value type when it is
    /// instantiated.
    /// </summary>
    private static void BoxIfValueType(ILGenerator generator, Type type)
    {
        // In IL, box applied to a reference type has no effect, so boxing every generic-parameter
        // type is valid whatever type it is later bound to.
        if (type.IsValueType || TypeHelper.GetRootElementType(type).IsGenericParameter)
            generator.Emit(OpCodes.Box, type);
    }

    /// <summary>
    /// Turns a metadata token into a runtime handle taken from DeclaringModule, choosing the
    /// resolver by the value dv.cml returns for that token. The result is a boxed
    /// RuntimeTypeHandle, RuntimeFieldHandle or RuntimeMethodHandle.
    /// </summary>
    private object ResolveMetadataToken(int token)
    {
        switch (dv.cml(token))
        {
            // These values are the ECMA-335 token-type prefixes for TypeRef, TypeDef and TypeSpec,
            // and all three resolve to a type handle.
            case 0x01000000:
            case 0x02000000:
            case 0x1B000000:
                return DeclaringModule.ModuleHandle.ResolveTypeHandle(token);

            case 0x04000000:
                return DeclaringModule.ModuleHandle.ResolveFieldHandle(token);

            case 0x06000000:
            case 0x2B000000:
                return DeclaringModule.ModuleHandle.ResolveMethodHandle(token);

            // A MemberRef token may name either a field or a method. The field resolver is tried
            // first and the method resolver second, and if both fail the caller gets
            // InvalidOperationException.
            case 0x0A000000:
                try
                {
                    return DeclaringModule.ModuleHandle.ResolveFieldHandle(token);
                }
                catch
                {
                    try
                    {
                        return DeclaringModule.ModuleHandle.ResolveMethodHandle(token);
                    }
                    catch
                    {
                        throw new InvalidOperationException();
                    }
                }

            default:
                throw new InvalidOperationException();
        }
    }

    /// <summary>
    /// Ignores its operand and passes TypeHelper.ObjectType to PushTypedValue.
    /// </summary>
    private static void EmitStaticCall(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.PushTypedValue(TypeHelper.ObjectType);
    }

    /// <summary>
    /// Computes a 64-bit remainder. Both operands must be Int64Value, or the cast throws
    /// InvalidCastException. A zero divisor throws DivideByZeroException in either mode.
    /// </summary>
    private static StackEntry ComputeRemainder(StackEntry left, StackEntry right, bool isUnsigned)
    {
        if (!isUnsigned)
        {
            // In signed mode the sign of the result follows the dividend, so -7 % 3 gives -1.
            var dividend = ((Int64Value)left).cod();
            var divisor = ((Int64Value)right).cod();
            return new Int64Value(dividend % divisor);
        }

        // In unsigned mode the bits are reinterpreted. For example, -1 becomes
        // 18446744073709551615, and 18446744073709551615 % 10 = 5. The result is cast back to long
        // without any change to its bits.
        var unsignedDividend = unchecked((ulong)((Int64Value)left).cod());
        var unsignedDivisor = unchecked((ulong)((Int64Value)right).cod());
        return new Int64Value(unchecked((long)(unsignedDividend % unsignedDivisor)));
    }

    /// <summary>
    /// Pops one value and branches when that value is zero, null or false. The branch is taken by
    /// handing the operand's target to SetLastToken, and when the test fails execution simply
    /// continues.
    /// </summary>
    private static void BranchIfNullOrZero(ILInterpreter interpreter, StackEntry operand)
    {
        var value = interpreter.PopValue();
        bool isZero;
        switch (value.csp())
        {
            // For a boxed value, the test is whether Convert.ToBoolean returns false, so any
            // non-zero number counts as taken.
            case 2:
                isZero = !Convert.ToBoolean(((BoxedValue)value).csk());
                break;
            case 6:
                isZero = ((UIntPtrValue)value).cjx() == UIntPtr.Zero;
                break;
            case 7:
                isZero = ((Int32Value)value).bgz() == 0;
                break;
            case 15:
                isZero = ((PointerValue)value).GetPointer() == IntPtr.Zero;
                break;
            case 17:
                isZero = ((ObjectReferenceValue)value).clv() == null;
                break;
            case 22:
                isZero = ((Int64Value)value).cod() == 0L;
                break;
            // Any other kind counts as zero only when its content is null.
            default:
                isZero = value.GetContent() == null;
                break;
        }

        if (isZero)
            interpreter.SetLastToken(((BranchOffset)operand).coj());
    }

    private static void PushUIntType(ILInterpreter interpreter, StackEntry operand)
    {
        // Ignores its operand and passes typeof(uint) to cdg.
        interpreter.cdg(typeof(uint));
    }

    /// <summary>
    /// Right is popped before left because the right operand sits on top of the stack. Despite the
    /// method's name, the pushed value comes from RemainderValues(left, right, isUnsigned).
    /// </summary>
    private void PushComparison(bool isUnsigned)
    {
        var right = PopValue();
        var left = PopValue();
        PushOperand(RemainderValues(left, right, isUnsigned));
    }

    /// <summary>
    /// Reads a type token from the operand, resolves it, and pushes Marshal.SizeOf of that type.
    /// That is the marshaled size, not a count of the managed fields.
    /// </summary>
    private static void PushSizeOf(ILInterpreter interpreter, StackEntry operand)
    {
        var token = ((Int32Value)operand).bgz();
        var type = interpreter.ResolveType(token, true);
        interpreter.PushOperand(new Int32Value(Marshal.SizeOf(type)));
    }

    /// <summary>
    /// Builds one Counter whose count is the next value read by reader.bfd(), so every call
    /// advances the reader's position.
    /// </summary>
    private Counter CreateTypeEntry(CodeReader reader)
    {
        var entry = new Counter();
        entry.SetCount(reader.bfd());

        return entry;
    }

    /// <summary>
    /// Pops the right operand and then the left one, and pushes Int32Value 1 when ValuesEqual holds
    /// for them and 0 otherwise.
    /// </summary>
    private static void PushEquality(ILInterpreter interpreter, StackEntry operand)
    {
        var right = interpreter.PopValue();
        var left = interpreter.PopValue();
        var result = new Int32Value();
        result.bha(ValuesEqual(left, right) ? 1 : 0);
        interpreter.PushOperand(result);
    }

    /// <summary>
    /// Runs the prepared method body once and returns its result as an object, or null for a void
    /// method or an empty stack. By-ref arguments are copied back into the parameters array even
    /// when execution throws.
    /// </summary>
    private object ExecuteBody(object[] parameters, Type[] methodGenericArguments, Type[] typeGenericArguments, object[] argumentValues)
    {
        // The type initializer runs first, so that static state the body reads is already set up.
        RunTypeInitializer();

        object obj;
        // A null argument array is replaced with an empty local array. Any by-ref write-back then
        // goes into that local array, so the caller never sees it.
        if (parameters == null)
            parameters = new object[0];

        // These fields are per-run state. They must be assigned before the body is read, and they
        // are cleared in the outer finally block.
        ArgumentValues = argumentValues;
        MethodGenericArguments = methodGenericArguments;
        TypeGenericArguments = typeGenericArguments;
        buf = ceh(parameters);
        LocalValues = CreateDefaultValues();
        try
        {
            // The BufferStream over MethodBytes and its CodeReader are disposed in nested finally
            // blocks, so both are released before the return value is read.
            var stream = new BufferStream(MethodBytes);
            try
            {
                var reader = CodeReaderSource = new CodeReader(stream);
                try
                {
                    // The offsets, stop flag, btn and pending values are reset before ResetState,
                    // so that nothing left over from an earlier run affects this one.
                    CodeOffset = (uint)stream.awv();
                    StopRequested = false;
                    btn = null;
                    BaseOffset = 0u;
                    InstructionOffset = 0u;

                    ResetPendingValues();

                    ResetState();
                }
                finally
                {
                    if (reader != null)
                        ((IDisposable)reader).Dispose();
                }
            }
            finally
            {
                ((IDisposable)stream).Dispose();
            }

            // The return type is resolved from CurrentFrame.coz(). The top stack value is merged
            // into an entry of that type, so the result takes on the declared return type, not the
            // stack's working kind.
            var type = ResolveType(CurrentFrame.coz(), false);
            if (type != VoidType && HasPendingValues())
                obj = StackEntry.css(null, type).MergeFrom(PopValue()).GetContent();
            else
                obj = null;
        }
        finally
        {
            // For each signature whose aux() is true, the matching buf slot holds an
            // ArrayElementRef. Its current value is converted to the element type of the resolved
            // signature type and stored into parameters at the same index.
            for (var num = 0; num < CurrentFrame.cot().Length; num++)
            {
                var signature = CurrentFrame.cot()[num];
                if (signature.aux())
                {
                    var element = (ArrayElementRef)buf[num];
                    var type2 = ResolveType(signature.auv(), false);
                    parameters[num] = StackEntry.css(null, type2.GetElementType()).MergeFrom(element.bdn()).GetContent();
                }
            }

            // Dropping these references lets the argument, buf and local values be collected, and
            // keeps a later run from seeing them.
            ArgumentValues = null;
            buf = null;
            LocalValues = null;
        }

        return obj;
    }

    private static void PushZero2(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.PushInt32(0);
    }

    /// <summary>
    /// Leaves the SyncLock monitor only if LockTaken is set. Monitor.Exit on a lock the thread does
    /// not hold throws SynchronizationLockException.
    /// </summary>
    private void ReleaseLock(ref PinnedState state)
    {
        if (state.LockTaken)
            Monitor.Exit(SyncLock);
    }

    /// <summary>
    /// BodyStream must be set, and InitializeFromStream must run for the token, before ExecuteBody
    /// reads the method bytes.
    /// </summary>
    private object ExecuteFromStream(Stream baseStream, int tokenValue, object[] parameters, Type[] methodGenericArguments, Type[] typeGenericArguments, object[] argumentValues)
    {
        BodyStream = baseStream;
        InitializeFromStream(baseStream, tokenValue, null);
        return ExecuteBody(parameters, methodGenericArguments, typeGenericArguments, argumentValues);
    }

    /// <summary>
    /// Always throws. The message text comes from StringDecoder.
    /// </summary>
    private static void ThrowNotSupported(ILInterpreter interpreter, StackEntry operand)
    {
        throw new NotSupportedException(StringDecoder.GetString(1905222452));
    }

    /// <summary>
    /// Calls ConvertToUInt64 with true. PushFalse below is the same call with false.
    /// </summary>
    private static void PushTrue2(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.ConvertToUInt64(true);
    }

    /// <summary>
    /// Reads a length with reader.bfh() and then that many entries, in order. A length of zero
    /// gives an empty array and reads nothing further.
    /// </summary>
    private Counter[] CreateEntries(CodeReader reader)
    {
        var array = new Counter[(int)reader.bfh()];
        for (var i = 0; i < array.Length; i++)
            array[i] = CreateTypeEntry(reader);

        return array;
    }

    private static void PushThree(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.PushInt32(3);
    }

    /// <summary>
    /// Pops a value and pushes the result of NegateValue on it.
    /// </summary>
    private static void PushConverted(ILInterpreter interpreter, StackEntry operand)
    {
        var value = interpreter.PopValue();
        interpreter.PushOperand(interpreter.NegateValue(value));
    }

    /// <summary>
    /// The value is on top of the stack, with the LocalSlotMarker beneath it, so the value must be
    /// popped first. If the second entry is not a LocalSlotMarker, the cast throws.
    /// </summary>
    private void StoreFieldValue()
    {
        var value = PopValue();
        var slot = (LocalSlotMarker)PopValue();
        StoreIndirect(slot, value);
    }

    /// <summary>
    /// Calls PushCompareUnsigned with both flags set to true.
    /// </summary>
    private static void PushTailFlags(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.PushCompareUnsigned(true, true);
    }

    private static void ThrowNotSupportedOpcode(ILInterpreter interpreter, StackEntry operand)
    {
        throw new NotSupportedException(StringDecoder.GetString(1905223766));
    }

    /// <summary>
    /// Adds two stack values after bringing them to a common kind. Int32 pairs are added here,
    /// Int64 pairs are passed to AddValues, double pairs are added without any overflow check, and
    /// boxed enum operands are first unwrapped to an Int32 or Int64 of their underlying width.
    /// </summary>
    private static StackEntry AddValues2(StackEntry left, StackEntry right, bool checkOverflow, bool isUnsigned)
    {
        if (left.csp() == 7)
        {
            if (right.csp() == 7)
            {
                // Signed Int32 addition. In checked mode, int.MaxValue + 1 throws
                // OverflowException, and in unchecked mode it wraps to int.MinValue.
                if (!isUnsigned)
                {
                    var x = ((Int32Value)left).bgz();
                    var y = ((Int32Value)right).bgz();
                    int sum;
                    if (checkOverflow)
                        sum = checked(x + y);
                    else
                        sum = unchecked(x + y);

                    return new Int32Value(sum);
                }

                // The same bits are reinterpreted as uint. Adding 0xFFFFFFFF and 1 throws when
                // checked, and gives 0 when unchecked. The sum is stored back as int without
                // changing its bits.
                var ux = unchecked((uint)((Int32Value)left).bgz());
                var uy = unchecked((uint)((Int32Value)right).bgz());
                uint unsignedSum;
                if (checkOverflow)
                    unsignedSum = checked(ux + uy);
                else
                    unsignedSum = unchecked(ux + uy);

                return new Int32Value(unchecked((int)unsignedSum));
            }

            // If the other operand is 64-bit, the Int32 operand is sign-extended to an Int64Value
            // before AddValues is called.
            if (right.csp() == 22)
                return AddValues(new Int64Value((long)((Int32Value)left).bgz()), right, checkOverflow, isUnsigned);

            // For a boxed right operand, Enum.GetUnderlyingType requires the content to be an
            // enum. If the underlying type is long or ulong, the addition is done in 64 bits, and
            // otherwise it recurses here with an Int32Value.
            if (right.csp() == 2)
            {
                var type = Enum.GetUnderlyingType(right.GetContent().GetType());
                if (type == typeof(long) || type == typeof(ulong))
                    return AddValues(new Int64Value((long)((Int32Value)left).bgz()), new Int64Value(Convert.ToInt64(right.GetContent())), checkOverflow, isUnsigned);

                return AddValues2(left, new Int32Value(Convert.ToInt32(right.GetContent())), checkOverflow, isUnsigned);
            }
        }

        if (left.csp() == 22)
        {
            if (right.csp() == 22)
                return AddValues(left, right, checkOverflow, isUnsigned);

            if (right.csp() == 7)
                return AddValues(left, new Int64Value((long)((Int32Value)right).bgz()), checkOverflow, isUnsigned);

            if (right.csp() == 2)
            {
                var type2 = Enum.GetUnderlyingType(right.GetContent().GetType());
                if (type2 == typeof(long) || type2 == typeof(ulong))
                    return AddValues(left, new Int64Value(Convert.ToInt64(right.GetContent())), checkOverflow, isUnsigned);

                return AddValues(left, new Int32Value(Convert.ToInt32(right.GetContent())), checkOverflow, isUnsigned);
            }
        }

        // Two doubles are added directly. The checkOverflow and isUnsigned flags do not affect
        // this case.
        if (left.csp() == 8 && right.csp() == 8)
        {
            var result = new DoubleValue();
            result.avt(((DoubleValue)left).avs() + ((DoubleValue)right).avs());
            return result;
        }

        // A boxed left operand is unwrapped to Int32 or Int64 according to its enum's underlying
        // type, and the addition runs again with that value.
        if (left.csp() == 2)
        {
            var type3 = Enum.GetUnderlyingType(left.GetContent().GetType());
            if (type3 == typeof(long) || type3 == typeof(ulong))
                return AddValues2(new Int64Value(Convert.ToInt64(left.GetContent())), right, checkOverflow, isUnsigned);

            return AddValues2(new Int32Value(Convert.ToInt32(left.GetContent())), right, checkOverflow, isUnsigned);
        }

        // Any combination that is not handled above, such as double with Int32, ends here.
        throw new InvalidOperationException();
    }

    private static void PushFalse(ILInterpreter interpreter, StackEntry operand)
    {
        interpreter.ConvertToUInt64(false);
    }

    /// <summary>
    /// An immutable pair of a uint and an optional context object. The one-argument constructor
    /// leaves the context null.
    /// </summary>
    private struct ExecutionScope
    {
        private readonly uint value;

        private readonly object context;

        public ExecutionScope(uint value)
        {
            this.value = value;
            context = null;
        }

        public ExecutionScope(uint value, object context)
        {
            this.value = value;
            this.context = context;
        }

        public readonly uint GetValue()
        {
            return value;
        }

        public readonly object GetContext()
        {
            return context;
        }
    }

    /// <summary>
    /// Groups a method body with the reader and byte source used to read it, along with a saved
    /// position.
    /// </summary>
    private sealed class MethodBodyEntry : IDisposable
    {
        public MethodBody Method;

        public CodeReader Reader;

        public ByteSource2 Source;

        public long Position;

        /// <summary>
        /// Disposes Reader when it is present, then disposes Source and sets it to null, so a
        /// second call does not dispose Source again.
        /// </summary>
        public void Dispose()
        {
            IDisposable disposable = Reader;
            if (disposable != null)
            {
                disposable.Dispose();
            }

            if (Source != null)
            {
                Source.Dispose();
                Source = null;
            }
        }
    }

    /// <summary>
    /// Records once per AppDomain whether a DynamicMethod can be constructed. The static
    /// constructor catches any exception from the probe and records false.
    /// </summary>
    private static class Config
    {
        public static readonly bool IsSupported;

        static Config()
        {
            try
            {
                IsSupported = TryCreateDynamicMethod();
            }
            catch
            {
                IsSupported = false;
            }
        }

        /// <summary>
        /// NoInlining keeps the DynamicMethod reference in its own method. A failure while
        /// compiling or running this method then surfaces inside the static constructor's try
        /// block.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool TryCreateDynamicMethod()
        {
            if (typeof(DynamicMethod).IsAbstract)
                return false;

            try
            {
                // Constructing a void, parameterless DynamicMethod is enough to find out whether
                // the platform supports it. The instance is not kept.
                new DynamicMethod(string.Empty, typeof(void), Type.EmptyTypes);
            }
            catch (PlatformNotSupportedException)
            {
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// A mutable holder pairing a name with a target type.
    /// </summary>
    private sealed class ResolvedName
    {
        private string name;

        private Type targetType;

        public string GetName()
        {
            return name;
        }

        public void SetName(string value)
        {
            name = value;
        }

        public Type GetTargetType()
        {
            return targetType;
        }

        public void SetTargetType(Type value)
        {
            targetType = value;
        }
    }

    /// <summary>
    /// Orders ExceptionHandler entries. SortComparison holds a Comparison for that purpose.
    /// </summary>
    [Serializable]
    private sealed class ClauseOrdering
    {
        public static Comparison<ExceptionHandler> SortComparison;

        public static readonly ClauseOrdering Instance = new ClauseOrdering();

        /// <summary>
        /// Sorts by cti() ascending, and when cti() values are equal, by ctg() descending. For
        /// example, with equal cti(), an entry whose ctg() is 8 comes before one whose ctg() is 4.
        /// </summary>
        internal int CompareEntries(ExceptionHandler left, ExceptionHandler right)
        {
            if (left.cti() == right.cti())
                return right.ctg().CompareTo(left.ctg());

            return left.cti().CompareTo(right.cti());
        }
    }

    /// <summary>
    /// A dictionary key that pairs a method with an instance flag. Two keys are equal only when
    /// both refer to the same MethodBase object and have the same flag.
    /// </summary>
    private struct MethodKey : IEquatable<MethodKey>
    {
        private readonly MethodBase method;

        private readonly bool isInstance;

        public MethodKey(MethodBase method, bool isInstance)
        {
            this.method = method;
            this.isInstance = isInstance;
        }

        public readonly MethodBase GetMethod2()
        {
            return method;
        }

        public readonly bool IsInstance()
        {
            return isInstance;
        }

        /// <summary>
        /// The hash combines the method's hash with the flag by XOR. Reference-equal methods give
        /// equal hashes, so equal keys always hash alike. A null method throws here.
        /// </summary>
        public override int GetHashCode()
        {
            return GetMethod2().GetHashCode() ^ IsInstance().GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (obj is MethodKey)
                return Equals((MethodKey)obj);

            return false;
        }

        public bool Equals(MethodKey other)
        {
            if (!ReferenceEquals(GetMethod2(), other.GetMethod2()))
                return false;

            return IsInstance() == other.IsInstance();
        }
    }

    /// <summary>
    /// Pairs an opcode byte, taken from opcode.cjn(), with the callback that handles that opcode.
    /// </summary>
    private struct OpcodeHandler
    {
        public readonly byte Kind;

        public readonly EmitCallback Handler;

        public OpcodeHandler(OpcodeRef opcode, EmitCallback handler)
        {
            Kind = opcode.cjn();
            Handler = handler;
        }
    }

    /// <summary>
    /// Builds and caches one DynamicMethod per target method. Each stub passes its own arguments
    /// straight through to a call or callvirt of the target, and returns the target's result.
    /// </summary>
    private static class Inliner
    {
        private static readonly Dictionary<MethodBase, MethodInfo> dynamicMethods = new Dictionary<MethodBase, MethodInfo>();

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MethodBase GetDynamicMethod(ILInterpreter interpreter, ExecutionFrame frame, MethodBase method, bool useVirtualCall)
        {
            MethodBase retVal;
            MethodInfo methodInfo;
            // All reads and writes of the shared cache happen under a lock on the dictionary
            // itself, so concurrent callers build each stub only once.
            lock (dynamicMethods)
            {
                // The cache is keyed by the method alone. A later request with a different
                // useVirtualCall gets the stub built by the first request.
                if (dynamicMethods.TryGetValue(method, out methodInfo))
                    return methodInfo;

                var methodInfo2 = method as MethodInfo;

                Type returnType;
                if (methodInfo2 != null)
                    returnType = methodInfo2.ReturnType;
                else
                    returnType = VoidType;

                var parameters = method.GetParameters();
                Type[] parameterTypes;
                if (method.IsStatic)
                {
                    parameterTypes = new Type[parameters.Length];
                    for (var i = 0; i < parameters.Length; i++)
                        parameterTypes[i] = parameters[i].ParameterType;
                }
                else
                {
                    // For instance methods, the receiver becomes parameter 0, and the declared
                    // parameters are shifted up by one.
                    parameterTypes = new Type[parameters.Length + 1];
                    var type = method.DeclaringType;
                    // A value-type receiver is passed by reference, and the call is forced to be
                    // non-virtual.
                    if (type.IsValueType)
                    {
                        type = type.MakeByRefType();
                        useVirtualCall = false;
                    }

                    parameterTypes[0] = type;
                    for (var j = 0; j < parameters.Length; j++)
                        parameterTypes[j + 1] = parameters[j].ParameterType;
                }

                // The stub's owner type comes from frame.cox(). Setting skipVisibility to true
                // lets the stub call members that are not public.
                if (methodInfo == null)
                    methodInfo = new DynamicMethod(
                        string.Empty,
                        returnType,
                        parameterTypes,
                        interpreter.ResolveType(frame.cox(), true),
                        true);

                // Every stub argument is loaded in order, then the target is called, then ret
                // returns whatever the target left on the stack.
                var iLGenerator = ((DynamicMethod)methodInfo).GetILGenerator();
                for (var k = 0; k < parameterTypes.Length; k++)
                    iLGenerator.Emit(OpCodes.Ldarg, k);

                var constructorInfo = method as ConstructorInfo;
                if (constructorInfo != null)
                    iLGenerator.Emit(useVirtualCall ? OpCodes.Callvirt : OpCodes.Call, constructorInfo);
                else
                    iLGenerator.Emit(
                        useVirtualCall ? OpCodes.Callvirt : OpCodes.Call,
                        (MethodInfo)method);

                iLGenerator.Emit(OpCodes.Ret);

                dynamicMethods.Add(method, methodInfo);

                retVal = methodInfo;
            }

            return retVal;
        }
    }

    /// <summary>
    /// Adapts a Comparison on values to key/value pairs. When two values compare equal, the pair
    /// with the larger key sorts first, so for equal values the keys 1 and 3 are ordered 3, 1.
    /// </summary>
    private sealed class ComparisonAdapter<T> : IComparer<KeyValuePair<int, T>>
    {
        private readonly Comparison<T> comparison;

        public ComparisonAdapter(Comparison<T> comparison)
        {
            this.comparison = comparison;
        }

        public int Compare(KeyValuePair<int, T> x, KeyValuePair<int, T> y)
        {
            var result = comparison(x.Value, y.Value);
            if (result == 0)
                return y.Key.CompareTo(x.Key);

            return result;
        }
    }

    /// <summary>
    /// Wraps a method's native entry point in a typed delegate, caching the chosen delegate type
    /// and its method for each MethodBase.
    /// </summary>
    private static class Resolver
    {
        private static readonly
            Dictionary<MethodBase, KeyValuePair<Type, MethodInfo>> delegateCache = new Dictionary<MethodBase, KeyValuePair<Type, MethodInfo>>();

        /// <summary>
        /// Calls the chosen delegate type's constructor with the target object and the method's
        /// function pointer through Activator. It returns the delegate, and also returns the cached
        /// MethodInfo through the out parameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static object CreateDelegate(object target, MethodBase method, out MethodInfo methodInfo)
        {
            var delegateTypeMappings = GetDelegateInfo(method);
            var delegateType = delegateTypeMappings.Key;
            var args = new object[2];
            args[0] = target;
            var methodHandle = method.MethodHandle;
            args[1] = methodHandle.GetFunctionPointer();
            var @delegate = (Delegate)Activator.CreateInstance(delegateType, args);
            methodInfo = delegateTypeMappings.Value;

            return @delegate;
        }

        /// <summary>
        /// Works out the generic delegate type for a method's signature and caches it under a lock
        /// on the cache.
        /// </summary>
        private static KeyValuePair<Type, MethodInfo> GetDelegateInfo(MethodBase method)
        {
            KeyValuePair<Type, MethodInfo> keyValuePair;
            lock (delegateCache)
            {
                if (delegateCache.TryGetValue(method, out keyValuePair))
                    return keyValuePair;

                var source = (method as MethodInfo)?.ReturnType;
                var type = source ?? VoidType;
                var hasReturnValue = type != VoidType;

                var tuple = method.GetParameters();
                // The delegate types declared below support up to nine parameters, so a method
                // with more is rejected with an exception.
                if (tuple.Length > 9)
                    throw new Exception(
                        string.Format(
                            StringDecoder.GetString(1905222282),
                            (object)tuple.Length));
                var list = new Type[tuple.Length + (hasReturnValue ? 1 : 0)];
                for (var i = 0; i < tuple.Length; i++)
                {
                    var parameterType = tuple[i].ParameterType;
                    // By-ref and pointer types cannot be generic type arguments, so methods that
                    // use them are rejected here.
                    if (parameterType.IsByRef || parameterType.IsPointer)
                        throw new Exception(StringDecoder.GetString(1905222360));
                    list[i] = parameterType;
                }

                if (hasReturnValue)
                    list[list.Length - 1] = type;
                // Parameter types come first and the return type goes last. A method taking (int,
                // string) and returning bool gives three types and Func2<int, string, bool>. A
                // void method with two parameters gives Action2.
                var type2 = hasReturnValue ? SelectClosedDelegateType(list) : SelectOpenDelegateType(list);
                var tuple2 = new KeyValuePair<Type, MethodInfo>(type2, type2.GetMethod(StringDecoder.GetString(1905222443)));
                delegateCache.Add(method, tuple2);

                keyValuePair = tuple2;

                return keyValuePair;
            }
        }

        /// <summary>
        /// Chooses by the total count of type arguments, with the return type included. Counts
        /// outside 1..10 give null.
        /// </summary>
        private static Type SelectClosedDelegateType(Type[] types)
        {
            switch (types.Length)
            {
                case 1: return typeof(Func0<>).MakeGenericType(types);
                case 2: return typeof(Func1<,>).MakeGenericType(types);
                case 3: return typeof(Func2<,,>).MakeGenericType(types);
                case 4: return typeof(Func3<,,,>).MakeGenericType(types);
                case 5: return typeof(Func4<,,,,>).MakeGenericType(types);
                case 6: return typeof(Func5<,,,,,>).MakeGenericType(types);
                case 7: return typeof(Func6<,,,,,,>).MakeGenericType(types);
                case 8: return typeof(Func7<,,,,,,,>).MakeGenericType(types);
                case 9: return typeof(Func8<,,,,,,,,>).MakeGenericType(types);
                case 10: return typeof(Func9<,,,,,,,,,>).MakeGenericType(types);
                default: return null;
            }
        }

        /// <summary>
        /// Used for void methods. A count of zero gives the non-generic VoidAction, and counts
        /// above 9 give null.
        /// </summary>
        private static Type SelectOpenDelegateType(Type[] types)
        {
            switch (types.Length)
            {
                case 0: return typeof(VoidAction);
                case 1: return typeof(Action1<>).MakeGenericType(types);
                case 2: return typeof(Action2<,>).MakeGenericType(types);
                case 3: return typeof(VoidDelegate3<,,>).MakeGenericType(types);
                case 4: return typeof(Action4<,,,>).MakeGenericType(types);
                case 5: return typeof(Action5<,,,,>).MakeGenericType(types);
                case 6: return typeof(Action6<,,,,,>).MakeGenericType(types);
                case 7: return typeof(Action7<,,,,,,>).MakeGenericType(types);
                case 8: return typeof(Action8<,,,,,,,>).MakeGenericType(types);
                case 9: return typeof(Action9<,,,,,,,,>).MakeGenericType(types);
                default: return null;
            }
        }

        /// <summary>
        /// These are the delegate types chosen above: parameters are contravariant and return types
        /// are covariant.
        /// </summary>
        internal delegate void VoidDelegate3<in T0, in T1, in T2>(T0 p0, T1 p1, T2 p2);

        internal delegate T9 Func9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8, out T9>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8);

        internal delegate T3 Func3<in T0, in T1, in T2, out T3>(T0 p0, T1 p1, T2 p2);

        internal delegate void Action2<in T0, in T1>(T0 p0, T1 p1);

        internal delegate void Action5<in T0, in T1, in T2, in T3, in T4>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);

        internal delegate void Action4<in T0, in T1, in T2, in T3>(T0 p0, T1 p1, T2 p2, T3 p3);

        internal delegate void VoidAction();

        internal delegate T0 Func0<out T0>();

        internal delegate T2 Func2<in T0, in T1, out T2>(T0 p0, T1 p1);

        internal delegate T6 Func6<in T0, in T1, in T2, in T3, in T4, in T5, out T6>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate void Action7<in T0, in T1, in T2, in T3, in T4, in T5, in T6>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6);

        internal delegate void Action6<in T0, in T1, in T2, in T3, in T4, in T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5);

        internal delegate T8 Func8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, out T8>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7);

        internal delegate void Action1<in T0>(T0 p0);

        internal delegate void Action9<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7, in T8>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7, T8 p8);

        internal delegate T1 Func1<in T0, out T1>(T0 p0);

        internal delegate T4 Func4<in T0, in T1, in T2, in T3, out T4>(T0 p0, T1 p1, T2 p2, T3 p3);

        internal delegate T7 Func7<in T0, in T1, in T2, in T3, in T4, in T5, in T6, out T7>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6);

        internal delegate void Action8<in T0, in T1, in T2, in T3, in T4, in T5, in T6, in T7>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4, T5 p5, T6 p6, T7 p7);

        internal delegate T5 Func5<in T0, in T1, in T2, in T3, in T4, out T5>(T0 p0, T1 p1, T2 p2, T3 p3, T4 p4);
    }

    private delegate object CompiledMethod(object target, object[] arguments);

    /// <summary>
    /// The signature shared by the static opcode handlers in this class, such as BranchIfNullOrZero
    /// and PushSizeOf.
    /// </summary>
    private delegate void EmitCallback(ILInterpreter interpreter, StackEntry operand);

    /// <summary>
    /// Holds the flag that ReleaseLock checks before it leaves the monitor.
    /// </summary>
    private struct PinnedState
    {
        public bool LockTaken;
    }
}
