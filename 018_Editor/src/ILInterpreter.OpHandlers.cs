using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.InteropServices;

internal sealed partial class ILInterpreter
{
    private void LoadMethod(Stream stream, long offset, string lengthText)
    {
        int signature = GetSignature();
        XorStream xorStream = new XorStream(stream, signature);
        beo = new ByteStreamReader(xorStream);
        // A length given as text replaces the offset passed in.
        if (lengthText != null)
        {
            offset = ReadLengthFromString(lengthText);
        }

        SeekableStreamBase source = beo.GetSource();
        // The seek and the four reads must run as one unit under the source lock. They follow the
        // stream layout: call context, body, exception handlers, then the byte array.
        lock (source)
        {
            source.Seek2(offset, 0);
            ApplyCallContext(beo);
            bfp = SerializeBody(beo);
            ber = ReadExceptionHandlers(beo);
            bfa = ReadByteArray(beo);
        }

        SetBranchTarget();
    }

    private static void OpConvertToUInt16Checked(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ConvertToUInt16(true);
    }

    private static void OpCompare(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteCompare(true, false);
    }

    private static void OpApplyBinary(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecApplyBinary(false);
    }

    private static void OpNop(ILInterpreter interpreter, ValueWrapper operand)
    {
    }

    private static RecordBuffer BuildRecordFromStack(ILInterpreter interpreter)
    {
        // Values come off in reverse order of pushing. The top must be a long (code 26), then an
        // object (code 8), then an int (code 1). Any other code throws InvalidOperationException.
        ValueWrapper obj = interpreter.PopValue();
        ValueWrapper q1 = interpreter.PopValue();
        ValueWrapper obj2 = interpreter.PopValue();
        if (obj.GetTypeCode() != 26)
        {
            throw new InvalidOperationException();
        }

        long ticks = ((LongValue)obj).GetLongValue();
        if (q1.GetTypeCode() != 8)
        {
            throw new InvalidOperationException();
        }

        byte[] data = KeyDerivation2.ToBytes(((ObjectValue)q1).GetStoredValue());
        if (obj2.GetTypeCode() != 1)
        {
            throw new InvalidOperationException();
        }

        int position = ((IntValue)obj2).GetValue2();
        RecordBuffer record = new RecordBuffer();
        record.SetPosition(position);
        record.SetData(data);
        record.SetTimestamp(ticks);
        return record;
    }

    private static void OpConvertToUIntPtrChecked(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteConvertToUIntPtr(true);
    }

    private void ConvertToUInt32(bool checkOverflow)
    {
        ValueWrapper q2 = PopValue();
        uint num;
        switch (q2.GetTypeCode())
        {
            case 1:
                // The unsigned result is pushed as the same 32 bits in an int. For example,
                // 4294967295 is pushed as -1. The checked form throws OverflowException for
                // negative inputs.
                num = (checkOverflow ? checked((uint)((IntValue)q2).GetValue2()) : ((uint)((IntValue)q2).GetValue2()));
                break;
            case 26:
                num = (checkOverflow ? checked((uint)((LongValue)q2).GetLongValue()) : ((uint)((LongValue)q2).GetLongValue()));
                break;
            case 13:
                num = (checkOverflow ? checked((uint)Convert.ToUInt64((object)((EnumPropertyValue)q2).GetEnumValue())) : ((uint)Convert.ToUInt64((object)((EnumPropertyValue)q2).GetEnumValue())));
                break;
            case 20:
                num = (checkOverflow ? checked((uint)((DoubleValue)q2).GetNumber()) : ((uint)((DoubleValue)q2).GetNumber()));
                break;
            default:
                throw new InvalidOperationException();
        }

        Push(new IntValue((int)num));
    }

    private static void OpLoadLocalShort(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteLocalLoad((int)((ByteValue)operand).GetByteValue());
    }

    private static void OpTypeOfInt16(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteTypeOf(typeof(short));
    }

    private static void OpConvertToUIntPtr(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteConvertToUIntPtr(false);
    }

    private void ConvertToInt32(bool checkOverflow)
    {
        ValueWrapper q2 = PopValue();
        int num;
        switch (q2.GetTypeCode())
        {
            case 1:
                // An int is returned unchanged whether or not overflow checking is requested.
                num = (checkOverflow ? ((IntValue)q2).GetValue2() : ((IntValue)q2).GetValue2());
                break;
            case 26:
                num = (checkOverflow ? checked((int)((LongValue)q2).GetLongValue()) : ((int)((LongValue)q2).GetLongValue()));
                break;
            case 13:
                num = (checkOverflow ? checked((int)Convert.ToUInt64((object)((EnumPropertyValue)q2).GetEnumValue())) : ((int)Convert.ToUInt64((object)((EnumPropertyValue)q2).GetEnumValue())));
                break;
            case 20:
                num = (checkOverflow ? checked((int)((DoubleValue)q2).GetNumber()) : ((int)((DoubleValue)q2).GetNumber()));
                break;
            default:
                throw new InvalidOperationException();
        }

        IntValue result = new IntValue();
        result.SetValue(num);
        Push(result);
    }

    private static void OpNotSupported(ILInterpreter interpreter, ValueWrapper operand)
    {
        throw new NotSupportedException(StringResolver.GetString(-1069081835));
    }

    private static void OpConvertToUInt64(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteConvertToUInt64Checked(false);
    }

    private static void OpBranchIfNotEqual(ILInterpreter interpreter, ValueWrapper operand)
    {
        // The second operand is popped first, so the comparison sees the operands in the order
        // they were pushed.
        ValueWrapper q2 = interpreter.PopValue();
        if (!CompareValues(interpreter.PopValue(), q2))
        {
            uint target = ((UnsignedValue)operand).GetValue4();
            interpreter.SetPendingOffset(target);
        }
    }

    [DebuggerNonUserCode]
    private MethodBase ResolveMethod(int token)
    {
        StyleState2 entry = ReadTokenEntry(token);
        MethodBase methodBase = LookupMethod(token, entry);
        CheckSecurityTransparency(methodBase);
        return methodBase;
    }

    private static BindingFlags GetBindingFlags(bool isStatic)
    {
        // Non-public members are always included. Only static versus instance varies.
        BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.NonPublic;
        bindingFlags = ((!isStatic) ? (bindingFlags | BindingFlags.Instance) : (bindingFlags | BindingFlags.Static));
        return bindingFlags;
    }

    private static void OpEndFinally(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.EndFinally();
    }

    private void InvokeNestedMethod(int offset, Type[] typeArguments, Type[] methodArguments, bool isVirtualCall)
    {
        beo.GetSource().Seek2(offset, 0);
        ApplyCallContext(beo);
        SegmentState segment = SerializeBody(beo);
        CheckAccess(segment);
        int num = segment.GetValues().Length;
        object[] array = new object[num];
        ValueWrapper[] array2 = new ValueWrapper[num];
        // When bfi is set on a virtual call, the method is looked up on bfi by name. The parameter
        // types exclude the receiver (num2 = 1 for instance bodies). bfi is cleared so that it
        // applies to one call only. If no match is found, the call falls through to the
        // interpreted body.
        if (bfi != null && isVirtualCall)
        {
            int num2 = ((!segment.HasFlagEight()) ? 1 : 0);
            Type[] array3 = new Type[num - num2];
            for (int num3 = num - 1; num3 >= num2; num3--)
            {
                array3[num3 - num2] = ResolveType(segment.GetValues()[num3].GetCount(), true);
            }

            MethodInfo method = bfi.GetMethod(segment.GetText(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.GetProperty | BindingFlags.SetProperty, null, array3, null);
            bfi = null;
            if (method != null)
            {
                InvokeMethod(method, true);
                return;
            }
        }

        // Arguments are popped from the last to the first, because the last argument sits on top
        // of the stack. The originals are kept in array2 so that the finally block can write
        // by-ref results back to them.
        for (int num4 = num - 1; num4 >= 0; num4--)
        {
            ValueWrapper obj = PopValue();
            array2[num4] = obj;
            ValueBase reference = obj as ValueBase;
            if (reference != null)
            {
                obj = Dereference(reference);
            }

            // A value that carries its own type is first re-wrapped under that type. It is then
            // converted to the declared parameter type.
            if (obj.GetValueType() != null)
            {
                obj = ValueWrapper.Wrap(null, obj.GetValueType()).Merge(obj);
            }

            ValueWrapper q2 = ValueWrapper.Wrap(null, ResolveType(segment.GetValues()[num4].GetCount(), true)).Merge(obj);
            array[num4] = q2.GetValue5();
            // Only an instance receiver on a virtual call is checked for null. Static bodies and
            // non-virtual calls pass null through.
            if (num4 == 0 && isVirtualCall && !segment.HasFlagEight() && array[num4] == null)
            {
                throw new NullReferenceException();
            }
        }

        ILInterpreter nested = new ILInterpreter(bfl);
        object[] array4 = new object[1] { bes.Assembly };
        object obj2;
        try
        {
            obj2 = nested.RunMethodBody(bff, offset, array, typeArguments, methodArguments, array4);
        }
        finally
        {
            // Slot 0 is written back last when the body has an instance receiver. With num = 3,
            // the write-back order is 1, 2, 0, so the by-ref arguments are stored before the
            // receiver is.
            bool num5 = !segment.HasFlagEight();
            for (int num6 = 0; num6 < num; num6++)
            {
                int num7;
                if (num5)
                {
                    num7 = num6 + 1;
                    if (num7 == num)
                    {
                        num7 = 0;
                    }
                }
                else
                {
                    num7 = num6;
                }

                ValueBase qy2 = array2[num7] as ValueBase;
                if (qy2 != null)
                {
                    ExecuteStore(qy2, ValueWrapper.Wrap(array[num7], null));
                }
            }
        }

        // A result is pushed only when the body's return type differs from ben.
        Type type = nested.ResolveType(nested.bfp.GetIndex(), true);
        if (type != ben)
        {
            Push(ValueWrapper.Wrap(obj2, type));
        }
    }

    private static void OpLoadElementByte(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.LoadArrayElement(typeof(byte));
    }

    private static void OpBreak(ILInterpreter interpreter, ValueWrapper operand)
    {
        Debugger.Break();
    }

    private static BoxDimensions[] ReadExceptionHandlers(ByteStreamReader reader)
    {
        int num = reader.ReadInt16();
        BoxDimensions[] array = new BoxDimensions[num];
        for (int i = 0; i < num; i++)
        {
            array[i] = ReadExceptionHandler(reader);
        }

        return array;
    }

    private static void OpPushOperand(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.Push(operand);
    }

    private static void OpSwitch(ILInterpreter interpreter, ValueWrapper operand)
    {
        ValueWrapper q2 = interpreter.PopValue();
        uint num;
        switch (q2.GetTypeCode())
        {
            case 1:
                num = (uint)((IntValue)q2).GetValue2();
                break;
            case 26:
                num = (uint)((LongValue)q2).GetLongValue();
                break;
            case 13:
                num = (uint)Convert.ToInt64(q2.GetValue5());
                break;
            default:
                throw new InvalidOperationException();
        }

        // A negative index cast to uint becomes very large. For example, -1 becomes 4294967295,
        // which is at least the length, so execution falls through without a branch.
        IntValue[] array = (IntValue[])((ArrayItem)operand).GetElements();
        if (num >= array.Length)
        {
            return;
        }

        uint target = (uint)array[num].GetValue2();
        interpreter.SetPendingOffset(target);
    }

    private static void OpStoreField(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.StoreFieldValue();
    }

    private static void OpLoadElement(ILInterpreter interpreter, ValueWrapper operand)
    {
        int idx = ((IntValue)operand).GetValue2();
        Type type = interpreter.ResolveType(idx, true);
        interpreter.LoadArrayElement(type);
    }

    private static void OpInitObject(ILInterpreter interpreter, ValueWrapper operand)
    {
        int idx = ((IntValue)operand).GetValue2();
        Type type = interpreter.ResolveType(idx, true);
        ValueBase qy2 = (ValueBase)interpreter.PopValue();
        if (type.IsValueType)
        {
            object obj = interpreter.Dereference(qy2).GetValue5();
            // A Nullable is reset by storing an empty ObjectValue typed as that Nullable.
            if (TypeUtilities.IsNullableType(type))
            {
                ObjectValue value = new ObjectValue();
                value.SetValueType(type);
                interpreter.ExecuteStore(qy2, value);
                return;
            }

            // Other value types are reset field by field on the dereferenced object, using the
            // default value of each field type.
            FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
            foreach (FieldInfo fieldInfo in fields)
            {
                fieldInfo.SetValue(obj, CreateDefaultValue(fieldInfo.FieldType));
            }
        }
        else
        {
            // For reference types, the location receives null.
            interpreter.ExecuteStore(qy2, new ObjectValue());
        }
    }

    private static void OpConvertToNativeIntChecked(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ConvertToNativeInt(true);
    }

    private static void OpNegate(ILInterpreter interpreter, ValueWrapper operand)
    {
        ValueWrapper obj = interpreter.PopValue();
        interpreter.Push(interpreter.NegateValue(obj));
    }

    private static void OpPushThree(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.PushInt32(3);
    }

    private static void OpStoreLocalShort(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteLocalStore((int)((ByteValue)operand).GetByteValue());
    }

    private static void EmitLoadInt32(ILGenerator generator, int value)
    {
        switch (value)
        {
            case -1:
                generator.Emit(OpCodes.Ldc_I4_M1);
                break;
            case 0:
                generator.Emit(OpCodes.Ldc_I4_0);
                break;
            case 1:
                generator.Emit(OpCodes.Ldc_I4_1);
                break;
            case 2:
                generator.Emit(OpCodes.Ldc_I4_2);
                break;
            case 3:
                generator.Emit(OpCodes.Ldc_I4_3);
                break;
            case 4:
                generator.Emit(OpCodes.Ldc_I4_4);
                break;
            case 5:
                generator.Emit(OpCodes.Ldc_I4_5);
                break;
            case 6:
                generator.Emit(OpCodes.Ldc_I4_6);
                break;
            case 7:
                generator.Emit(OpCodes.Ldc_I4_7);
                break;
            case 8:
                generator.Emit(OpCodes.Ldc_I4_8);
                break;
            default:
                // Values from -128 to 127 fit the short form.
                if (value > -129 && value < 128)
                {
                    generator.Emit(OpCodes.Ldc_I4_S, (sbyte)value);
                }
                else
                {
                    generator.Emit(OpCodes.Ldc_I4, value);
                }

                break;
        }
    }

    private static void OpTypeOfObject(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteTypeOf(TypeUtilities.ObjectType);
    }

    private static void OpNotSupported2(ILInterpreter interpreter, ValueWrapper operand)
    {
        throw new NotSupportedException(StringResolver.GetString(-1069084316));
    }

    private static void OpConvertUnsignedToUInt16Checked(ILInterpreter interpreter, ValueWrapper operand)
    {
        ValueWrapper q2 = interpreter.PopValue();
        ushort num;
        switch (q2.GetTypeCode())
        {
            case 1:
                // This conversion is always checked, with the source treated as unsigned. For
                // example, -1 throws, while 65535 passes.
                num = checked((ushort)unchecked((uint)((IntValue)q2).GetValue2()));
                break;
            case 26:
                num = checked((ushort)unchecked((ulong)((LongValue)q2).GetLongValue()));
                break;
            case 13:
                num = checked((ushort)Convert.ToUInt64((object)((EnumPropertyValue)q2).GetEnumValue()));
                break;
            case 20:
                num = checked((ushort)((DoubleValue)q2).GetNumber());
                break;
            default:
                throw new InvalidOperationException();
        }

        interpreter.Push(new IntValue((int)num));
    }

    private FieldInfo LookupField(int token, StyleState2 entry, ref bool cacheable)
    {
        // Fields resolved from a kind-1 token are never cached.
        if (entry.GetKind() == 1)
        {
            cacheable = false;
            return bes.ResolveField(entry.GetToken());
        }

        FormatState obj = (FormatState)entry.GetData();
        Type type = ResolveType(obj.GetTarget().GetToken(), false);
        // Fields of generic declaring types are not cached, because the closed type varies per
        // call.
        if (type.IsGenericType)
        {
            cacheable = false;
        }

        BindingFlags bindingAttr = GetBindingFlags(obj.IsEnabled());
        return type.GetField(obj.GetLabel(), bindingAttr);
    }

    private static void OpStoreField2(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.StoreFieldValue();
    }

    private static void EmitUnboxOrCast(ILGenerator generator, Type type)
    {
        // Generic parameters also use unbox.any, because they may be value types at run time.
        if (type.IsValueType || TypeUtilities.GetRootElementType(type).IsGenericParameter)
        {
            generator.Emit(OpCodes.Unbox_Any, type);
        }
        else
        {
            EmitCastClass(generator, type);
        }
    }

    private static Exception CreateFieldAccessException(string fieldName, string typeName)
    {
        return new FieldAccessException(BuildErrorMessage(StringResolver.GetString(-1069081106) + fieldName + StringResolver.GetString(-1069081214), StringResolver.GetString(-1069081190) + typeName + StringResolver.GetString(-1069081214)));
    }

    private void RunLoop()
    {
        RunLoop(false);
    }

    private static void OpStoreLocal(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteLocalStore((int)((UShortValue)operand).GetValue3());
    }

    private static void EmitCastClass(ILGenerator generator, Type type)
    {
        // A cast to object is skipped, because every reference already satisfies it.
        if (!(type == TypeUtilities.ObjectType))
        {
            generator.Emit(OpCodes.Castclass, type);
        }
    }

    private static bool HasByRefParameters(MethodBase method)
    {
        ParameterInfo[] parameters = method.GetParameters();
        foreach (ParameterInfo parameterInfo in parameters)
        {
            if (parameterInfo.ParameterType.IsByRef)
            {
                return true;
            }
        }

        return false;
    }

    private static void OpLoadArgumentAddress(ILInterpreter interpreter, ValueWrapper operand)
    {
        UShortValue index = (UShortValue)operand;
        // The wrapper refers to the argument slot itself, so stores through it update bfo.
        CopyableWrapper wrapper = new CopyableWrapper();
        wrapper.SetWrappedItem(interpreter.bfo[(int)index.GetValue3()]);
        interpreter.Push(wrapper);
    }

    private void EndFinally()
    {
        if (bfc.Count == 0)
        {
            // With no pending branch entries, a finally block that ended during exception handling
            // passes bfg on to HandleException.
            if (bep)
            {
                HandleException(bfg);
            }

            return;
        }

        BranchEntry entry = bfc.Pop();
        // A pending exception is pushed back for its handler. Otherwise the stack is emptied
        // before jumping to the target.
        if (entry.GetPendingException() != null)
        {
            ObjectValue value = new ObjectValue();
            value.SetValue2(entry.GetPendingException());
            Push(value);
        }
        else
        {
            ClearStack();
        }

        SetPendingOffset(entry.GetTarget());
    }

    private static void OpConvertToUInt32Checked(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ConvertToUInt32(true);
    }

    private void ConvertToByte(bool checkOverflow)
    {
        ValueWrapper obj = PopValue();
        byte b;
        switch (obj.GetTypeCode())
        {
            case 1:
                // The checked path reinterprets the value as unsigned first, so -1 becomes
                // 0xFFFFFFFF and overflows. The unchecked path truncates instead: 300 becomes 44.
                b = ((!checkOverflow) ? ((byte)((IntValue)obj).GetValue2()) : checked((byte)unchecked((uint)((IntValue)obj).GetValue2())));
                break;
            case 26:
                b = ((!checkOverflow) ? ((byte)((LongValue)obj).GetLongValue()) : checked((byte)unchecked((ulong)((LongValue)obj).GetLongValue())));
                break;
            case 13:
                b = (checkOverflow ? checked((byte)Convert.ToUInt64((object)((EnumPropertyValue)obj).GetEnumValue())) : ((byte)Convert.ToUInt64((object)((EnumPropertyValue)obj).GetEnumValue())));
                break;
            case 20:
                b = ((!checkOverflow) ? ((byte)((DoubleValue)obj).GetNumber()) : checked((byte)((DoubleValue)obj).GetNumber()));
                break;
            default:
                throw new InvalidOperationException();
        }

        // The byte is zero-extended to an int on the stack.
        Push(new IntValue((int)b));
    }

    private static void OpCheckFinite(ILInterpreter interpreter, ValueWrapper operand)
    {
        DoubleValue value = (DoubleValue)interpreter.PopValue();
        if (double.IsNaN(value.GetNumber()) || double.IsInfinity(value.GetNumber()))
        {
            throw new OverflowException(StringResolver.GetString(-1069084410));
        }

        // The value is pushed back unchanged when it is finite.
        interpreter.Push(value);
    }

    private static void OpStoreStaticFieldOne(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.StoreStaticField(1);
    }

    private static void OpNotSupported3(ILInterpreter interpreter, ValueWrapper operand)
    {
        throw new NotSupportedException(StringResolver.GetString(-1069081248));
    }

    [DebuggerNonUserCode]
    private MethodBase LookupMethod(int token, StyleState2 entry)
    {
        // The whole lookup, including the insert, runs under the bel lock, so two threads cannot
        // add the same token twice.
        lock (bel)
        {
            // cacheable starts true, so the cache is always consulted first. It is cleared only
            // for generic declaring types, whose members are not stored.
            bool cacheable = true;
            MethodBase methodBase;
            object cached;
            if (cacheable && bel.TryGetValue(token, out cached))
            {
                methodBase = (MethodBase)cached;
            }
            else if (entry.GetKind() == 1)
            {
                MethodBase resolved = bes.ResolveMethod(entry.GetToken());
                if (cacheable)
                {
                    bel.Add(token, resolved);
                }

                methodBase = resolved;
            }
            else
            {
                SelectorPart selector = (SelectorPart)entry.GetData();
                if (selector.IsBitOneSet())
                {
                    methodBase = ResolveGenericMethod(selector);
                }
                else
                {
                    Type type = ResolveType(selector.GetPrimary().GetToken(), false);
                    Type returnType = ResolveType(selector.GetFallback().GetToken(), true);
                    Type[] array = new Type[selector.GetItems().Length];
                    for (int i = 0; i < array.Length; i++)
                    {
                        array[i] = ResolveType(selector.GetItems()[i].GetToken(), true);
                    }

                    // A generic declaring type depends on the current type arguments, so its
                    // members are not stored in bel.
                    if (type.IsGenericType)
                    {
                        cacheable = false;
                    }

                    if (selector.GetName() == StringResolver.GetString(-1069081733))
                    {
                        ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, CallingConventions.Any, array, null);
                        // A constructor that cannot be found throws a bare Exception.
                        if (constructor == null)
                        {
                            throw new Exception();
                        }

                        if (cacheable)
                        {
                            bel.Add(token, constructor);
                        }

                        methodBase = constructor;
                    }
                    else
                    {
                        BindingFlags bindingAttr = GetBindingFlags(selector.IsBitTwoSet());
                        MethodInfo methodInfo = null;
                        try
                        {
                            methodInfo = type.GetMethod(selector.GetName(), bindingAttr, null, CallingConventions.Any, array, null);
                        }
                        catch (AmbiguousMatchException)
                        {
                            MethodInfo[] methods = type.GetMethods(bindingAttr);
                            foreach (MethodInfo methodInfo2 in methods)
                            {
                                if (methodInfo2.Name == selector.GetName() && methodInfo2.ReturnType == returnType)
                                {
                                    ParameterInfo[] parameters = methodInfo2.GetParameters();
                                    if (parameters.Length == array.Length)
                                    {
                                        bool flag = false;
                                        for (int j = 0; j < array.Length; j++)
                                        {
                                            if (parameters[j].ParameterType != array[j])
                                            {
                                                flag = true;
                                                break;
                                            }
                                        }

                                        if (!flag)
                                        {
                                            methodInfo = methodInfo2;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (methodInfo == null)
                        {
                            throw new Exception(string.Format(StringResolver.GetString(-1069081737), type.Name, selector.GetName()));
                        }

                        if (cacheable)
                        {
                            bel.Add(token, methodInfo);
                        }

                        methodBase = methodInfo;
                    }
                }
            }

            return methodBase;
        }
    }

    private bool IsInstanceOf(ValueWrapper value, Type targetType)
    {
        object obj = value.GetValue5();
        // A null value counts as an instance of any type here.
        if (obj == null)
        {
            return true;
        }

        Type type = value.GetValueType() ?? obj.GetType();
        if (type == targetType || targetType.IsAssignableFrom(type))
        {
            return true;
        }

        if (!type.IsValueType && !targetType.IsValueType)
        {
            if (Marshal.IsComObject(obj))
            {
                IntPtr intPtr;
                try
                {
                    // A COM object matches if it exposes the interface. The extra reference that
                    // GetComInterfaceForObject adds is released, and any failure of that release
                    // is ignored.
                    intPtr = Marshal.GetComInterfaceForObject(obj, targetType);
                }
                catch (InvalidCastException)
                {
                    intPtr = IntPtr.Zero;
                }

                if (intPtr != IntPtr.Zero)
                {
                    try
                    {
                        Marshal.Release(intPtr);
                    }
                    catch
                    {
                    }

                    return true;
                }
            }
            else if (IsRemoteProxy(obj))
            {
                return true;
            }
        }

        return false;
    }

    private static void OpCompareUnsigned(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteCompareUnsigned(true, false);
    }

    private static void OpCompareBool(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteCompare(false);
    }

    private static void OpCompareEqual(ILInterpreter interpreter, ValueWrapper operand)
    {
        ValueWrapper obj = interpreter.PopValue();
        ValueWrapper q2 = interpreter.PopValue();
        IntValue result = new IntValue();
        // The result is pushed as int 1 or 0.
        result.SetValue(ValuesEqual(q2, obj) ? 1 : 0);
        interpreter.Push(result);
    }

    private static void OpConvertToUInt16(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ConvertToUInt16(false);
    }

    private IntHolder ReadIntHolder(ByteStreamReader reader)
    {
        IntHolder holder = new IntHolder();
        holder.SetValue(reader.ReadInt32());
        return holder;
    }

    private static void OpTailCall(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.MarkTailCall();
    }

    private static void OpConvertToInt32(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ConvertToInt32(false);
    }

    private Type LookupType(int token, StyleState2 entry, ref bool cacheable, bool forLoading)
    {
        if (entry.GetKind() == 1)
        {
            return bes.ResolveType(entry.GetToken());
        }

        StyleNode2 node = (StyleNode2)entry.GetData();
        // This is a generic parameter. It is taken from bem when the end index is set, otherwise
        // from beu, and it is an error if both indexes are -1. Modifiers parsed from the name are
        // applied again afterwards. The result depends on the current type arguments, so it is not
        // cached.
        if (node.GetIsOptional())
        {
            Type type;
            if (node.GetEndIndex() != -1)
            {
                if (bem == null)
                {
                    throw new InvalidOperationException(StringResolver.GetString(-1069081866));
                }

                type = bem[node.GetEndIndex()];
            }
            else if (node.GetStartIndex() != -1)
            {
                if (beu == null)
                {
                    throw new InvalidOperationException(StringResolver.GetString(-1069081979));
                }

                type = beu[node.GetStartIndex()];
            }
            else
            {
                throw new Exception();
            }

            Stack<GridPoint> modifiers = TypeUtilities.ParseTypeModifiers(node.GetName());
            type = TypeUtilities.ApplyTypeModifiers(type, modifiers);
            cacheable = false;
            return type;
        }

        string text = node.GetName();
        Type type2 = Type.GetType(text);
        if (type2 == null)
        {
            int num = text.IndexOf(',');
            string typeName = text.Substring(0, num);
            string assemblyName = text.Substring(num + 1).Trim();
            Assembly ownAssembly = TypeUtilities.OwnAssembly;
            if (assemblyName.Equals(ownAssembly.FullName, StringComparison.Ordinal))
            {
                type2 = ownAssembly.GetType(typeName);
            }
            else
            {
                Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
                foreach (Assembly assembly in assemblies)
                {
                    string location = null;
                    try
                    {
                        location = assembly.Location;
                    }
                    catch (NotSupportedException)
                    {
                    }

                    // Only assemblies without a location are searched, and only on an exact
                    // full-name match.
                    if (string.IsNullOrEmpty(location) && assembly.FullName.Equals(assemblyName, StringComparison.Ordinal))
                    {
                        type2 = assembly.GetType(typeName);
                        if (type2 != null)
                        {
                            break;
                        }
                    }
                }
            }

            if (type2 == null && typeName.StartsWith(StringResolver.GetString(-1069081964), StringComparison.Ordinal) && typeName.Contains(StringResolver.GetString(-1069082034)))
            {
                // The last attempt loads the assembly by name and scans its types. Any failure is
                // swallowed, which leaves type2 null and ends in a TypeLoadException.
                try
                {
                    Type[] types = Assembly.Load(assemblyName).GetTypes();
                    foreach (Type type3 in types)
                    {
                        if (type3.FullName == typeName)
                        {
                            type2 = type3;
                            break;
                        }
                    }
                }
                catch
                {
                }
            }
        }

        if (type2 == null)
        {
            throw new TypeLoadException(string.Format(StringResolver.GetString(-1069082042), text));
        }

        // A repeatable node is rebuilt from its generic definition with freshly resolved
        // arguments. The element modifiers are kept: a List<X>[] becomes List<> closed over the
        // new arguments, then [] is added again.
        if (node.GetIsRepeatable())
        {
            Type[] array = new Type[node.GetEntries().Length];
            for (int j = 0; j < node.GetEntries().Length; j++)
            {
                array[j] = ResolveType(node.GetEntries()[j].GetToken(), forLoading);
            }

            if (array != null)
            {
                Type genericTypeDefinition = TypeUtilities.GetRootElementType(type2).GetGenericTypeDefinition();
                Stack<GridPoint> modifiers2 = TypeUtilities.GetTypeModifiers(type2);
                type2 = genericTypeDefinition.MakeGenericType(array);
                type2 = TypeUtilities.ApplyTypeModifiers(type2, modifiers2);
            }

            cacheable = false;
        }

        return type2;
    }

    private static void OpStoreElementByte(ILInterpreter interpreter, ValueWrapper operand)
    {
        object value = interpreter.PopValue().GetValue5();
        long index = interpreter.PopInt64();
        Array array = (Array)interpreter.PopValue().GetValue5();
        Type elementType = array.GetType().GetElementType();
        if (elementType == typeof(sbyte))
        {
            ValueWrapper q2 = ValueWrapper.Wrap(value, typeof(sbyte));
            ((sbyte[])array)[index] = (sbyte)q2.GetValue5();
        }
        else if (elementType == typeof(byte))
        {
            ValueWrapper q3 = ValueWrapper.Wrap(value, typeof(byte));
            ((byte[])array)[index] = (byte)q3.GetValue5();
        }
        else if (elementType == typeof(bool))
        {
            ValueWrapper q4 = ValueWrapper.Wrap(value, typeof(bool));
            ((bool[])array)[index] = (bool)q4.GetValue5();
        }
        else if (elementType.IsEnum)
        {
            interpreter.StoreArrayElement(elementType, value, index, array);
        }
        else
        {
            // Element types other than byte, sbyte, bool and enums are stored through the general
            // path, converted as sbyte.
            interpreter.StoreArrayElement(typeof(sbyte), value, index, array);
        }
    }

    private CounterState ReadCounterState(ByteStreamReader reader)
    {
        CounterState state = new CounterState();
        state.SetCount(reader.ReadInt32());
        state.SetEnabled(reader.ReadBoolean());
        return state;
    }

    private static void OpXor(ILInterpreter interpreter, ValueWrapper operand)
    {
        ValueWrapper obj = interpreter.PopValue();
        ValueWrapper q2 = interpreter.PopValue();
        interpreter.Push(interpreter.XorValues(q2, obj));
    }

    private Stack<DisposableScope> GetScopeStack()
    {
        Stack<DisposableScope> stack = beq;
        if (stack == null)
        {
            beq = (stack = new Stack<DisposableScope>());
            stack.Push(new DisposableScope
            {
                Reader = bfj,
                Resource = bfj.GetSource(),
                Position = bfk
            });
        }

        return stack;
    }

    private void LoadArrayElement(Type elementType)
    {
        // The index is popped before the array, because the array was pushed first.
        long index = PopInt64();
        Array array = (Array)PopValue().GetValue5();
        Push(ValueWrapper.Wrap(array.GetValue(index), elementType));
    }

    private static void OpAnd(ILInterpreter interpreter, ValueWrapper operand)
    {
        ValueWrapper obj = interpreter.PopValue();
        ValueWrapper q2 = interpreter.PopValue();
        interpreter.Push(interpreter.BitwiseAnd(q2, obj));
    }

    private bool IsVirtualOnSubclass(MethodBase method)
    {
        if (!method.IsVirtual)
        {
            return false;
        }

        // This is true only for virtual methods whose declaring type is a base of the type
        // resolved from bfp.GetPosition().
        if (ResolveType(bfp.GetPosition(), true).IsSubclassOf(method.DeclaringType))
        {
            return true;
        }

        return false;
    }

    private StyleState2 ReadTokenEntry(int offset)
    {
        if (beo == null)
        {
            throw new InvalidOperationException();
        }

        // Seeking and reading share one source with other interpreters, so both steps run under
        // the source lock. Otherwise another reader could move the position between them.
        lock (beo.GetSource())
        {
            beo.GetSource().Seek2(offset, 0);
            StyleState2 entry = new StyleState2();
            entry.SetKind(beo.ReadByte());
            // Kind 1 stores a plain int token that is resolved through bes. Every other kind
            // stores an encoded description.
            if (entry.GetKind() == 1)
            {
                entry.SetValue(beo.ReadInt32());
            }
            else
            {
                entry.SetValue(ReadEncodedValue(beo));
            }

            return entry;
        }
    }

    private MethodBase ResolveGenericMethod(SelectorPart selector)
    {
        Type type = ResolveType(selector.GetPrimary().GetToken(), false);
        BindingFlags bindingAttr = GetBindingFlags(selector.IsBitTwoSet());
        Type[] array = null;
        StyleState2[] extras = selector.GetExtras();
        if (extras != null)
        {
            array = new Type[extras.Length];
            for (int i = 0; i < array.Length; i++)
            {
                StyleState2 tp2 = extras[i];
                // Null extras leave null entries in the type-argument array passed to
                // MakeGenericMethod.
                if (tp2 != null)
                {
                    array[i] = ResolveType(tp2.GetToken(), true);
                }
            }
        }

        MemberInfo[] member = type.GetMember(selector.GetName(), MemberTypes.Method, bindingAttr);
        MethodInfo methodInfo = null;
        int num = -1;
        foreach (MethodInfo methodInfo2 in member)
        {
            int num2;
            // The highest MatchGenericMethod score wins. Because the comparison is strictly
            // greater, the first candidate is kept on a tie.
            if (MatchGenericMethod(methodInfo2, selector, array, out num2) && num2 > num)
            {
                methodInfo = methodInfo2;
                num = num2;
            }
        }

        if (methodInfo == null)
        {
            throw new Exception(string.Format(StringResolver.GetString(-1069081737), type.Name, selector.GetName()));
        }

        return methodInfo.MakeGenericMethod(array);
    }

    private static void OpLoadArgument(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.LoadArgument((int)((UShortValue)operand).GetValue3());
    }

    private ValueWrapper[] WrapArguments(object[] arguments)
    {
        CounterState[] array = bfp.GetValues();
        int num = array.Length;
        ValueWrapper[] array2 = new ValueWrapper[num];
        for (int i = 0; i < num; i++)
        {
            object obj = arguments[i];
            Type left = ResolveType(array[i].GetCount(), false);
            Type right = null;
            Type type = TypeUtilities.UnwrapByRefOrPointer(left);
            // For object and Nullable parameters the declared type is kept rather than the runtime
            // type. Boxing a Nullable value yields its underlying type, so the runtime type would
            // lose that information.
            right = ((type == TypeUtilities.ObjectType || TypeUtilities.IsNullableType(type)) ? left : ((obj == null) ? left : obj.GetType()));
            if (obj != null && !left.IsAssignableFrom(right) && left.IsByRef && !left.GetElementType().IsAssignableFrom(right))
            {
                throw new ArgumentException(string.Format(StringResolver.GetString(-1069080790), right, left));
            }

            array2[i] = ValueWrapper.Wrap(obj, right);
        }

        // An instance body on a value type receives its receiver in a CopyableWrapper, so that
        // changes reach the caller's value.
        if (!bfp.HasFlagEight() && ResolveType(bfp.GetPosition(), false).IsValueType)
        {
            CopyableWrapper wrapper = new CopyableWrapper();
            wrapper.SetWrappedItem(array2[0]);
            array2[0] = wrapper;
        }

        // Flagged parameters are wrapped the same way, so that stores through them reach the
        // original slot.
        for (int j = 0; j < num; j++)
        {
            if (array[j].IsEnabled())
            {
                CopyableWrapper wrapper2 = new CopyableWrapper();
                wrapper2.SetWrappedItem(array2[j]);
                array2[j] = wrapper2;
            }
        }

        return array2;
    }

    private static void OpBranchIfEqual(ILInterpreter interpreter, ValueWrapper operand)
    {
        ValueWrapper obj = interpreter.PopValue();
        if (CompareValues(interpreter.PopValue(), obj))
        {
            uint target = ((UnsignedValue)operand).GetValue4();
            interpreter.SetPendingOffset(target);
        }
    }

    private static void OpLoadNull(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.Push(new ObjectValue());
    }

    private static void OpCompareUnsigned2(ILInterpreter interpreter, ValueWrapper operand)
    {
        interpreter.ExecuteCompareUnsigned(true, true);
    }

    public void RunMethod(Stream stream, string name, object[] arguments)
    {
        RunFromStreamSimple(stream, name, arguments);
    }

    private static void OpTypeOfToken(ILInterpreter interpreter, ValueWrapper operand)
    {
        int idx = ((IntValue)operand).GetValue2();
        Type type = interpreter.ResolveType(idx, true);
        interpreter.ExecuteTypeOf(type);
    }
}
