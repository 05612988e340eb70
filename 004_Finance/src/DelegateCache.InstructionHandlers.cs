internal sealed partial class DelegateCache
{
    static void ConvertToInt32(DelegateCache cache, ValueBase operand)
    {
        ValueBase value = cache.PopStackValue();
        int kind = value.byl();
        int result;
        switch (kind)
        {
        case 1:
            result = checked((int)(uint)((Int32Value)value).Value());
            break;
        case 13:
            result = checked((int)(ulong)((LongVariant)value).GetLong());
            break;
        case 19:
            result = checked((int)System.Convert.ToUInt64(((EnumSetting)value).abi()));
            break;
        case 8:
            result = checked((int)((DoubleValueNode)value).NumberValue());
            break;
        case 0:
            // The native value is read through int on 32-bit processes and through long on 64-bit
            // ones, so the intermediate always matches the pointer width before the checked
            // narrowing.
            if (System.IntPtr.Size == 4)
            {
                result = checked((int)(uint)(int)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
            }
            else
            {
                result = checked((int)(ulong)(long)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
            }

            break;
        default:
            throw new System.InvalidOperationException();
        }

        cache.PushOperand(new Int32Value(result));
    }

    /// <summary>
    /// Reads one parameter entry as an Int32 followed by a Boolean, so the stream must hold them in
    /// exactly that order. BuildArguments later uses the Int32 as a type token and the Boolean to
    /// decide whether the argument is wrapped in a ValueCopy.
    /// </summary>
    RetryOptions ReadSignature(StreamBinaryReader reader)
    {
        var options = new RetryOptions();
        options.SetRetryCount(reader.ReadInt32());
        options.SetEnabled(reader.ReadBoolean());
        return options;
    }

    /// <summary>
    /// Follows the same kind dispatch as ConvertToInt32 but narrows to byte under checked, so only
    /// 0 to 255 pass. For example, 300 or -1 throw OverflowException. The byte is widened to
    /// Int32Value before it is pushed, because the evaluation stack holds no byte-sized entries.
    /// </summary>
    static void ConvertToByte2(DelegateCache cache, ValueBase operand)
    {
        ValueBase value = cache.PopStackValue();
        int kind = value.byl();
        byte result;
        switch (kind)
        {
        case 1:
            result = checked((byte)(uint)((Int32Value)value).Value());
            break;
        case 13:
            result = checked((byte)(ulong)((LongVariant)value).GetLong());
            break;
        case 19:
            result = checked((byte)System.Convert.ToUInt64(((EnumSetting)value).abi()));
            break;
        case 8:
            result = checked((byte)((DoubleValueNode)value).NumberValue());
            break;
        case 0:
            if (System.IntPtr.Size == 4)
            {
                result = checked((byte)(uint)(int)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
            }
            else
            {
                result = checked((byte)(ulong)(long)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
            }

            break;
        default:
            throw new System.InvalidOperationException();
        }

        cache.PushOperand(new Int32Value((int)result));
    }

    static void PushFourConstant(DelegateCache cache, ValueBase operand)
    {
        cache.PushInt32(4);
    }

    static void PushByteType(DelegateCache cache, ValueBase operand)
    {
        cache.cnj(typeof(byte));
    }

    static void ExecuteTwoFlags(DelegateCache cache, ValueBase operand)
    {
        cache.ApplyArithmetic(true, true);
    }

    /// <summary>
    /// Pops the call's arguments and optional target, converts them to the parameter types, calls
    /// the method, writes by-ref and value-type state back into the referenced slots, and pushes
    /// any non-void return value. The lock state taken by cml(ref lockState, ...) is released in
    /// the outer finally, so a throwing call cannot leave it held.
    /// </summary>
    void InvokeMethod(System.Reflection.MethodBase method, bool isCallVirt)
    {
        FieldReference reference;

        ValueBase resolvedTarget;

        FieldReference targetReference;
        // The forwarding stub applies only to non-virtual calls that nbx accepts. When
        // FeatureProbe.IsSupported is false, useStub stays true and is acted on later by creating
        // a delegate instead.
        bool useStub = !isCallVirt && nbx(method);
        if (useStub && DelegateCache.FeatureProbe.IsSupported)
        {
            method = DelegateCache.DynamicStubBuilder.CreateForwarder(this, currentSignature, method, isCallVirt);
        }

        var parameters = method.GetParameters();
        int count, index;

        count = parameters.Length;
        var operands = new ValueBase[count];
        var arguments = new object[count];
        System.Reflection.MethodBase invokedMethod;

        object invokedTarget;

        FieldReference argumentReference;

        bool writeBack;

        FieldReferenceNode fieldNode;

        System.Reflection.MethodInfo methodInfo, delegateMethod;

        System.Type returnType;

        ValueBase converted;

        System.Exception innerException;

        object argumentValue;

        DelegateCache.FlagState lockState = default(DelegateCache.FlagState);

        try
        {
            this.cml(ref lockState, method, isCallVirt);
            // Arguments are popped from last to first because the last argument sits on top of the
            // stack. operands keeps the raw popped values so the finally block can spot
            // FieldReference entries and write updated by-ref values back into them.
            for (index = count - 1; index >= 0; index--)
            {
                var operand = this.PopStackValue();
                operands[index] = operand;
                reference = operand as FieldReference;
                if (reference != null)
                {
                    operand = this.cml(reference);
                }

                // When mzk() reports a type, the operand is first converted to that type. Only
                // then is it converted to the declared parameter type, and its raw object is
                // stored for the reflection call.
                if (operand.mzk() != null)
                {
                    operand = ValueBase.byl(null, operand.mzk()).abj(operand);
                }

                converted = ValueBase.byl(null, parameters[index].ParameterType).abj(operand);
                arguments[index] = converted.abj();
            }

            var target = (ValueBase)null;
            // The target is pushed below the arguments, so it can only be popped after every
            // argument has been taken.
            if (!method.IsStatic)
            {
                target = this.PopStackValue();
                if (target != null && target.mzk() != null)
                {
                    target = ValueBase.byl(null, target.mzk()).abj(target);
                }
            }

            var result = (object)null;
            var instance = (object)null;
            try
            {
                // Constructors go through Activator with public and non-public instance binding.
                // The target must be a FieldReference, because the new object reaches the caller
                // only through the write-back into that reference in the finally block. A
                // constructor is not a MethodInfo, so nothing is pushed for it afterwards.
                if (method.IsConstructor)
                {
                    result = System.Activator.CreateInstance(method.DeclaringType, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, arguments, null);
                    if (!(target is FieldReference))
                        throw new System.InvalidOperationException();
                    instance = result;
                }
                else
                {
                    if (target != null)
                    {
                        resolvedTarget = target;
                        targetReference = target as FieldReference;
                        if (targetReference != null)
                        {
                            resolvedTarget = this.cml(targetReference);
                        }

                        instance = resolvedTarget.abj();
                    }

                    try
                    {
                        // Three strategies are tried in order: cnf, then cml, then plain
                        // invocation. A later one runs only when the earlier one returns false.
                        // The null check for a virtual instance call sits between the first two,
                        // so cnf may still handle a null instance.
                        if (!this.cnf(method, instance, ref result, arguments))
                        {
                            if (isCallVirt && !method.IsStatic && instance == null)
                            {
                                throw new System.NullReferenceException();
                            }

                            if (!this.cml(method, instance, operands, arguments, isCallVirt, ref result))
                            {
                                invokedMethod = method;
                                invokedTarget = instance;
                                // This is the fallback for a stubbed call when dynamic stubs are
                                // not supported. A delegate wraps the instance and method, and the
                                // delegate's own method is invoked on it instead.
                                if (useStub && !DelegateCache.FeatureProbe.IsSupported)
                                {
                                    invokedTarget = DelegateCache.DelegateFactory.CreateDelegate(instance, method, out delegateMethod);
                                    invokedMethod = delegateMethod;
                                }

                                result = InvokeMethod(invokedMethod, invokedTarget, arguments, isCallVirt);
                            }
                        }
                    }
                    catch (System.Reflection.TargetInvocationException ex)
                    {
                        // Reflection wraps exceptions thrown by the callee. The inner exception is
                        // reported so the interpreter's handler clauses see the real exception
                        // type. If there is no inner exception, the wrapper itself is reported.
                        innerException = ex.InnerException ?? ex;
                        this.ReportException((object)innerException);
                    }
                }
            }
            finally
            {
                // Runs even when the call throws. Reflection may have replaced entries of
                // arguments for ref or out parameters, so each FieldReference operand receives the
                // current array value.
                for (var i = 0; i < operands.Length; i++)
                {
                    argumentReference = operands[i] as FieldReference;
                    if (argumentReference != null)
                    {
                        argumentValue = arguments[i];
                        this.cml(argumentReference, ValueBase.byl(argumentValue, null));
                    }
                }

                // A boxed value-type instance may have been changed by the call. It is stored back
                // into the target reference unless cml(fieldNode) returns false for a
                // FieldReferenceNode.
                if (instance != null)
                {
                    var instanceReference = target as FieldReference;
                    if (instanceReference != null)
                    {
                        writeBack = true;
                        fieldNode = instanceReference as FieldReferenceNode;
                        if (fieldNode != null)
                        {
                            writeBack = this.cml(fieldNode);
                        }

                        if (writeBack)
                        {
                            this.cml(instanceReference, ValueBase.byl(instance, method.DeclaringType));
                        }
                    }
                }
            }

            methodInfo = method as System.Reflection.MethodInfo;
            if (methodInfo != null)
            {
                returnType = methodInfo.ReturnType;
                if (returnType != VoidType)
                {
                    this.PushOperand(ValueBase.byl(result, returnType));
                }
            }
        }
        finally
        {
            this.ExitMonitorIfHeld(ref lockState);
        }
    }

    /// <summary>
    /// Resolves the field from the operand token and converts the popped value to the field type
    /// before assigning it. The null instance argument to SetValue makes this a static store.
    /// </summary>
    static void StoreStaticField(DelegateCache cache, ValueBase operand)
    {
        int token = ((Int32Value)operand).Value();
        System.Reflection.FieldInfo field = cache.nba(token);
        ValueBase value = ValueBase.byl(cache.PopStackValue().abj(), field.FieldType);
        field.SetValue((object)null, value.abj());
    }

    /// <summary>
    /// Reads a single Int32 into a SequenceCounter. BuildLocalValues resolves these values as the
    /// types of local slots.
    /// </summary>
    SequenceCounter ReadFieldSignature(StreamBinaryReader reader)
    {
        var counter = new SequenceCounter();
        counter.Value(reader.ReadInt32());
        return counter;
    }

    /// <summary>
    /// Uses double-checked locking on execContext, so CreateHandlerMap and ReserveCallState run
    /// once for a shared context while the flag is unset. The second null check covers an instance
    /// that sees the flag already set but has no switchTable of its own yet.
    /// </summary>
    void EnsureInitialized()
    {
        if (!execContext.GetFlag())
        {
            lock (execContext)
            {
                if (!execContext.GetFlag())
                {
                    switchTable = CreateHandlerMap(execContext);
                    this.ReserveCallState();
                    execContext.SetFlag(true);
                }
            }
        }

        if (switchTable == null)
        {
            switchTable = CreateHandlerMap(execContext);
        }
    }

    /// <summary>
    /// A FieldReference replaces the whole slot, so later reads go through the reference. Any other
    /// value is copied into the existing slot object through abj(value), which means that slot must
    /// already hold a ValueBase.
    /// </summary>
    void StoreLocal(int index)
    {
        ValueBase value = this.PopStackValue();
        if (value is FieldReference)
        {
            argumentValues[index] = value;
        }
        else
        {
            argumentValues[index].abj(value);
        }
    }

    /// <summary>
    /// instructionOffset records where the current instruction starts, and DispatchException
    /// matches it against handler ranges. exceptionOffset then advances by 4 for the opcode.
    /// ReadConstantValue advances it further for the operand, so after the handler runs it points
    /// at the next instruction.
    /// </summary>
    void ExecuteNextOpcode()
    {
        instructionOffset = exceptionOffset;
        int opcode = bodyReaderInstance.ReadInt32();
        exceptionOffset += 4u;
        DelegateCache.HandlerEntry entry;
        switchTable.TryGetValue(opcode, out entry);
        entry.Handler(this, this.ReadConstantValue(bodyReaderInstance, entry.Kind));
    }

    /// <summary>
    /// Reads one handler clause: a kind byte, an Int32 token, then four UInt32 values.
    /// DispatchException uses the kind byte to choose behaviour and the token as the catch type. It
    /// uses width as the offset to push, height and offsetX as the covered range, and offsetY as
    /// the offset pushed together with the exception for kind 4.
    /// </summary>
    static Metrics ReadExceptionClause(StreamBinaryReader reader)
    {
        var clause = new Metrics();
        clause.SetSecondIndex((int)reader.ReadByte());
        clause.SetFirstIndex(reader.ReadInt32());
        clause.SetWidth(reader.ReadUInt32());
        clause.SetHeight(reader.ReadUInt32());
        clause.SetOffsetX(reader.ReadUInt32());
        clause.SetOffsetY(reader.ReadUInt32());
        return clause;
    }

    /// <summary>
    /// The popped value must unwrap to a System.Array. Otherwise the cast throws
    /// InvalidCastException. The length is pushed as a 32-bit value.
    /// </summary>
    static void PushArrayLength(DelegateCache cache, ValueBase operand)
    {
        System.Array array = (System.Array)cache.PopStackValue().abj();
        cache.PushOperand(new Int32Value(array.Length));
    }

    static void ThrowNotSupported3(DelegateCache cache, ValueBase operand)
    {
        throw new System.NotSupportedException(StringTable2.fmp(1901581223));
    }

    /// <summary>
    /// Signed mode uses long %, so a zero divisor throws DivideByZeroException. Unsigned mode
    /// reinterprets both values as ulong. For example, a left value of -1 becomes
    /// 18446744073709551615, and 18446744073709551615 % 10 gives 5.
    /// </summary>
    static ValueBase ComputeRemainder(ValueBase left, ValueBase right, bool isUnsigned)
    {
        long divisor;

        if (!isUnsigned)
        {
            long dividend = ((LongVariant)left).GetLong();
            divisor = ((LongVariant)right).GetLong();
            return new LongVariant(dividend % divisor);
        }

        long unsignedDividend = ((LongVariant)left).GetLong();
        ulong unsignedDivisor = (ulong)((LongVariant)right).GetLong();
        return new LongVariant((long)((ulong)unsignedDividend % unsignedDivisor));
    }

    static void DoNothing(DelegateCache cache, ValueBase operand)
    {
    }

    /// <summary>
    /// Runs instructions until finished is set or exceptionOffset reaches codeLength. A pending
    /// nullableOffset takes priority over the end check, so a jump is applied and the stream
    /// repositioned before the next opcode is read.
    /// </summary>
    void RunExecutionLoop(bool isRetry)
    {
        var end = codeLength;

        while (true)
        {
            try
            {
                while (!finished)
                {
                    if (nullableOffset.HasValue)
                    {
                        exceptionOffset = nullableOffset.Value;
                        this.SetStackOffset((long)exceptionOffset);
                        nullableOffset = null;
                    }
                    else if (exceptionOffset >= end)
                    {
                        break;
                    }

                    this.ExecuteNextOpcode();
                }
            }
            catch (System.Exception ex)
            {
                // A thrown exception is routed to the handler clauses at offset 0. The top-level
                // call then continues in a nested call with isRetry true and stops once that
                // returns. Inside the nested call, further exceptions loop back through continue,
                // so the nesting never goes deeper than one level.
                object error = ex;
                this.DispatchException(error, 0u);
                if (!isRetry)
                {
                    this.RunExecutionLoop(true);
                    break;
                }

                continue;
            }

            break;
        }
    }

    static void PushFloatType2(DelegateCache cache, ValueBase operand)
    {
        cache.cml(typeof(float));
    }

    /// <summary>
    /// The element type comes from the operand token. The length may arrive as an Int32Value, an
    /// IntPtrValue or an IdValue, and any other wrapper throws. A negative length makes
    /// Array.CreateInstance throw ArgumentOutOfRangeException.
    /// </summary>
    static void CreateArray2(DelegateCache cache, ValueBase operand)
    {
        ValueBase value;
        Int32Value intValue;
        IntPtrValue nativeValue;
        IdValue idValue;
        int token = ((Int32Value)operand).Value();
        var elementType = cache.cml(token, true);
        value = cache.PopStackValue();
        int length;
        intValue = value as Int32Value;
        if (intValue != null)
        {
            length = intValue.Value();
        }
        else
        {
            nativeValue = value as IntPtrValue;
            if (nativeValue != null)
            {
                length = nativeValue.GetNativeValue().ToInt32();
            }
            else
            {
                idValue = value as IdValue;
                if (idValue != null)
                {
                    length = (int)idValue.Id().ToUInt32();
                }
                else
                {
                    throw new System.Exception();
                }
            }
        }

        var array = System.Array.CreateInstance(elementType, (length));
        var target = cache;
        var wrapper = new ArrayValue();
        wrapper.SetData(array);
        target.PushOperand(wrapper);
    }

    /// <summary>
    /// The right operand is popped first because it was pushed last. Both values go to nch, and
    /// only a true result moves execution to the operand's offset through cml(offset). Otherwise
    /// execution falls through.
    /// </summary>
    static void BranchConditional(DelegateCache cache, ValueBase operand)
    {
        var right = cache.PopStackValue();
        BranchTarget target;
        if (nch(cache.PopStackValue(), right))
        {
            target = (BranchTarget)operand;
            uint offset = target.gbt();
            cache.cml(offset);
        }
    }

    static void ExecuteWithoutCheck(DelegateCache cache, ValueBase operand)
    {
        cache.ConvertToUIntPtr(false);
    }

    static void ExecuteBranch(DelegateCache cache, ValueBase operand)
    {
        cache.cml(true, false);
    }

    /// <summary>
    /// Marshal.SizeOf gives the unmanaged size of the resolved type, which can differ from its
    /// managed size. It throws for types that have no unmanaged layout.
    /// </summary>
    static void PushTypeSize(DelegateCache cache, ValueBase operand)
    {
        int token = ((Int32Value)operand).Value();
        System.Type type = cache.cml(token, true);
        cache.PushOperand(new Int32Value(System.Runtime.InteropServices.Marshal.SizeOf(type)));
    }

    /// <summary>
    /// Reports the exception saved by the last DispatchException again. It is valid only while
    /// currentException is set, and otherwise throws InvalidOperationException.
    /// </summary>
    static void ThrowCurrentException(DelegateCache cache, ValueBase operand)
    {
        if (cache.currentException == null)
        {
            throw new System.InvalidOperationException();
        }

        cache.ReportException(cache.currentException);
    }

    /// <summary>
    /// Value types get their zero-initialised instance from Activator. For example, int gives 0 and
    /// a struct has all its fields zero. Reference types give null.
    /// </summary>
    public static object CreateDefaultValue(System.Type type)
    {
        if (type.IsValueType)
            return System.Activator.CreateInstance(type);
        return null;
    }

    /// <summary>
    /// Decodes the operand that follows an opcode according to the handler entry's kind, and
    /// advances exceptionOffset by the operand's byte size. This keeps the offset aligned with the
    /// stream, so the size added in each case must match what that case reads. Kind 11 has no
    /// operand and advances nothing.
    /// </summary>
    ValueBase ReadConstantValue(StreamBinaryReader reader, byte kind)
    {
        switch (kind)
        {
        case 11:
            return null;
        case 0:
            exceptionOffset++;
            SByteValue sbyteValue = new SByteValue();
            sbyteValue.WriteValue(reader.ReadSByte());
            return sbyteValue;
        case 2:
        case 6:
            exceptionOffset += 4;
            return new Int32Value(reader.ReadInt32());
        case 10:
            exceptionOffset += 8;
            return new LongVariant(reader.ReadInt64());
        case 3:
        case 7:
            exceptionOffset++;
            ByteValue byteValue = new ByteValue();
            byteValue.Value(reader.ReadByte());
            return byteValue;
        case 5:
        case 12:
            exceptionOffset += 2;
            UShortValue ushortValue = new UShortValue();
            ushortValue.SetValue(reader.ReadUInt16());
            return ushortValue;
        case 4:
            exceptionOffset += 4;
            DecimsytaFennt singleValue = new DecimsytaFennt();
            singleValue.ecr(reader.ReadSingle2());
            return singleValue;
        case 8:
            exceptionOffset += 8;
            DoubleValueNode doubleValue = new DoubleValueNode();
            doubleValue.NumberValue(reader.ReadDouble2());
            return doubleValue;
        case 1:
            exceptionOffset += 4;
            BranchTarget branchTarget = new BranchTarget();
            branchTarget.gbt(reader.ReadUInt32());
            return branchTarget;
        // A table operand is a count followed by that many Int32 values, so it occupies (count +
        // 1) * 4 bytes. For example, a count of 3 advances the offset by 16. The offset is updated
        // after the loop, once all entries have been read.
        case 9:
            int count = reader.ReadInt32();
            Int32Value[] targets = new Int32Value[count];
            for (var i = 0; i < count; i++)
            {
                targets[i] = new Int32Value(reader.ReadInt32());
            }

            exceptionOffset += (uint)((count + 1) * 4);
            ArrayValue table = new ArrayValue();
            table.SetData(targets);
            return table;
        default:
            throw new System.Exception(StringTable2.fmp(1901584067));
        }
    }

    /// <summary>
    /// Signed mode subtracts as long, and isChecked makes overflow throw. Unsigned mode subtracts
    /// the reinterpreted ulong values, so a checked 1 - 2 throws OverflowException. An unchecked 1
    /// - 2 wraps to 18446744073709551615 and is stored back as -1.
    /// </summary>
    static ValueBase SubtractValues(ValueBase left, ValueBase right, bool isChecked, bool isUnsigned)
    {
        long leftValue, rightValue, result;
        if (!isUnsigned)
        {
            leftValue = ((LongVariant)left).GetLong();
            rightValue = ((LongVariant)right).GetLong();
            if (isChecked)
            {
                result = checked(leftValue - rightValue);
            }
            else
            {
                result = leftValue - rightValue;
            }

            return new LongVariant(result);
        }

        ulong unsignedLeft = (ulong)((LongVariant)left).GetLong();
        ulong unsignedRight = (ulong)((LongVariant)right).GetLong();
        ulong unsignedResult;
        if (isChecked)
        {
            unsignedResult = checked(unsignedLeft - unsignedRight);
        }
        else
        {
            unsignedResult = unsignedLeft - unsignedRight;
        }

        return new LongVariant((long)unsignedResult);
    }

    static void ExecuteUnchecked(DelegateCache cache, ValueBase operand)
    {
        cache.csj(false);
    }

    static void ExecuteSubtract(DelegateCache cache, ValueBase operand)
    {
        cache.ExecuteShiftOperation(false);
    }

    /// <summary>
    /// Reads a header and a frame from the current body stream, records the reader position
    /// returned by nby(), and wraps the frame bytes in a new in-memory reader. Flags is set to the
    /// difference between LayeredCipher.PaddedLength of the data length and the data length itself.
    /// The state is pushed on nbk() before being handed to cml.
    /// </summary>
    static void PushCallFrame(DelegateCache cache, ValueBase operand)
    {
        ChunkHeader header = ReadHandlerEntry(cache);
        byte[] data;
        DelegateCache.ExecutionState state;
        MemoryBuffer buffer;
        CustomStream stream = cache.bodyReaderInstance.GetBaseStream();
        long position = cache.nby();
        var frameStream = new LengthPrefixedStream(header.dko(), header.dko());
        data = frameStream.ReadFrame(stream, header);
        state = new DelegateCache.ExecutionState { Primary = header, Position = position };
        header.Flags(LayeredCipher.PaddedLength(data.Length) - data.Length);
        buffer = new MemoryBuffer(data, 0, data.Length, false);
        state.Secondary = buffer;
        state.Disposable = new StreamBinaryReader(buffer);
        cache.nbk().Push(state);
        cache.cml(state);
    }

    static void ExecuteCompareStrict(DelegateCache cache, ValueBase operand)
    {
        cache.ConvertToUInt16(false);
    }

    /// <summary>
    /// Runs the static constructor of the type named by the signature's count token, only when
    /// IsFlagTwoSet is true and the type resolves. RunClassConstructor does not run a type
    /// initializer that has already run.
    /// </summary>
    void RunClassInitializer()
    {
        if (currentSignature.IsFlagTwoSet())
        {
            var type = this.cml(currentSignature.GetCount(), false);
            if (type != null)
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            }
        }
    }

    static void StoreLocalOne(DelegateCache cache, ValueBase operand)
    {
        cache.StoreLocal(1);
    }

    static void ExecuteCheckedOp(DelegateCache cache, ValueBase operand)
    {
        cache.ConvertToIntPtr(true);
    }

    /// <summary>
    /// The value is popped before the target because it was pushed last. A FieldReference target is
    /// resolved first, and a null instance throws NullReferenceException before any reflection
    /// call.
    /// </summary>
    static void StoreField(DelegateCache cache, ValueBase operand)
    {
        System.Reflection.FieldInfo field;
        ValueBase converted;
        int token = ((Int32Value)operand).Value();
        field = cache.nba(token);
        var value = cache.PopStackValue();
        var instance = (object)null;
        ValueBase target = cache.PopStackValue();
        FieldReference reference;
        reference = target as FieldReference;
        if (reference != null)
        {
            instance = cache.cml(reference).abj();
        }
        else
        {
            instance = target.abj();
        }

        if (instance == null)
        {
            throw new System.NullReferenceException();
        }

        converted = ValueBase.byl(value.abj(), field.FieldType);
        field.SetValue(instance, converted.abj());
        // SetValue on a boxed struct changes only the box. Writing the box back into the reference
        // makes the change visible in the original slot.
        if (reference != null && instance != null && instance.GetType().IsValueType)
        {
            cache.cml(reference, ValueBase.byl(instance, null));
        }
    }

    /// <summary>
    /// Narrows to sbyte with optional overflow checking, then pushes the result sign-extended in an
    /// Int32Value. For example, an unchecked 200 becomes -56, while a checked 200 throws
    /// OverflowException.
    /// </summary>
    void StoreSignedByte(bool isChecked)
    {
        ValueBase value = this.PopStackValue();
        int kind = value.byl();
        sbyte result;
        switch (kind)
        {
        case 1:
            if (isChecked)
            {
                result = checked((sbyte)((Int32Value)value).Value());
            }
            else
            {
                result = (sbyte)((Int32Value)value).Value();
            }

            break;
        case 13:
            if (isChecked)
            {
                result = checked((sbyte)((LongVariant)value).GetLong());
            }
            else
            {
                result = (sbyte)((LongVariant)value).GetLong();
            }

            break;
        case 19:
            if (isChecked)
            {
                result = checked((sbyte)System.Convert.ToUInt64(((EnumSetting)value).abi()));
            }
            else
            {
                result = (sbyte)System.Convert.ToUInt64(((EnumSetting)value).abi());
            }

            break;
        case 8:
            if (isChecked)
            {
                result = checked((sbyte)((DoubleValueNode)value).NumberValue());
            }
            else
            {
                result = (sbyte)((DoubleValueNode)value).NumberValue();
            }

            break;
        case 0:
            if (System.IntPtr.Size == 4)
            {
                if (isChecked)
                {
                    result = checked((sbyte)(int)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
                }
                else
                {
                    result = (sbyte)(int)(System.IntPtr)((IntPtrValue)value).GetNativeValue();
                }
            }
            else if (isChecked)
            {
                result = checked((sbyte)(long)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
            }
            else
            {
                result = (sbyte)(long)(System.IntPtr)((IntPtrValue)value).GetNativeValue();
            }

            break;
        default:
            throw new System.InvalidOperationException();
        }

        var wrapper = new Int32Value();
        wrapper.Value(result);
        this.PushOperand(wrapper);
    }

    static void ExecuteBitOp(DelegateCache cache, ValueBase operand)
    {
        cache.cnh(false);
    }

    /// <summary>
    /// Emits the shortest ldc.i4 form for the value. The values -1 to 8 have dedicated opcodes.
    /// Other values from -128 to 127 use the one-byte Ldc_I4_S form, so 100 emits Ldc_I4_S 100 and
    /// 200 emits Ldc_I4 200.
    /// </summary>
    static void EmitLoadInt32(System.Reflection.Emit.ILGenerator generator, int value)
    {
        switch (value)
        {
        case -1:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_M1);
            return;
        case 0:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_0);
            return;
        case 1:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_1);
            return;
        case 2:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_2);
            return;
        case 3:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_3);
            return;
        case 4:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_4);
            return;
        case 5:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_5);
            return;
        case 6:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_6);
            return;
        case 7:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_7);
            return;
        case 8:
            generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_8);
            return;
        default:
            if (value > -129 & value < 128)
            {
                generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4_S, (sbyte)value);
            }
            else
            {
                generator.Emit(System.Reflection.Emit.OpCodes.Ldc_I4, value);
            }

            break;
        }
    }

    static void PushDoubleType2(DelegateCache cache, ValueBase operand)
    {
        cache.cnj(typeof(double));
    }

    static void BranchToUnsigned(DelegateCache cache, ValueBase operand)
    {
        uint offset = ((BranchTarget)operand).gbt();
        cache.cml(offset);
    }

    void ReserveCallState()
    {
    }

    static void PushTrue2(DelegateCache cache, ValueBase operand)
    {
        cache.cnp(true);
    }

    static void PushSByteArgument(DelegateCache cache, ValueBase operand)
    {
        cache.cml(typeof(sbyte));
    }

    /// <summary>
    /// Narrows to short with the same kind dispatch as StoreSignedByte and pushes the result
    /// sign-extended to 32 bits. For example, an unchecked 40000 becomes -25536, and a checked
    /// 40000 throws.
    /// </summary>
    void ConvertToInt16(bool isChecked)
    {
        ValueBase value = this.PopStackValue();
        int kind = value.byl();
        short result;
        switch (kind)
        {
        case 1:
            if (isChecked)
            {
                result = checked((short)((Int32Value)value).Value());
            }
            else
            {
                result = (short)((Int32Value)value).Value();
            }

            break;
        case 13:
            if (isChecked)
            {
                result = checked((short)((LongVariant)value).GetLong());
            }
            else
            {
                result = (short)((LongVariant)value).GetLong();
            }

            break;
        case 19:
            if (isChecked)
            {
                result = checked((short)System.Convert.ToUInt64(((EnumSetting)value).abi()));
            }
            else
            {
                result = (short)System.Convert.ToUInt64(((EnumSetting)value).abi());
            }

            break;
        case 8:
            if (isChecked)
            {
                result = checked((short)((DoubleValueNode)value).NumberValue());
            }
            else
            {
                result = (short)((DoubleValueNode)value).NumberValue();
            }

            break;
        case 0:
            if (System.IntPtr.Size == 4)
            {
                if (isChecked)
                {
                    result = checked((short)(int)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
                }
                else
                {
                    result = (short)(int)(System.IntPtr)((IntPtrValue)value).GetNativeValue();
                }
            }
            else if (isChecked)
            {
                result = checked((short)(long)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
            }
            else
            {
                result = (short)(long)(System.IntPtr)((IntPtrValue)value).GetNativeValue();
            }

            break;
        default:
            throw new System.InvalidOperationException();
        }

        var wrapper = new Int32Value();
        wrapper.Value(result);
        this.PushOperand(wrapper);
    }

    /// <summary>
    /// Rebuilds tryFrames for either a thrown exception or, when exception is null, a transfer to
    /// offset. A thrown exception clears the frames and sets inTryBlock. A transfer keeps the
    /// existing frames and first pushes its destination offset. Each clause covering
    /// instructionOffset may then push more frames, and EndFinallyBlock pops and acts on them.
    /// </summary>
    void DispatchException(object exception, uint offset)
    {
        bool hasException = exception != null;
        currentException = exception;
        if (hasException)
        {
            tryFrames.Clear();
        }

        inTryBlock = hasException;
        if (!hasException)
        {
            tryFrames.Push(new DelegateCache.SavedState(offset));
        }

        foreach (Metrics clause in handlers)
        {
            if (IsInRange(instructionOffset, clause.GetHeight(), clause.GetOffsetX()))
            {
                switch (clause.GetSecondIndex())
                {
                // For a transfer, kind 2 clauses are skipped when the destination lies inside the
                // same range, so frames are pushed only for ranges actually being left. Kinds 1
                // and 4 are considered only while an exception is being dispatched.
                case 2:
                    if (!hasException && IsInRange(offset, clause.GetHeight(), clause.GetOffsetX()))
                    {
                        continue;
                    }

                    tryFrames.Push(new DelegateCache.SavedState(clause.GetWidth()));

                    break;
                case 1:
                    if (!hasException)
                    {
                        continue;
                    }

                    tryFrames.Push(new DelegateCache.SavedState(clause.GetWidth()));

                    break;
                case 4:
                    if (!hasException)
                    {
                        continue;
                    }

                    tryFrames.Push(new DelegateCache.SavedState(clause.GetOffsetY(), exception));

                    break;
                // Kind 0 matches when the exception type equals the clause's type or derives from
                // it. A match pushes the handler offset with the exception and clears inTryBlock.
                // Later clauses are still scanned, so one dispatch can push several frames.
                case 0:

                    if (hasException)
                    {
                        var exceptionType = exception.GetType();
                        var catchType = this.cml(clause.GetFirstIndex(), true);
                        if (exceptionType == catchType || exceptionType.IsSubclassOf(catchType))
                        {
                            tryFrames.Push(new DelegateCache.SavedState(clause.GetWidth(), exception));
                            inTryBlock = false;
                        }
                    }

                    break;
                }
            }
        }

        this.EndFinallyBlock();
    }

    /// <summary>
    /// Pushes the value unchanged when cml accepts it for the resolved type, and otherwise throws
    /// InvalidCastException. CastOrNull is the variant that pushes a ValueNode instead.
    /// </summary>
    static void CastToTypeChecked(DelegateCache cache, ValueBase operand)
    {
        int token = ((Int32Value)operand).Value();
        System.Type type = cache.cml(token, true);
        ValueBase value = cache.PopStackValue();
        if (cache.cml(value, type))
        {
            cache.PushOperand(value);
        }
        else
        {
            throw new System.InvalidCastException();
        }
    }

    static void BreakIntoDebugger(DelegateCache cache, ValueBase operand)
    {
        System.Diagnostics.Debugger.Break();
    }

    static void ExecuteReturn(DelegateCache cache, ValueBase operand)
    {
        cache.SetFinished();
    }

    /// <summary>
    /// Wraps the caller's raw argument array as ValueBase entries, typed by the signature. For
    /// parameters of type object or a nullable type, the declared type is kept. Otherwise the
    /// runtime type of a non-null value is used, so the wrapper reflects the actual object. values
    /// must have at least as many entries as the signature.
    /// </summary>
    ValueBase[] BuildArguments(object[] values)
    {
        System.Type parameterType;
        ValueBase[] result;
        int index;
        System.Type valueType;
        int byRefIndex;
        object value;
        RetryOptions[] entries = currentSignature.GetEntries();
        var count = entries.Length;
        result = new ValueBase[count];
        for (index = 0; index < count; index++)
        {
            value = values[index];
            parameterType = this.cml(entries[index].GetRetryCount(), false);
            valueType = null;
            System.Type elementType = TypeHelper.GetElementTypeUnlessArray(parameterType);
            if (elementType == TypeHelper.ObjectType || TypeHelper.IsNullableType(elementType))
            {
                valueType = parameterType;
            }
            else
            {
                valueType = value != null ? value.GetType() : parameterType;
            }

            // An incompatible value is rejected only for by-ref parameters whose element type also
            // cannot accept it. Other mismatches pass through to ValueBase.byl unchanged.
            if (value != null && !parameterType.IsAssignableFrom(valueType))
            {
                if (parameterType.IsByRef && !parameterType.GetElementType().IsAssignableFrom(valueType))
                {
                    throw new System.ArgumentException(string.Format(StringTable2.fmp(1901581627), (object)valueType, (object)parameterType));
                }
            }

            result[index] = ValueBase.byl(value, valueType);
        }

        // When IsFlagTwoSet is false and the count token resolves to a value type, the first
        // argument is wrapped in a ValueCopy. Entries marked enabled in the signature are wrapped
        // the same way in the loop below.
        if (!currentSignature.IsFlagTwoSet() && this.cml(currentSignature.GetCount(), false).IsValueType)
        {
            var thisCopy = new ValueCopy();
            thisCopy.Target2(result[0]);
            result[0] = thisCopy;
        }

        for (byRefIndex = 0; byRefIndex < count; byRefIndex++)
        {
            if (entries[byRefIndex].GetEnabled())
            {
                var copy = new ValueCopy();
                copy.Target2(result[byRefIndex]);
                result[byRefIndex] = copy;
            }
        }

        return result;
    }

    static void ConvertToUnsignedChecked(DelegateCache cache, ValueBase operand)
    {
        cache.ConvertToUInt32(true);
    }

    /// <summary>
    /// Pops right then left and branches when ValuesEqual reports them different. Equal values fall
    /// through to the next instruction.
    /// </summary>
    static void BranchIfNotEqual(DelegateCache cache, ValueBase operand)
    {
        var right = cache.PopStackValue();
        BranchTarget target;
        if (!ValuesEqual(cache.PopStackValue(), right))
        {
            target = (BranchTarget)operand;
            uint offset = target.gbt();
            cache.cml(offset);
        }
    }

    /// <summary>
    /// The shift amount is on top of the stack, so it is popped before the value being shifted.
    /// </summary>
    void ExecuteShiftOperation(bool isUnsigned)
    {
        ValueBase shift = this.PopStackValue();
        ValueBase value = this.PopStackValue();
        this.PushOperand(ShiftValues(value, shift, isUnsigned));
    }

    /// <summary>
    /// The operand token packs two flags above a 30-bit index. Bit 31 selects InvokeMethodBody and
    /// bit 30 is passed as its flag. For example, 0x80000005 calls InvokeMethodBody with index 5
    /// and the flag false. Without bit 31, the index names a call site run through
    /// ExecuteCallInstruction.
    /// </summary>
    static void ResolveTokenHandle(DelegateCache cache, ValueBase operand)
    {
        int token = ((Int32Value)operand).Value();
        bool isMethodBody = (token & int.MinValue) != 0;
        bool flag = (token & 1073741824) != 0;
        token &= 1073741823;
        if (isMethodBody)
        {
            cache.InvokeMethodBody(token, null, null, flag);
        }
        else
        {
            var site = (CallSite)cache.nbc(token).GetSource();
            cache.ExecuteCallInstruction(site);
        }
    }

    static void PushValue2(DelegateCache cache, ValueBase operand)
    {
        cache.BeginTry(operand);
    }

    /// <summary>
    /// Routes a branch through DispatchException with a null exception. Frames for the clauses
    /// being left are then processed before control reaches the target offset.
    /// </summary>
    static void BranchToOffset(DelegateCache cache, ValueBase operand)
    {
        uint offset = ((BranchTarget)operand).gbt();
        cache.DispatchException(null, offset);
    }

    void PushInt32(int value)
    {
        this.PushOperand(new Int32Value(value));
    }

    static void PushTypeToken(DelegateCache cache, ValueBase operand)
    {
        int token = ((Int32Value)operand).Value();
        System.Type type = cache.cml(token, true);
        cache.cml(type);
    }

    static void PushSByteTypeValue(DelegateCache cache, ValueBase operand)
    {
        cache.cnj(typeof(sbyte));
    }

    static void PushOperand(DelegateCache cache, ValueBase operand)
    {
        cache.PushOperand(operand);
    }

    /// <summary>
    /// Pushes the value when cml accepts it for the resolved type. Otherwise it pushes an empty
    /// ValueNode instead of throwing, unlike CastToTypeChecked.
    /// </summary>
    static void CastOrNull(DelegateCache cache, ValueBase operand)
    {
        int token = ((Int32Value)operand).Value();
        System.Type type = cache.cml(token, true);
        var value = cache.PopStackValue();
        if (cache.cml(value, type))
        {
            cache.PushOperand(value);
        }
        else
        {
            cache.PushOperand(new ValueNode());
        }
    }

    static void ExecuteReturnChecked(DelegateCache cache, ValueBase operand)
    {
        cache.cnh(true);
    }

    /// <summary>
    /// Resolves a generic method by name on the declaring type. Static or instance binding comes
    /// from IsDirectory, and the entry's type references are used as type arguments. Among the
    /// candidates MatchGenericSignature accepts, the one with the highest score wins, and only the
    /// first candidate with a given score is kept. No match throws.
    /// </summary>
    System.Reflection.MethodBase ResolveMethodBase(ArchiveEntryInfo entry)
    {
        System.Type[] typeArguments;
        int index;
        PropertyBag[] typeReferences;
        System.Reflection.MethodInfo bestMatch;
        var declaringType = this.cml(entry.GetPrimary().GetCount(), false);
        PropertyBag typeReference;
        int bestScore;
        System.Reflection.BindingFlags flags = BindingFlagsFor(entry.IsDirectory());
        typeArguments = null;
        typeReferences = entry.GetSecondary();
        if (typeReferences != null)
        {
            typeArguments = new System.Type[typeReferences.Length];
            for (index = 0; index < typeArguments.Length; index++)
            {
                typeReference = typeReferences[index];
                if (typeReference != null)
                {
                    typeArguments[index] = this.cml(typeReference.GetCount(), true);
                }
            }
        }

        var members = declaringType.GetMember(entry.GetName(), System.Reflection.MemberTypes.Method, flags);
        bestMatch = null;
        bestScore = -1;
        foreach (System.Reflection.MethodInfo candidate in members)
        {
            int score;
            if (this.MatchGenericSignature(candidate, entry, typeArguments, out score))
            {
                if (score > bestScore)
                {
                    bestMatch = candidate;
                    bestScore = score;
                }
            }
        }

        if (bestMatch == null)
        {
            throw new System.Exception(string.Format(StringTable2.fmp(1901580848), (object)declaringType.Name, (object)entry.GetName()));
        }

        return bestMatch.MakeGenericMethod(typeArguments);
    }

    static void ReturnWithCount(DelegateCache cache, ValueBase operand)
    {
        cache.PushOperand(0);
    }

    void ReadEmptyOperand(StreamBinaryReader reader)
    {
    }

    /// <summary>
    /// Creates one slot per local entry in the signature, each holding ValueBase.byl(null, type)
    /// for its resolved type.
    /// </summary>
    ValueBase[] BuildLocalValues()
    {
        SequenceCounter[] rules = currentSignature.GetRules();
        int count = rules.Length;
        ValueBase[] locals = new ValueBase[count];
        for (int i = 0; i < count; i++)
        {
            locals[i] = ValueBase.byl(null, this.cml(rules[i].Value(), false));
        }

        return locals;
    }

    /// <summary>
    /// Signed mode uses long division, so a zero divisor throws DivideByZeroException and
    /// long.MinValue / -1 throws OverflowException. Unsigned mode reinterprets both operands as
    /// ulong. For example, -2 / 2 gives 9223372036854775807.
    /// </summary>
    static ValueBase DivideValues(ValueBase left, ValueBase right, bool isUnsigned)
    {
        long divisor;
        if (!isUnsigned)
        {
            long dividend = ((LongVariant)left).GetLong();
            divisor = ((LongVariant)right).GetLong();
            return new LongVariant(dividend / divisor);
        }

        long unsignedDividend = ((LongVariant)left).GetLong();
        ulong unsignedDivisor = (ulong)((LongVariant)right).GetLong();
        return new LongVariant((long)((ulong)unsignedDividend / unsignedDivisor));
    }

    static void ThrowNotImplemented(DelegateCache cache, ValueBase operand)
    {
        throw new System.NotSupportedException(StringTable2.fmp(1901581595));
    }

    static void PushSingleType(DelegateCache cache, ValueBase operand)
    {
        cache.cnf(typeof(float));
    }

    /// <summary>
    /// The stack order is array, index, value, so the three are popped in reverse. short, ushort
    /// and char arrays are converted and stored directly through typed casts. Enum element types go
    /// through the general StoreArrayElement with their own type.
    /// </summary>
    static void StoreArrayElement(DelegateCache cache, ValueBase operand)
    {
        var value = cache.PopStackValue().abj();
        long index = cache.PopIndex();
        System.Array array = (System.Array)cache.PopStackValue().abj();
        System.Type elementType = array.GetType().GetElementType();
        if (elementType == typeof(short))
        {
            ValueBase shortValue = ValueBase.byl(value, typeof(short));
            ((short[])array)[index] = (short)shortValue.abj();
        }
        else if (elementType == typeof(ushort))
        {
            ValueBase ushortValue = ValueBase.byl(value, typeof(ushort));
            ((ushort[])array)[index] = (ushort)ushortValue.abj();
        }
        else if (elementType == typeof(char))
        {
            ValueBase charValue = ValueBase.byl(value, typeof(char));
            ((char[])array)[index] = (char)charValue.abj();
        }
        else if (elementType.IsEnum)
        {
            cache.StoreArrayElement(elementType, value, index, array);
        }
        else
        {
            cache.StoreArrayElement(typeof(short), value, index, array);
        }
    }

    /// <summary>
    /// Int32 values keep Int32 results and LongVariant values keep long results. An enum shift
    /// amount is converted to Int32, and an enum value becomes long or int depending on its
    /// underlying type, before the call recurses. C# masks the shift count, so an int shifted right
    /// by 33 moves by 1. Combinations not covered throw InvalidOperationException.
    /// </summary>
    static ValueBase ShiftValues(ValueBase value, ValueBase shift, bool isUnsigned)
    {
        System.Type underlyingType;
        if (value.byl() == 1)
        {
            if (shift.byl() == 1)
            {
                int amount;
                if (!isUnsigned)
                {
                    int signedValue = ((Int32Value)value).Value();
                    amount = ((Int32Value)shift).Value();
                    return new Int32Value(signedValue >> amount);
                }
                else
                {
                    int unsignedValue = ((Int32Value)value).Value();
                    int unsignedAmount = ((Int32Value)shift).Value();
                    return new Int32Value((int)((uint)unsignedValue >> unsignedAmount));
                }
            }
            else if (shift.byl() == 19)
            {
                return ShiftValues(value, new Int32Value(System.Convert.ToInt32(shift.abj())), isUnsigned);
            }
        }

        if (value.byl() == 13)
        {
            if (shift.byl() == 1)
            {
                int amount;
                if (!isUnsigned)
                {
                    long signedValue = ((LongVariant)value).GetLong();
                    amount = ((Int32Value)shift).Value();
                    return new LongVariant(signedValue >> amount);
                }
                else
                {
                    long unsignedValue = ((LongVariant)value).GetLong();
                    int unsignedAmount = ((Int32Value)shift).Value();
                    return new LongVariant((long)((ulong)unsignedValue >> unsignedAmount));
                }
            }
            else if (shift.byl() == 19)
            {
                return ShiftValues(value, new Int32Value(System.Convert.ToInt32(shift.abj())), isUnsigned);
            }
        }

        if (value.byl() == 19)
        {
            underlyingType = System.Enum.GetUnderlyingType(value.abj().GetType());
            if (underlyingType == typeof(long) || underlyingType == typeof(ulong))
            {
                return ShiftValues(new LongVariant(System.Convert.ToInt64(value.abj())), shift, isUnsigned);
            }
            else
            {
                return ShiftValues(new Int32Value(System.Convert.ToInt32(value.abj())), shift, isUnsigned);
            }
        }

        throw new System.InvalidOperationException();
    }

    /// <summary>
    /// Narrows to uint with optional overflow checking, then pushes the bits reinterpreted as int.
    /// For example, an unchecked -1 gives 4294967295, which is pushed as -1. Kind 20 is read
    /// through IdValue as a UIntPtr, and its 64-bit checked branch throws for values above
    /// uint.MaxValue.
    /// </summary>
    void ConvertToUInt32(bool isChecked)
    {
        ValueBase value = this.PopStackValue();
        int kind = value.byl();
        uint result;
        switch (kind)
        {
        case 1:
            if (isChecked)
            {
                result = checked((uint)((Int32Value)value).Value());
            }
            else
            {
                result = (uint)((Int32Value)value).Value();
            }

            break;
        case 13:
            if (isChecked)
            {
                result = checked((uint)((LongVariant)value).GetLong());
            }
            else
            {
                result = (uint)((LongVariant)value).GetLong();
            }

            break;
        case 19:
            if (isChecked)
            {
                result = checked((uint)System.Convert.ToUInt64(((EnumSetting)value).abi()));
            }
            else
            {
                result = (uint)System.Convert.ToUInt64(((EnumSetting)value).abi());
            }

            break;
        case 8:
            if (isChecked)
            {
                result = checked((uint)((DoubleValueNode)value).NumberValue());
            }
            else
            {
                result = (uint)((DoubleValueNode)value).NumberValue();
            }

            break;
        case 0:
            if (System.IntPtr.Size == 4)
            {
                if (isChecked)
                {
                    result = checked((uint)(int)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
                }
                else
                {
                    result = (uint)(int)(System.IntPtr)((IntPtrValue)value).GetNativeValue();
                }
            }
            else if (isChecked)
            {
                result = checked((uint)(ulong)(long)(System.IntPtr)((IntPtrValue)value).GetNativeValue());
            }
            else
            {
                result = (uint)(long)(System.IntPtr)((IntPtrValue)value).GetNativeValue();
            }

            break;
        case 20:
            if (System.UIntPtr.Size == 4)
            {
                if (isChecked)
                {
                    result = (uint)(System.UIntPtr)((IdValue)value).Id();
                }
                else
                {
                    result = (uint)(System.UIntPtr)((IdValue)value).Id();
                }
            }
            else if (isChecked)
            {
                result = checked((uint)(ulong)(System.UIntPtr)((IdValue)value).Id());
            }
            else
            {
                result = (uint)(ulong)(System.UIntPtr)((IdValue)value).Id();
            }

            break;
        default:
            throw new System.InvalidOperationException();
        }

        this.PushOperand(new Int32Value((int)result));
    }

    static void ConvertWithFlags(DelegateCache cache, ValueBase operand)
    {
        cache.ApplyArithmetic(true, false);
    }

    /// <summary>
    /// Passes the stream, name and arguments to InvokeWithStream, with null for its three remaining
    /// parameters.
    /// </summary>
    public object ExecuteMethod(System.IO.Stream stream, string name, object[] arguments)
    {
        return this.InvokeWithStream(stream, name, arguments, null, null, null);
    }
}
