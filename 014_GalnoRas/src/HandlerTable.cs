using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

internal sealed partial class HandlerTable
{
    private readonly ProfileSettings Host;

    private ValueBase2 PendingValue;

    private long BaseOffset;

    private ConversionState6 CurrentMethod;

    private BinaryValueReader IlReader;

    private static Type ExecutingType;

    private static Type runtimeHelpersType;

    private ValueBase2[] LocalSlots;

    private static Type voidType;

    private BinaryValueReader RootReader;

    private ValueBase2 SpareValue;

    private ValueBase2[] ArgumentSlots;

    private static Dictionary<int, FlaggedHandler> entryCache;

    private uint ordinal;

    private static Type ObjectType;

    private static Type methodBaseType;

    private Type[] GenericMethodArgs;

    private Type pendingInstanceType;

    private object[] constants;

    private static readonly Dictionary<MethodBase, object> initializingMethods;

    private Stack<ResourceHolder> FrameStack;

    private Stream ilStream;

    private static readonly Dictionary<MethodBase, int> methodTokens;

    private uint? alignment;

    private object currentInstance;

    private bool hasPendingFrame;

    private Type[] GenericTypeArgs;

    private static Type argumentArrayType;

    private byte[] ExtraData;

    private static object syncRoot;

    private ExceptionClause[] ExceptionClauses;

    private readonly Module module;

    private static readonly Dictionary<int, object> ResolvedTokenCache;

    private static readonly Dictionary<CacheKey, ProxyInvoker> delegateCache;

    private uint currentOffset;

    private uint endOffset;

    private bool finished;

    private static Type VoidType;

    private readonly Stack<TaggedValue> leaveStack = new Stack<TaggedValue>();

    private readonly Stack<ValueBase2> valueStack = new Stack<ValueBase2>(16);

    /// <summary>
    /// The caller supplies the module that tokens resolve against. The overload below uses this
    /// class's own module.
    /// </summary>
    public HandlerTable(ProfileSettings host, Module module)
    {
        this.Host = host;
        this.module = module;
        this.Initialize();
    }

    public HandlerTable(ProfileSettings host) : this(host, typeof(HandlerTable).Module)
    {
    }

    /// <summary>
    /// Caches shared by every interpreter instance. delegateCache and methodTokens are pre-sized
    /// for 256 methods.
    /// </summary>
    static HandlerTable()
    {
        syncRoot = new object();
        delegateCache = new Dictionary<CacheKey, ProxyInvoker>(256);
        methodTokens = new Dictionary<MethodBase, int>(256);
        initializingMethods = new Dictionary<MethodBase, object>();
        ResolvedTokenCache = new Dictionary<int, object>();
        VoidType = typeof(EmptyState);
        voidType = typeof(void);
        argumentArrayType = typeof(object[]);
        ObjectType = typeof(IntPtr);
        ExecutingType = typeof(Assembly);
        methodBaseType = typeof(MethodBase);
        runtimeHelpersType = typeof(RuntimeHelpers);
    }

    /// <summary>
    /// Loads the body from offset 0 of the stream and runs it. Out arguments are written back into
    /// args.
    /// </summary>
    public object Execute(Stream stream, string name, object[] args, Type[] typeArgs, Type[] methodArgs, object[] constVals)
    {
        this.ilStream = stream;
        this.LoadMethodBody(stream, name);
        return this.Interpret(args, typeArgs, methodArgs, constVals);
    }

    /// <summary>
    /// Signed path uses C# '%', so the result takes the dividend's sign: -1 % 10 is -1. A zero
    /// divisor throws DivideByZeroException on both paths.
    /// </summary>
    private static ValueBase2 ComputeLongRemainder(ValueBase2 left, ValueBase2 right, bool unsigned)
    {
        long divisor;
        if (!unsigned)
        {
            long dividend = ((LongValue)left).GetValue();
            divisor = ((LongValue)right).GetValue();
            return new LongValue(dividend % divisor);
        }
        // Unsigned path reinterprets both 64-bit patterns as ulong. -1 becomes
        // 18446744073709551615, so -1 % 10 gives 5, not -1.
        long unsignedDividend = ((LongValue)left).GetValue();
        ulong unsignedDivisor = (ulong)((LongValue)right).GetValue();
        return new LongValue((long)((ulong)unsignedDividend % unsignedDivisor));
    }

    /// <summary>
    /// Returns true only when the call was fully handled here and the caller must not invoke the
    /// method again. The method must be declared on RuntimeHelpers, take exactly two arguments, and
    /// match two stored strings, by name and by full signature text.
    /// </summary>
    private bool TryInvokeIntrinsic(MethodBase method, object invoker, ValueBase2[] values, object[] args, bool flag, ref object retVal)
    {
        Type declaringType = method.DeclaringType;
        // Module-level methods have no declaring type and never match.
        if (declaringType == null)
        {
            return false;
        }
        if (declaringType == runtimeHelpersType && method.Name == ResourceStrings.GetString(1061113404) && args.Length == 2 && method.ToString() == ResourceStrings.GetString(1061113386))
        {
            RuntimeArrayHelper.InitializeArray((Array)args[0], (RuntimeFieldHandle)args[1]);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stack-machine handlers share one shape: (interpreter, operand). Operands are typed per
    /// opcode (IntegerValue tokens, UnsignedIntVariant branch targets).
    /// </summary>
    private static void ExecPushUInt(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.ConvertToType(typeof(uint));
    }

    private static void ExecCallPending(HandlerTable interpreter, ValueBase2 operand)
    {
        if (interpreter.currentInstance == null)
        {
            throw new InvalidOperationException();
        }
        interpreter.HandleException(interpreter.currentInstance);
    }

    /// <summary>
    /// Leaves the innermost block. The popped int must equal that frame's handler offset, and at
    /// least two frames must exist so an enclosing frame remains to restore. Execution resumes
    /// right after the left block: the offset advances by its length and the reader seeks there.
    /// </summary>
    private static void ExecLeaveBlock(HandlerTable interpreter, ValueBase2 operand)
    {
        ValueBase2 value = interpreter.PopPendingValue();
        if (value.GetKind() != 1)
        {
            throw new InvalidOperationException();
        }
        int target = ((IntegerValue)value).GetValue();
        Stack<ResourceHolder> frames = interpreter.GetFrameStack();
        if (frames.Count < 2)
        {
            throw new InvalidOperationException();
        }
        // The popped frame is disposed whether or not the offset check passes.
        using (ResourceHolder popped = frames.Pop())
        {
            if (popped == null || popped.Context.GetHandlerOffset() != target)
            {
                throw new InvalidOperationException();
            }
            ResourceHolder current = frames.Peek();
            interpreter.ApplyFrameState(current);
            interpreter.currentOffset += (uint)popped.Context.GetLength();
            interpreter.SeekTo((long)interpreter.currentOffset);
        }
    }

    /// <summary>
    /// Unsigned or unordered greater-than. Ints compare as unsigned, so 1 &gt; -1 is false because
    /// -1 reads as 4294967295. Doubles return true if either side is NaN. For pointer and object
    /// kinds only inequality is tested, which is how a reference compares "greater" than null.
    /// </summary>
    private static bool IsGreaterThanUnordered(ValueBase2 left, ValueBase2 right)
    {
        bool result = false;
        switch (left.GetKind())
        {
            case 1:
                result = (uint)((IntegerValue)left).GetValue() > (uint)((IntegerValue)right).GetValue();
                break;
            case 13:
                result = (ulong)((LongValue)left).GetValue() > (ulong)((LongValue)right).GetValue();
                break;
            case 8:
                {
                    double value = ((DoubleVariant)left).GetValue();
                    double value2 = ((DoubleVariant)right).GetValue();
                    result = value > value2 || double.IsNaN(value) || double.IsNaN(value2);
                    break;
                }
            case 0:
                // A null object on the right stands for a zero pointer.
                if (right.GetKind() == 7 && right.ObjectValue() == null)
                {
                    result = ((NativeIntValue)left).GetValue() != IntPtr.Zero;
                }
                else
                {
                    result = ((NativeIntValue)left).GetValue() != ((NativeIntValue)right).GetValue();
                }
                break;
            case 20:
                if (right.GetKind() == 7 && right.ObjectValue() == null)
                {
                    result = ((UnsignedPointerValue)left).GetValue() != UIntPtr.Zero;
                }
                else
                {
                    result = ((UnsignedPointerValue)left).GetValue() != ((UnsignedPointerValue)right).GetValue();
                }
                break;
            case 7:
                result = ((AngleOption)left).GetValue() != ((AngleOption)right).GetValue();
                break;
            case 25:
                if (right.GetKind() == 7 && right.ObjectValue() == null)
                {
                    result = true;
                }
                else
                {
                    result = ((ObjectValueNode)left).Value2() != ((ObjectValueNode)right).Value2();
                }
                break;
            case 19:
                {
                    // Enums compare as signed 64-bit values. The right side may be a plain int.
                    long num = Convert.ToInt64(((EnumHolder)left).GetValue());
                    long num2;
                    if (right.GetKind() == 1)
                    {
                        num2 = ((IntegerValue)right).GetValue();
                    }
                    else
                    {
                        num2 = Convert.ToInt64(((EnumHolder)right).GetValue());
                    }
                    result = num > num2;
                    break;
                }
            default:
                result = left.ObjectValue() != right.ObjectValue();
                break;
        }
        return result;
    }

    private static void ExecDiscardValue(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.RequestStop();
    }

    /// <summary>
    /// Chooses between an uncached call and a cached invoker. Each method keeps a call count in
    /// methodTokens. Counts 0 through 49 take the uncached path and are incremented, so the 51st
    /// call of one method builds the invoker. The count is then removed, because later calls find
    /// the invoker first.
    /// </summary>
    private static object InvokeCached(MethodBase method, object obj, object[] args, bool fCallConstructor)
    {
        CacheKey key = new CacheKey(method, fCallConstructor);
        // The cache is read before the count lock is taken. A method that already has an invoker
        // never touches methodTokens again.
        ProxyInvoker invoker = TryGetCachedDelegate(key);
        if (invoker == null)
        {
            Dictionary<MethodBase, int> counts = methodTokens;
            bool lockTaken = false;
            bool buildInvoker;
            try
            {
                // The count is read and bumped under the lock. Building the invoker happens
                // outside it, so two threads near the limit can both reach GetOrBuildDelegate.
                Monitor.Enter(counts, ref lockTaken);
                int num;
                methodTokens.TryGetValue(method, out num);
                buildInvoker = num >= 50;
                if (!buildInvoker)
                {
                    methodTokens[method] = num + 1;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(counts);
                }
            }
            // Some calls always use the built invoker, whatever their count: an instance method
            // with a null target that is not a constructor call, a method with a by-ref parameter,
            // and a varargs method.
            buildInvoker = buildInvoker || (!fCallConstructor && obj == null && !method.IsStatic && !method.IsConstructor) || HasByRefParameter(method) || (method.CallingConvention & CallingConventions.Any) == CallingConventions.VarArgs;
            if (!buildInvoker)
            {
                return InvokeOrConstruct(method, obj, args);
            }
            invoker = GetOrBuildDelegate(key);
            counts = methodTokens;
            lockTaken = false;
            try
            {
                Monitor.Enter(counts, ref lockTaken);
                methodTokens.Remove(method);
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(counts);
                }
            }
        }
        return invoker.Invoke(obj, args);
    }

    private static void ThrowObject(object arg)
    {
        throw (Exception)arg;
    }

    /// <summary>
    /// Truthiness used by the conditional branches: non-zero numbers, non-null references, and
    /// enums whose value is non-zero. A taken branch only records the target in alignment. RunLoop
    /// moves there before the next instruction.
    /// </summary>
    private static void ExecBranchIfTrue(HandlerTable interpreter, ValueBase2 operand)
    {
        ValueBase2 value = interpreter.PopPendingValue();
        bool flag = false;
        switch (value.GetKind())
        {
            case 1:
                flag = ((IntegerValue)value).GetValue() != 0;
                break;
            case 13:
                flag = ((LongValue)value).GetValue() != 0L;
                break;
            case 0:
                flag = ((NativeIntValue)value).GetValue() != IntPtr.Zero;
                break;
            case 20:
                flag = ((UnsignedPointerValue)value).GetValue() != UIntPtr.Zero;
                break;
            case 19:
                flag = Convert.ToBoolean(((EnumHolder)value).GetValue());
                break;
            case 7:
                flag = ((AngleOption)value).GetValue() != null;
                break;
            default:
                flag = value.ObjectValue() != null;
                break;
        }
        if (flag)
        {
            uint target = ((UnsignedIntVariant)operand).GetValue();
            interpreter.SetAlignment(target);
        }
    }

    private int GetConstant()
    {
        return 249954813;
    }

    private static void ExecStoreIfDifferent(HandlerTable interpreter, ValueBase2 operand)
    {
        ValueBase2 right = interpreter.PopPendingValue();
        if (!CompareEqual(interpreter.PopPendingValue(), right))
        {
            uint target = ((UnsignedIntVariant)operand).GetValue();
            interpreter.SetAlignment(target);
        }
    }

    /// <summary>
    /// Pop order is value, then index, then array, so the array is deepest on the stack. The value
    /// arrives as a stack int, so 16-bit element types are converted to the element type before the
    /// typed store.
    /// </summary>
    private static void ExecStoreElement(HandlerTable interpreter, ValueBase2 operand)
    {
        object valueObj = interpreter.PopPendingValue().ObjectValue();
        long index = interpreter.PopInt64();
        Array array = (Array)interpreter.PopPendingValue().ObjectValue();
        Type elementType = array.GetType().GetElementType();
        if (elementType == typeof(short))
        {
            ValueBase2 converted = ValueBase2.Create(valueObj, typeof(short));
            ((short[])array)[index] = (short)converted.ObjectValue();
            return;
        }
        if (elementType == typeof(ushort))
        {
            ValueBase2 converted2 = ValueBase2.Create(valueObj, typeof(ushort));
            ((ushort[])array)[index] = (ushort)converted2.ObjectValue();
            return;
        }
        if (elementType == typeof(char))
        {
            ValueBase2 converted3 = ValueBase2.Create(valueObj, typeof(char));
            ((char[])array)[index] = (char)converted3.ObjectValue();
            return;
        }
        if (elementType.IsEnum)
        {
            interpreter.StoreArrayElement(elementType, valueObj, index, array);
            return;
        }
        interpreter.StoreArrayElement(typeof(short), valueObj, index, array);
    }

    /// <summary>
    /// Narrows the popped value to byte and pushes it back as an int, because small integers live
    /// on the stack as IntegerValue. With overflow checking, ints and longs are first read as
    /// unsigned: -1 becomes 4294967295 and throws OverflowException, while 255 passes. Without
    /// checking the high bits are dropped: 300 becomes 44.
    /// </summary>
    private void ConvertToByte(bool fCheckOverflow)
    {
        ValueBase2 value = PopPendingValue();
        int kind = value.GetKind();
        byte b;
        switch (kind)
        {
            case 1:
                if (fCheckOverflow)
                {
                    b = checked((byte)(uint)((IntegerValue)value).GetValue());
                }
                else
                {
                    b = (byte)((IntegerValue)value).GetValue();
                }
                break;
            case 13:
                if (fCheckOverflow)
                {
                    b = checked((byte)(ulong)((LongValue)value).GetValue());
                }
                else
                {
                    b = (byte)((LongValue)value).GetValue();
                }
                break;
            case 19:
                if (fCheckOverflow)
                {
                    b = checked((byte)Convert.ToUInt64(((EnumHolder)value).GetValue()));
                }
                else
                {
                    b = (byte)Convert.ToUInt64(((EnumHolder)value).GetValue());
                }
                break;
            case 8:
                if (fCheckOverflow)
                {
                    b = checked((byte)((DoubleVariant)value).GetValue());
                }
                else
                {
                    b = (byte)((DoubleVariant)value).GetValue();
                }
                break;
            // Native ints are truncated through the pointer width of the running process, 32 or 64
            // bits.
            case 0:
                if (IntPtr.Size == 4)
                {
                    if (fCheckOverflow)
                    {
                        b = checked((byte)(int)((NativeIntValue)value).GetValue());
                    }
                    else
                    {
                        b = (byte)(int)((NativeIntValue)value).GetValue();
                    }
                }
                else if (fCheckOverflow)
                {
                    b = checked((byte)(ulong)(long)((NativeIntValue)value).GetValue());
                }
                else
                {
                    b = (byte)(long)((NativeIntValue)value).GetValue();
                }
                break;
            case 20:
                if (UIntPtr.Size == 4)
                {
                    if (fCheckOverflow)
                    {
                        b = checked((byte)(uint)((UnsignedPointerValue)value).GetValue());
                    }
                    else
                    {
                        b = (byte)(uint)((UnsignedPointerValue)value).GetValue();
                    }
                }
                else if (fCheckOverflow)
                {
                    b = checked((byte)(ulong)((UnsignedPointerValue)value).GetValue());
                }
                else
                {
                    b = (byte)(ulong)((UnsignedPointerValue)value).GetValue();
                }
                break;
            default:
                // Any other stack kind, such as an object reference, cannot be converted.
                throw new InvalidOperationException();
        }
        this.PushValue(new IntegerValue((int)b));
    }

    [DebuggerNonUserCode]
    private MethodBase ResolveMethodToken(int idx)
    {
        // The member's declaring type is resolved and checked before the method is returned. A
        // failing check surfaces to the calling instruction.
        StateHolder signature = ReadSignature(idx);
        MethodBase method = this.ResolveMethod(idx, signature);
        this.CheckSecurityMember(method);
        return method;
    }

    /// <summary>
    /// Operand layout: bit 31 selects an indirect call, bit 30 is a flag passed through to
    /// InvokeIndirect, and the low 30 bits are the index. Example: 0x80000005 is an indirect call
    /// with index 5 and the flag clear.
    /// </summary>
    private static void ExecCallToken(HandlerTable interpreter, ValueBase2 operand)
    {
        int num = ((IntegerValue)operand).GetValue();
        bool indirect = (num & int.MinValue) != 0;
        bool flag = (num & 1073741824) != 0;
        num &= 1073741823;
        if (indirect)
        {
            interpreter.InvokeIndirect(num, null, null, flag);
            return;
        }
        MetadataDescriptor descriptor = (MetadataDescriptor)interpreter.ReadSignature(num).GetOwner();
        interpreter.ExecuteCall(descriptor);
    }

    /// <summary>
    /// An open generic parameter (after stripping arrays, pointers and by-refs) matches any type
    /// unless its state is disabled. Concrete types go through ScoreTypeMatch, which also reports
    /// knownLength. knownLength stays 0 for generic parameters.
    /// </summary>
    private bool MatchesParameterType(Type signatureType, StateHolder identity, out int knownLength)
    {
        knownLength = 0;
        ConversionState7 state = (ConversionState7)identity.GetOwner();
        if (TypeHelper.GetRootElementType(signatureType).IsGenericParameter)
        {
            if (state != null && !state.IsEnabled())
            {
                return false;
            }
            return true;
        }
        Type resolved = this.ResolveType(identity.GetCount(), false);
        if (!TypeMatcher.ScoreTypeMatch(signatureType, resolved, out knownLength))
        {
            return false;
        }
        return true;
    }

    public void Execute(Stream stream, string assemblyName, object[] constObjects)
    {
        InvokeEntryPoint(stream, assemblyName, constObjects);
    }

    /// <summary>
    /// Widens the popped value to long. Doubles are truncated toward zero, and with overflow
    /// checking a double outside long's range throws OverflowException.
    /// </summary>
    private void ExecConvInt64(bool fCheckOverflow)
    {
        ValueBase2 value = PopPendingValue();
        int kind = value.GetKind();
        long num;
        switch (kind)
        {
            case 1:
                if (fCheckOverflow)
                {
                    num = ((IntegerValue)value).GetValue();
                }
                else
                {
                    num = ((IntegerValue)value).GetValue();
                }
                break;
            case 13:
                if (fCheckOverflow)
                {
                    num = ((LongValue)value).GetValue();
                }
                else
                {
                    num = ((LongValue)value).GetValue();
                }
                break;
            case 19:
                if (fCheckOverflow)
                {
                    num = checked((long)Convert.ToUInt64(((EnumHolder)value).GetValue()));
                }
                else
                {
                    num = (long)Convert.ToUInt64(((EnumHolder)value).GetValue());
                }
                break;
            case 8:
                if (fCheckOverflow)
                {
                    num = checked((long)((DoubleVariant)value).GetValue());
                }
                else
                {
                    num = (long)((DoubleVariant)value).GetValue();
                }
                break;
            case 0:
                if (fCheckOverflow)
                {
                    num = (long)((NativeIntValue)value).GetValue();
                }
                else
                {
                    num = (long)((NativeIntValue)value).GetValue();
                }
                break;
            default:
                throw new InvalidOperationException();
        }
        LongValue result = new LongValue();
        result.SetValue(num);
        this.PushValue(result);
    }

    private static void ExecPushSix(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.PushInt32(6);
    }

    private static void ExecInvokeStoredThree(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.InvokeStoredMethod(3);
    }

    private static void ExecConvInt16(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.ConvertToType(typeof(short));
    }

    private static void ExecConvSByte(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.PushTypedDefault(typeof(sbyte));
    }

    private static void ExecConvUInt32(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.PushTypedDefault(typeof(uint));
    }

    /// <summary>
    /// A clone is pushed so later changes to the stack value cannot reach the slot it came from.
    /// </summary>
    private void PushSlotCopy(int index)
    {
        this.PushValue(ArgumentSlots[index].Clone());
    }

    /// <summary>
    /// Int inputs are zero-extended: -1 becomes 4294967295, not 2^64-1. A double always uses a
    /// checked conversion, so a negative or too-large double throws OverflowException. The unsigned
    /// result is stored as a LongValue holding the same 64 bits.
    /// </summary>
    private static void ExecConvUInt64(HandlerTable interpreter, ValueBase2 operand)
    {
        ValueBase2 value = interpreter.PopPendingValue();
        int kind = value.GetKind();
        ulong num;
        switch (kind)
        {
            case 1:
                num = (uint)((IntegerValue)value).GetValue();
                break;
            case 13:
                num = (ulong)((LongValue)value).GetValue();
                break;
            case 19:
                num = Convert.ToUInt64(((EnumHolder)value).GetValue());
                break;
            case 8:
                num = checked((ulong)((DoubleVariant)value).GetValue());
                break;
            case 0:
                if (IntPtr.Size == 4)
                {
                    num = (uint)(int)((NativeIntValue)value).GetValue();
                }
                else
                {
                    num = (ulong)(long)((NativeIntValue)value).GetValue();
                }
                break;
            default:
                throw new InvalidOperationException();
        }
        interpreter.PushValue(new LongValue((long)num));
    }

    private static void ExecBranchIfEqual(HandlerTable interpreter, ValueBase2 operand)
    {
        ValueBase2 right = interpreter.PopPendingValue();
        if (IsLessThan(interpreter.PopPendingValue(), right))
        {
            uint target = ((UnsignedIntVariant)operand).GetValue();
            interpreter.SetAlignment(target);
        }
    }

    /// <summary>
    /// Bitwise OR across int, long and enum operands. A result is widened to long only when a long
    /// operand or a 64-bit enum is involved. Example: int 1 | enum over long with value 4 gives
    /// LongValue 5, and int 1 | int-based enum 4 gives IntegerValue 5. Mixing a plain int with a
    /// plain long, or any other kind, throws InvalidOperationException.
    /// </summary>
    private ValueBase2 BitwiseOr(ValueBase2 ivm1, ValueBase2 ivm2)
    {
        if (ivm1.GetKind() == 1)
        {
            if (ivm2.GetKind() == 1)
            {
                int int2 = ((IntegerValue)ivm1).GetValue();
                int int3 = ((IntegerValue)ivm2).GetValue();
                return new IntegerValue(int2 | int3);
            }
            if (ivm2.GetKind() == 19)
            {
                int int4 = ((IntegerValue)ivm1).GetValue();
                Type type = Enum.GetUnderlyingType(ivm2.ObjectValue().GetType());
                if (type == typeof(long) || type == typeof(ulong))
                {
                    // Convert.ToInt64 throws OverflowException for a ulong-based enum value above
                    // long.MaxValue.
                    long num = Convert.ToInt64(ivm2.ObjectValue());
                    return new LongValue((long)int4 | num);
                }
                int num2 = Convert.ToInt32(ivm2.ObjectValue());
                return new IntegerValue(int4 | num2);
            }
        }
        if (ivm1.GetKind() == 13)
        {
            if (ivm2.GetKind() == 13)
            {
                long int5 = ((LongValue)ivm1).GetValue();
                long int6 = ((LongValue)ivm2).GetValue();
                return new LongValue(int5 | int6);
            }
            if (ivm2.GetKind() == 19)
            {
                long int7 = ((LongValue)ivm1).GetValue();
                long num3 = Convert.ToInt64(ivm2.ObjectValue());
                return new LongValue(int7 | num3);
            }
        }
        if (ivm1.GetKind() == 19)
        {
            if (ivm2.GetKind() == 1)
            {
                int num4 = ((IntegerValue)ivm2).GetValue();
                Type type2 = Enum.GetUnderlyingType(ivm1.ObjectValue().GetType());
                if (type2 == typeof(long) || type2 == typeof(ulong))
                {
                    return new LongValue(Convert.ToInt64(ivm1.ObjectValue()) | (long)num4);
                }
                return new IntegerValue(Convert.ToInt32(ivm1.ObjectValue()) | num4);
            }
            if (ivm2.GetKind() == 13)
            {
                long num7 = Convert.ToInt64(ivm1.ObjectValue());
                long int8 = ((LongValue)ivm2).GetValue();
                return new LongValue(num7 | int8);
            }
            if (ivm2.GetKind() == 19)
            {
                Type type3 = Enum.GetUnderlyingType(ivm1.ObjectValue().GetType());
                Type type4 = Enum.GetUnderlyingType(ivm2.ObjectValue().GetType());
                if (type3 == typeof(long) || type3 == typeof(ulong) || type4 == typeof(long) || type4 == typeof(ulong))
                {
                    long num8 = Convert.ToInt64(ivm1.ObjectValue());
                    long num9 = Convert.ToInt64(ivm2.ObjectValue());
                    return new LongValue(num8 | num9);
                }
                int num10 = Convert.ToInt32(ivm1.ObjectValue());
                int num11 = Convert.ToInt32(ivm2.ObjectValue());
                return new IntegerValue(num10 | num11);
            }
        }
        throw new InvalidOperationException();
    }

    private static void ExecPushOne(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.InvokeStoredMethod(1);
    }

    /// <summary>
    /// Converts the popped value to a native int sized for the running process. On a 32-bit process
    /// the value must fit in 32 bits, and the checked paths throw OverflowException when it does
    /// not.
    /// </summary>
    private void ConvertToIntPtr(bool fCheckOverflow)
    {
        ValueBase2 value = PopPendingValue();
        int cliType, num;
        long num2;
        double num3;
        bool flag = IntPtr.Size == 4;
        cliType = value.GetKind();
        IntPtr intPtr;
        switch (cliType)
        {
            case 1:
                num = ((IntegerValue)value).GetValue();
                if (flag)
                {
                    if (fCheckOverflow)
                    {
                        intPtr = new IntPtr(checked((int)(uint)num));
                    }
                    else
                    {
                        intPtr = new IntPtr(num);
                    }
                }
                else if (fCheckOverflow)
                {
                    intPtr = new IntPtr((long)checked((uint)num));
                }
                else
                {
                    intPtr = new IntPtr((long)(uint)num);
                }
                break;
            case 13:
                num2 = ((LongValue)value).GetValue();
                if (flag)
                {
                    if (fCheckOverflow)
                    {
                        intPtr = new IntPtr(checked((int)(ulong)num2));
                    }
                    else
                    {
                        intPtr = new IntPtr((int)num2);
                    }
                }
                else if (fCheckOverflow)
                {
                    intPtr = new IntPtr(checked((long)(ulong)num2));
                }
                else
                {
                    intPtr = new IntPtr(num2);
                }
                break;
            case 8:
                num3 = ((DoubleVariant)value).GetValue();
                if (flag)
                {
                    if (fCheckOverflow)
                    {
                        intPtr = new IntPtr(checked((int)(ulong)num3));
                    }
                    else
                    {
                        intPtr = new IntPtr((int)(ulong)num3);
                    }
                }
                else if (fCheckOverflow)
                {
                    intPtr = new IntPtr(checked((long)(ulong)num3));
                }
                else
                {
                    intPtr = new IntPtr((long)num3);
                }
                break;
            case 19:
                if (fCheckOverflow)
                {
                    intPtr = new IntPtr(Convert.ToInt64(((EnumHolder)value).GetValue()));
                }
                else
                {
                    intPtr = new IntPtr(Convert.ToInt64(((EnumHolder)value).GetValue()));
                }
                break;
            default:
                throw new InvalidOperationException();
        }
        // The result is always a signed NativeIntValue, never an unsigned pointer kind.
        NativeIntValue result = new NativeIntValue();
        result.SetValue(intPtr);
        this.PushValue(result);
    }

    private static void ExecPushZero(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.PushInt32(0);
    }

    /// <summary>
    /// Interpreter loop. A pending jump (alignment) is taken before the end check, so a branch is
    /// always followed by a seek. Without a jump, the loop stops once currentOffset reaches
    /// endOffset or 'finished' is set.
    /// </summary>
    private void RunLoop(bool retried)
    {
        uint end = endOffset;
        while (true)
        {
            try
            {
                while (!finished)
                {
                    if (alignment.HasValue)
                    {
                        currentOffset = alignment.Value;
                        this.SeekTo((long)currentOffset);
                        alignment = null;
                    }
                    else if (currentOffset >= end)
                    {
                        break;
                    }
                    this.ExecuteNextInstruction();
                }
            }
            catch (Exception ex)
            {
                object exception = ex;
                this.DispatchException(exception, 0u);
                if (!retried)
                {
                    this.RunLoop(true);
                    break;
                }
                continue;
            }
            break;
        }
    }

    /// <summary>
    /// Inverse of the truthiness used for branch-if-true: zero, null, or an enum whose value is
    /// zero.
    /// </summary>
    private static void ExecBranchIfZero(HandlerTable interpreter, ValueBase2 operand)
    {
        ValueBase2 value = interpreter.PopPendingValue();
        bool flag = false;
        switch (value.GetKind())
        {
            case 1:
                flag = ((IntegerValue)value).GetValue() == 0;
                break;
            case 13:
                flag = ((LongValue)value).GetValue() == 0L;
                break;
            case 0:
                flag = ((NativeIntValue)value).GetValue() == IntPtr.Zero;
                break;
            case 20:
                flag = ((UnsignedPointerValue)value).GetValue() == UIntPtr.Zero;
                break;
            case 7:
                flag = ((AngleOption)value).GetValue() == null;
                break;
            case 19:
                flag = !Convert.ToBoolean(((EnumHolder)value).GetValue());
                break;
            default:
                flag = value.ObjectValue() == null;
                break;
        }
        if (flag)
        {
            uint target = ((UnsignedIntVariant)operand).GetValue();
            interpreter.SetAlignment(target);
        }
    }

    private static void ExecPushMinusOne(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.PushInt32(-1);
    }

    /// <summary>
    /// Pop order is index, then array. What gets pushed is a reference to the element, not its
    /// value, so later loads and stores go through that array slot.
    /// </summary>
    private static void ExecNewArrayElement(HandlerTable interpreter, ValueBase2 operand)
    {
        int num = ((IntegerValue)operand).GetValue();
        Type type = interpreter.ResolveType(num, true);
        long index = interpreter.PopInt64();
        Array array = (Array)interpreter.PopPendingValue().ObjectValue();
        ArrayElementReference reference = new ArrayElementReference();
        reference.SetArray(array);
        reference.SetElementType(type);
        reference.SetIndex(index);
        interpreter.PushValue(reference);
    }

    /// <summary>
    /// Same shape as ConvertToByte, for ushort. Checked 70000 throws OverflowException. Unchecked
    /// 70000 keeps the low 16 bits and becomes 4464.
    /// </summary>
    private void ConvertToUInt16(bool fCheckOverflow)
    {
        ValueBase2 value = PopPendingValue();
        int kind = value.GetKind();
        ushort num;
        switch (kind)
        {
            case 1:
                if (fCheckOverflow)
                {
                    num = checked((ushort)(uint)((IntegerValue)value).GetValue());
                }
                else
                {
                    num = (ushort)((IntegerValue)value).GetValue();
                }
                break;
            case 13:
                if (fCheckOverflow)
                {
                    num = checked((ushort)(ulong)((LongValue)value).GetValue());
                }
                else
                {
                    num = (ushort)((LongValue)value).GetValue();
                }
                break;
            case 19:
                if (fCheckOverflow)
                {
                    num = checked((ushort)Convert.ToUInt64(((EnumHolder)value).GetValue()));
                }
                else
                {
                    num = (ushort)Convert.ToUInt64(((EnumHolder)value).GetValue());
                }
                break;
            case 8:
                if (fCheckOverflow)
                {
                    num = checked((ushort)((DoubleVariant)value).GetValue());
                }
                else
                {
                    num = (ushort)((DoubleVariant)value).GetValue();
                }
                break;
            case 0:
                if (IntPtr.Size == 4)
                {
                    if (fCheckOverflow)
                    {
                        num = checked((ushort)(int)((NativeIntValue)value).GetValue());
                    }
                    else
                    {
                        num = (ushort)(int)((NativeIntValue)value).GetValue();
                    }
                }
                else if (fCheckOverflow)
                {
                    num = checked((ushort)(ulong)(long)((NativeIntValue)value).GetValue());
                }
                else
                {
                    num = (ushort)(long)((NativeIntValue)value).GetValue();
                }
                break;
            case 20:
                if (UIntPtr.Size == 4)
                {
                    if (fCheckOverflow)
                    {
                        num = checked((ushort)(uint)((UnsignedPointerValue)value).GetValue());
                    }
                    else
                    {
                        num = (ushort)(uint)((UnsignedPointerValue)value).GetValue();
                    }
                }
                else if (fCheckOverflow)
                {
                    num = checked((ushort)(ulong)((UnsignedPointerValue)value).GetValue());
                }
                else
                {
                    num = (ushort)(ulong)((UnsignedPointerValue)value).GetValue();
                }
                break;
            default:
                throw new InvalidOperationException();
        }
        this.PushValue(new IntegerValue((int)num));
    }

    /// <summary>
    /// A value that fails the type check does not throw. A fresh AngleOption is pushed in its
    /// place.
    /// </summary>
    private static void ExecUnboxAny(HandlerTable interpreter, ValueBase2 operand)
    {
        int num = ((IntegerValue)operand).GetValue();
        Type type = interpreter.ResolveType(num, true);
        ValueBase2 value = interpreter.PopPendingValue();
        if (interpreter.IsAssignableValue(value, type))
        {
            interpreter.PushValue(value);
            return;
        }
        interpreter.PushValue(new AngleOption());
    }

    /// <summary>
    /// Narrows to short and stores the result as an int on the stack. Checked int and long inputs
    /// keep their sign here, so -1 passes and 40000 throws OverflowException.
    /// </summary>
    private void ExecConvShort(bool fCheckOverflow)
    {
        ValueBase2 value = PopPendingValue();
        int kind = value.GetKind();
        short num;
        switch (kind)
        {
            case 1:
                if (fCheckOverflow)
                {
                    num = checked((short)((IntegerValue)value).GetValue());
                }
                else
                {
                    num = (short)((IntegerValue)value).GetValue();
                }
                break;
            case 13:
                if (fCheckOverflow)
                {
                    num = checked((short)((LongValue)value).GetValue());
                }
                else
                {
                    num = (short)((LongValue)value).GetValue();
                }
                break;
            case 19:
                if (fCheckOverflow)
                {
                    num = checked((short)Convert.ToUInt64(((EnumHolder)value).GetValue()));
                }
                else
                {
                    num = (short)Convert.ToUInt64(((EnumHolder)value).GetValue());
                }
                break;
            case 8:
                if (fCheckOverflow)
                {
                    num = checked((short)((DoubleVariant)value).GetValue());
                }
                else
                {
                    num = (short)((DoubleVariant)value).GetValue();
                }
                break;
            case 0:
                if (IntPtr.Size == 4)
                {
                    if (fCheckOverflow)
                    {
                        num = checked((short)(int)((NativeIntValue)value).GetValue());
                    }
                    else
                    {
                        num = (short)(int)((NativeIntValue)value).GetValue();
                    }
                }
                else if (fCheckOverflow)
                {
                    num = checked((short)(long)((NativeIntValue)value).GetValue());
                }
                else
                {
                    num = (short)(long)((NativeIntValue)value).GetValue();
                }
                break;
            default:
                throw new InvalidOperationException();
        }
        IntegerValue result = new IntegerValue();
        result.SetValue((int)num);
        this.PushValue(result);
    }

    /// <summary>
    /// Unlike the handler above, a failed assignability check throws InvalidCastException. A
    /// passing value is pushed back unchanged.
    /// </summary>
    private static void ExecCastClass(HandlerTable interpreter, ValueBase2 operand)
    {
        int num = ((IntegerValue)operand).GetValue();
        Type type = interpreter.ResolveType(num, true);
        ValueBase2 value = interpreter.PopPendingValue();
        if (interpreter.IsAssignableValue(value, type))
        {
            interpreter.PushValue(value);
            return;
        }
        throw new InvalidCastException();
    }

    /// <summary>
    /// NaN or either infinity throws OverflowException. Otherwise the same value is pushed back
    /// untouched.
    /// </summary>
    private static void ExecCheckFinite(HandlerTable interpreter, ValueBase2 operand)
    {
        DoubleVariant value = (DoubleVariant)interpreter.PopPendingValue();
        if (double.IsNaN(value.GetValue()) || double.IsInfinity(value.GetValue()))
        {
            throw new OverflowException(ResourceStrings.GetString(1061113218));
        }
        interpreter.PushValue(value);
    }

    /// <summary>
    /// A reference on the stack is dereferenced first, so fields can be read through a field,
    /// element or slot reference. A null owner throws NullReferenceException, matching a normal
    /// field load. The read value is wrapped according to the field's declared type.
    /// </summary>
    private static void ExecLoadField(HandlerTable interpreter, ValueBase2 operand)
    {
        int token = ((IntegerValue)operand).GetValue();
        FieldInfo field = interpreter.ResolveFieldInfo(token);
        ValueBase2 value = interpreter.PopPendingValue();
        ReferenceNodeBase reference = value as ReferenceNodeBase;
        if (reference != null)
        {
            value = interpreter.LoadStoreTarget(reference);
        }
        object target = value.ObjectValue();
        if (target == null)
        {
            throw new NullReferenceException();
        }
        interpreter.PushValue(ValueBase2.Create(field.GetValue(target), field.FieldType));
    }

    private static void ExecPushNativeInt(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.PushTypedDefault(ObjectType);
    }

    /// <summary>
    /// Every entry of LocalSlots is pushed in order as the call's arguments, so the callee receives
    /// the current method's full argument list.
    /// </summary>
    private static void ExecCallFunction(HandlerTable interpreter, ValueBase2 operand)
    {
        IntegerValue token = (IntegerValue)operand;
        MethodBase method = interpreter.ResolveMethodToken(token.GetValue());
        foreach (ValueBase2 slot in interpreter.LocalSlots)
        {
            interpreter.PushValue(slot);
        }
        interpreter.InvokeMethod(method, false);
    }

    /// <summary>
    /// Flags 0 means the index is a plain metadata token resolved through the module. Any other
    /// value means lookup by name on the resolved declaring type, with binding flags chosen by the
    /// state's enabled bit. fHasJitVariable is cleared on the token path and for generic declaring
    /// types, and otherwise left as the caller passed it.
    /// </summary>
    private FieldInfo ResolveField(int idx, StateHolder identity, ref bool fHasJitVariable)
    {
        if (identity.GetFlags() == 0)
        {
            fHasJitVariable = false;
            return module.ResolveField(identity.GetCount());
        }
        ConversionState state = (ConversionState)identity.GetOwner();
        Type declaringType = this.ResolveType(state.GetSelection().GetCount(), false);
        if (declaringType.IsGenericType)
        {
            fHasJitVariable = false;
        }
        BindingFlags bindingFlag = GetBindingFlags(state.IsEnabled());
        return declaringType.GetField(state.GetLabel(), bindingFlag);
    }

    private static void ExecPushDoubleType(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.PushTypedDefault(typeof(double));
    }

    private static void ExecConvFloat(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.ExecuteLoadElement(typeof(float));
    }

    private void LoadMethodBody(Stream stream, string assemblyName)
    {
        this.LoadMethodBody(stream, 0L, assemblyName);
    }

    private static void ExecReturnValue(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.CompareValues(false);
    }

    private static void ExecPushOperand(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.PushValue(operand);
    }

    /// <summary>
    /// With nothing left to leave, a pending frame rethrows the current exception object. Otherwise
    /// the top entry either pushes its tag as a value for the handler or empties the evaluation
    /// stack, and then restores that entry's frame.
    /// </summary>
    private void LeaveProtectedRegion()
    {
        if (leaveStack.Count == 0)
        {
            if (hasPendingFrame)
            {
                HandleException(currentInstance);
            }
            return;
        }
        TaggedValue entry = leaveStack.Pop();
        if (entry.GetTag() != null)
        {
            AngleOption value = new AngleOption();
            value.ObjectValue(entry.GetTag());
            this.PushValue(value);
        }
        else
        {
            this.ResetStack();
        }
        this.ApplyFrameState(entry.GetFrame());
    }

    /// <summary>
    /// Calls DispatchException with no exception object and an explicit target offset, unlike the
    /// catch in RunLoop, which passes the thrown object and 0.
    /// </summary>
    private static void ExecEnterHandler(HandlerTable interpreter, ValueBase2 operand)
    {
        uint target = ((UnsignedIntVariant)operand).GetValue();
        interpreter.DispatchException(null, target);
    }

    /// <summary>
    /// Pop order is new value, then owner object. The new value is converted to the field's type
    /// before SetValue.
    /// </summary>
    private static void ExecStoreField(HandlerTable interpreter, ValueBase2 operand)
    {
        object target;
        int token = ((IntegerValue)operand).GetValue();
        FieldInfo field = interpreter.ResolveFieldInfo(token);
        ValueBase2 newValue = interpreter.PopPendingValue();
        ValueBase2 owner = interpreter.PopPendingValue();
        ReferenceNodeBase reference = owner as ReferenceNodeBase;
        if (reference != null)
        {
            target = interpreter.LoadStoreTarget(reference).ObjectValue();
        }
        else
        {
            target = owner.ObjectValue();
        }
        if (target == null)
        {
            throw new NullReferenceException();
        }
        ValueBase2 converted = ValueBase2.Create(newValue.ObjectValue(), field.FieldType);
        field.SetValue(target, converted.ObjectValue());
        // For a struct owner reached through a reference, SetValue changed a boxed copy. Writing
        // it back is what makes the store visible at the original location.
        if (reference != null && target != null && target.GetType().IsValueType)
        {
            interpreter.WriteBackTarget(reference, ValueBase2.Create(target, null));
        }
    }

    /// <summary>
    /// The cached values are cleared together with the stack, so no stale PendingValue or
    /// SpareValue can be popped after a reset.
    /// </summary>
    private void ResetStack()
    {
        PendingValue = null;
        SpareValue = null;
        valueStack.Clear();
    }

    /// <summary>
    /// Positions are absolute offsets, and the underlying stream is addressed relative to
    /// BaseOffset.
    /// </summary>
    private void SeekTo(long position)
    {
        RootReader.GetBaseStream().SetLength2(position - BaseOffset);
    }

    private static void ExecPrepareFrame(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.ExecuteCompareValues(false);
    }

    private static void ExecPrepareReturn(HandlerTable interpreter, ValueBase2 operand)
    {
        interpreter.ConvertToSByte(true);
    }

    private static void ExecMakeFieldRef(HandlerTable interpreter, ValueBase2 operand)
    {
        object target;
        int token = ((IntegerValue)operand).GetValue();
        FieldInfo field = interpreter.ResolveFieldInfo(token);
        ValueBase2 owner = interpreter.PopPendingValue();
        ReferenceNodeBase reference = owner as ReferenceNodeBase;
        if (reference != null)
        {
            target = interpreter.LoadStoreTarget(reference).ObjectValue();
        }
        else
        {
            target = owner.ObjectValue();
        }
        interpreter.PushValue(new FieldReferenceNode(field, target, reference));
    }

    /// <summary>
    /// Runs one loaded body. A null args becomes an empty array. The arguments fill LocalSlots
    /// through BuildArguments, and ArgumentSlots comes from CreateLocals. The reader, offsets, jump
    /// state and stack are all reset before the first instruction.
    /// </summary>
    private object Interpret(object[] args, Type[] typeArgs, Type[] methodArgs, object[] constVals)
    {
        this.ResetState();
        if (args == null)
        {
            args = EmptyArray<object>.Empty;
        }
        constants = constVals;
        GenericTypeArgs = typeArgs;
        GenericMethodArgs = methodArgs;
        LocalSlots = this.BuildArguments(args);
        ArgumentSlots = CreateLocals();
        object result;
        try
        {
            using (MemoryBackedStream stream = new MemoryBackedStream(ExtraData))
            {
                using (BinaryValueReader reader = RootReader = new BinaryValueReader((ByteStream)stream))
                {
                    endOffset = (uint)((ByteStream)stream).Close();
                    finished = false;
                    alignment = null;
                    ordinal = 0u;
                    currentOffset = 0u;
                    this.ResetStack();
                    this.RunCleanupPass();
                }
            }
            // A value is returned only for a non-void return type with something left on the
            // stack. It is copied into a fresh value of the resolved return type, so the caller
            // receives that type rather than the stack's representation.
            Type returnType = this.ResolveType(CurrentMethod.GetSequenceNumber(), false);
            if (returnType != voidType && HasReturnValue())
            {
                result = ValueBase2.Create(null, returnType).CopyFrom(PopPendingValue()).ObjectValue();
            }
            else
            {
                result = null;
            }
        }
        finally
        {
            // Runs even when the body throws. Output parameters are copied back into args from
            // their slots, converted to the element type of the by-ref parameter type.
            for (int i = 0; i < CurrentMethod.GetAttachments().Length; i++)
            {
                CounterState parameter = CurrentMethod.GetAttachments()[i];
                if (parameter.IsOutput())
                {
                    CopyableItem slot = (CopyableItem)LocalSlots[i];
                    Type parameterType = this.ResolveType(parameter.GetTypeToken(), false);
                    args[i] = ValueBase2.Create(null, parameterType.GetElementType()).CopyFrom(slot.GetPayload()).ObjectValue();
                }
            }
            // Per-call arrays are dropped so the interpreter keeps no references to arguments or
            // constants after returning.
            constants = null;
            LocalSlots = null;
            ArgumentSlots = null;
        }
        return result;
    }
}
