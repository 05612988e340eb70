internal sealed partial class ILInterpreter {
    private struct CachedRoutine {
        public readonly byte Flags;
        public readonly ILInterpreter.ContextAction Handler;
        public CachedRoutine(ColumnKey key, ILInterpreter.ContextAction handler) {
            this.Flags=key.Kind();
            this.Handler=handler;
        }
    }
    private static partial class DelegateTypes {
        private static readonly System.Collections.Generic.Dictionary<System.Reflection.MethodBase, System.Collections.Generic.KeyValuePair<System.Type, System.Reflection.MethodInfo>> InvokerCache=new System.Collections.Generic.Dictionary<System.Reflection.MethodBase, System.Collections.Generic.KeyValuePair<System.Type, System.Reflection.MethodInfo>>();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static object CreateDelegate(object target, System.Reflection.MethodBase method, out System.Reflection.MethodInfo invoke) {
            System.Collections.Generic.KeyValuePair<System.Type, System.Reflection.MethodInfo> invoker=ILInterpreter.DelegateTypes.GetCachedInvoker(method);
            // The delegate is built from the target and a raw function pointer, so the call
            // bypasses virtual dispatch on the method.
            System.Delegate result=(System.Delegate)(System.Activator.CreateInstance(invoker.Key, new object[]{
                target,
                method.MethodHandle.GetFunctionPointer()
            }));
            invoke=invoker.Value;
            return result;
        }
    }
    private static void ExecuteStoreElementInt16(ILInterpreter interpreter, ValueWrapper operand) {
        object value=interpreter.PopValue().GetValue5();
        long index=interpreter.PopInt64();
        System.Array array=(System.Array)interpreter.PopValue().GetValue5();
        System.Type elementType=array.GetType().GetElementType();
        // The element type is checked first because one store instruction covers short, ushort and
        // char arrays; each is written through its exact array type.
        if((object)elementType==(object)(typeof(short))) {
            ValueWrapper wrapped=ValueWrapper.Wrap(value, typeof(short));
            ((short[])array)[index]=(short)wrapped.GetValue5();
        } else {
            if((object)elementType==(object)(typeof(ushort))) {
                ValueWrapper wrapped=ValueWrapper.Wrap(value, typeof(ushort));
                ((ushort[])array)[index]=(ushort)wrapped.GetValue5();
            } else {
                if((object)elementType==(object)(typeof(char))) {
                    ValueWrapper wrapped=ValueWrapper.Wrap(value, typeof(char));
                    ((char[])array)[index]=(char)wrapped.GetValue5();
                } else {
                    // An enum array keeps its own enum type so the stored value is converted to it
                    // instead of to short.
                    if(elementType.IsEnum) {
                        interpreter.SetArrayElement(elementType, value, index, array);
                    } else {
                        interpreter.SetArrayElement(typeof(short), value, index, array);
                    }
                }
            }
        }
    }
    private static void PushInt1(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.PushInt32(1);
    }
    private void SetArrayElement(System.Type type, object value, long index, System.Array array) {
        ValueWrapper wrapped=ValueWrapper.Wrap(value, type);
        array.SetValue(wrapped.GetValue5(), index);
    }
    private static void ExecuteStoreField(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.StoreFieldValue();
    }
    private CounterState[] ReadCounterStates(ByteStreamReader reader) {
        // The count is a signed 16-bit value, so a negative count makes the array allocation
        // throw.
        CounterState[] states=new CounterState[(int)(reader.ReadInt16())];
        for(int i=0; i<states.Length; i++) {
            states[i]=ReadCounterState(reader);
        }
        return states;
    }
    private static void ExecuteStoreStatic2(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.StoreStaticField(2);
    }
    private static void ExecuteBranchIfEqual(ILInterpreter interpreter, ValueWrapper operand) {
        ValueWrapper right=interpreter.PopValue();
        if(ILInterpreter.ValuesEqual(interpreter.PopValue(), right)) {
            uint target=((UnsignedValue)operand).GetValue4();
            interpreter.SetPendingOffset(target);
        }
    }
    private static void PushIntMinus1(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.PushInt32(-1);
    }
    private static void ExecutePop(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.PopValue();
    }
    private static void ExecuteStoreStatic3(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.StoreStaticField(3);
    }
    private static void ExecuteLoadFieldAddress(ILInterpreter interpreter, ValueWrapper operand) {
        int token=((IntValue)operand).GetValue2();
        System.Reflection.FieldInfo field=interpreter.ResolveField(token);
        interpreter.PushValue((ValueWrapper)(new FieldReferenceNode(field, null)));
    }
    private static byte[] ReadByteArray(ByteStreamReader reader) {
        // A negative length makes the buffer allocation throw before any bytes are read.
        int length=reader.ReadInt32();
        byte[] buffer=new byte[length];
        reader.ReadBytes(buffer, 0, length);
        return buffer;
    }
    private void ExecuteCombine(bool checkOverflow, bool isUnsigned) {
        ValueWrapper right=this.PopValue();
        ValueWrapper left=this.PopValue();
        this.PushValue(ILInterpreter.CombineValues(left, right, checkOverflow, isUnsigned));
    }
    private static void ExecuteNop(ILInterpreter interpreter, ValueWrapper operand) {
    }
    private static bool IsInRange(uint value, uint start, uint length) {
        // The upper bound is inclusive, so a value equal to start+length counts as inside; the sum
        // wraps if it passes uint.MaxValue.
        return value>=start&&value<=start+length;
    }
    private static void ExecuteLoadField(ILInterpreter interpreter, ValueWrapper operand) {
        ValueWrapper target;
        System.Reflection.FieldInfo field;
        ValueBase reference;
        object instance;
        int token=((IntValue)operand).GetValue2();
        field=interpreter.ResolveField(token);
        target=interpreter.PopValue();
        // A reference value is dereferenced first, so a field can be read through an address as
        // well as from the object itself.
        reference=(object)target as ValueBase;
        if(reference!=null) {
            target=interpreter.Dereference(reference);
        }
        instance=target.GetValue5();
        // A null instance throws NullReferenceException explicitly rather than letting reflection
        // raise its own exception.
        if(instance==null) {
            throw new System.NullReferenceException();
        }
        interpreter.PushValue(ValueWrapper.Wrap(field.GetValue(instance), field.FieldType));
    }
    private static void ExecuteComparison(ILInterpreter interpreter, ValueWrapper operand) {
        ValueWrapper right=interpreter.PopValue();
        ValueWrapper left=interpreter.PopValue();
        interpreter.PushValue((ValueWrapper)(new IntValue(ILInterpreter.EvaluateComparison(left, right)?1:0)));
    }
    private long DecodeInt64(string encoded) {
        // The Ascii85 bytes are XOR-decoded with the version marker before the eight-byte value is
        // read.
        System.IO.MemoryStream stream=new System.IO.MemoryStream(Ascii85Codec.DecodeAscii85(encoded));
        ByteStreamReader reader=new ByteStreamReader((SeekableStreamBase)(new XorStream(stream, this.GetVersionMarker())));
        long value=reader.ReadInt64();
        stream.Dispose();
        return value;
    }
    private void EnterInterlockedScope(ref ILInterpreter.CallScope scope, System.Reflection.MethodBase method, bool flag) {
        bool needsLock=false;
        // Both the declaring type and IsStatic must match; an instance method that happens to
        // share a name never takes the lock.
        if((object)method.DeclaringType==(object)(typeof(System.Threading.Interlocked))&&method.IsStatic) {
            string name=method.Name;
            if(name!=null) {
                // Only a fixed set of static Interlocked members is routed through the shared
                // lock; any other Interlocked call runs without it.
                if(name==StringResolver.GetString(-1069082016)||name==StringResolver.GetString(-1069081986)||name==StringResolver.GetString(-1069082112)||name==StringResolver.GetString(-1069082096)||name==StringResolver.GetString(-1069082079)||name==StringResolver.GetString(-1069082063)) {
                    needsLock=true;
                }
            }
        }
        if(needsLock) {
            // The empty try with the lock taken in finally keeps a thread abort from landing
            // between acquiring the monitor and recording it in scope.IsSet, so the caller can
            // always tell whether it must release the lock.
            try {}
            finally {
                System.Threading.Monitor.Enter(ILInterpreter.bet);
                scope.IsSet=true;
            }
        }
    }
    private System.Reflection.FieldInfo ResolveField(int token) {
        System.Reflection.FieldInfo field;
        System.Collections.Generic.Dictionary<int, object> cache=ILInterpreter.bel;
        // The whole lookup-or-load runs under the cache's monitor, so two threads resolving the
        // same token never both insert it and Add cannot throw on a duplicate key.
        System.Threading.Monitor.Enter(cache);
        bool cacheable;
        StyleState2 descriptor;
        System.Reflection.FieldInfo result;
        try {
            cacheable=true;
            object cached;
            // cacheable is always true here, so only the dictionary lookup decides whether the
            // field is reused; LoadField can still clear it to keep a result out of the cache.
            if(cacheable&&ILInterpreter.bel.TryGetValue(token, out cached)) {
                field=(System.Reflection.FieldInfo)cached;
            } else {
                descriptor=this.GetFieldDescriptor(token);
                field=this.LoadField(token, descriptor, ref cacheable);
                if(cacheable) {
                    ILInterpreter.bel.Add(token, field);
                }
            }
            // The transparency check runs on every resolution, including cache hits, so a cached
            // field is not exempt from it.
            this.CheckSecurityTransparency((System.Reflection.MemberInfo)field);
            result=field;
        }
        finally {
            System.Threading.Monitor.Exit(cache);
        }
        return result;
    }
    private void PushInt32(int value) {
        this.PushValue((ValueWrapper)(new IntValue(value)));
    }
    private static void ExecutePushOperand(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.PushValue(operand);
    }
    private void ExecuteConvertToUInt16(bool checkOverflow) {
        ValueWrapper value=this.PopValue();
        int typeCode=value.GetTypeCode();
        ushort result;
        switch(typeCode) {
            // System.Int32
            case 1: {
                if(checkOverflow) {
                    // The checked path reinterprets the int as uint before narrowing, so -1
                    // becomes 4294967295 and then overflows instead of wrapping to 65535.
                    result=checked((ushort)(uint)(((IntValue)value).GetValue2()));
                } else {
                    result=(ushort)(((IntValue)value).GetValue2());
                }
                break;
            }
            // System.Int64
            case 26: {
                if(checkOverflow) {
                    // A negative long likewise turns into a huge ulong here and fails the checked
                    // narrowing.
                    result=checked((ushort)(ulong)(((LongValue)value).GetLongValue()));
                } else {
                    result=(ushort)(((LongValue)value).GetLongValue());
                }
                break;
            }
            // System.Enum
            case 13: {
                if(checkOverflow) {
                    result=checked((ushort)System.Convert.ToUInt64(((EnumPropertyValue)value).GetEnumValue()));
                } else {
                    result=(ushort)(System.Convert.ToUInt64(((EnumPropertyValue)value).GetEnumValue()));
                }
                break;
            }
            // System.Double
            case 20: {
                if(checkOverflow) {
                    result=checked((ushort)(((DoubleValue)value).GetNumber()));
                } else {
                    result=(ushort)(((DoubleValue)value).GetNumber());
                }
                break;
            }
            default: {
                throw new System.InvalidOperationException();
            }
        }
        // The ushort result is widened back to int because the stack only holds 32-bit integer
        // slots for small types.
        this.PushValue((ValueWrapper)(new IntValue((int)result)));
    }
    private static void PushInt2(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.PushInt32(2);
    }
    private IntHolder[] ReadIntHolders(ByteStreamReader reader) {
        IntHolder[] holders=new IntHolder[(int)(reader.ReadInt16())];
        for(int i=0; i<holders.Length; i++) {
            holders[i]=ReadIntHolder(reader);
        }
        return holders;
    }
    private static ValueWrapper SubtractValues(ValueWrapper left, ValueWrapper right, bool checkOverflow, bool isUnsigned) {
        if(left.GetTypeCode()==1) {
            if(right.GetTypeCode()==1) {
                int x, y, difference;
                if(!isUnsigned) {
                    x=((IntValue)left).GetValue2();
                    y=((IntValue)right).GetValue2();
                    if(checkOverflow) {
                        difference=checked(x-y);
                    } else {
                        difference=(x-y);
                    }
                    return new IntValue(difference);
                }
                // For unsigned subtraction the bits are reinterpreted, e.g. 1 - 2 gives
                // 4294967295, which is stored back as int -1; checked mode throws instead.
                uint ux=(uint)((IntValue)left).GetValue2();
                uint uy=(uint)((IntValue)right).GetValue2();
                uint unsignedDifference;
                if(checkOverflow) {
                    unsignedDifference=checked(ux-uy);
                } else {
                    unsignedDifference=(ux-uy);
                }
                return new IntValue((int)(unsignedDifference));
            } else {
                if(right.GetTypeCode()==26) {
                    return ILInterpreter.SubtractInt64Values(new LongValue((long)(((IntValue)left).GetValue2())), right, checkOverflow, isUnsigned);
                } else {
                    if(right.GetTypeCode()==13) {
                        System.Type underlying=System.Enum.GetUnderlyingType(right.GetValue5().GetType());
                        // Enums backed by long or ulong are widened to 64 bits; all others are
                        // narrowed to int and the subtraction is retried.
                        if((object)underlying==(object)(typeof(long))||(object)underlying==(object)(typeof(ulong))) {
                            return ILInterpreter.SubtractInt64Values(new LongValue((long)(((IntValue)left).GetValue2())), new LongValue(System.Convert.ToInt64(right.GetValue5())), checkOverflow, isUnsigned);
                        } else {
                            return ILInterpreter.SubtractValues(left, new IntValue(System.Convert.ToInt32(right.GetValue5())), checkOverflow, isUnsigned);
                        }
                    }
                }
            }
        }
        if(left.GetTypeCode()==26) {
            if(right.GetTypeCode()==26) {
                return ILInterpreter.SubtractInt64Values(left, right, checkOverflow, isUnsigned);
            } else {
                if(right.GetTypeCode()==1) {
                    return ILInterpreter.SubtractInt64Values(left, new LongValue((long)(((IntValue)right).GetValue2())), checkOverflow, isUnsigned);
                } else {
                    if(right.GetTypeCode()==13) {
                        System.Type underlying=System.Enum.GetUnderlyingType(right.GetValue5().GetType());
                        if((object)underlying==(object)(typeof(long))||(object)underlying==(object)(typeof(ulong))) {
                            return ILInterpreter.SubtractInt64Values(left, new LongValue(System.Convert.ToInt64(right.GetValue5())), checkOverflow, isUnsigned);
                        } else {
                            return ILInterpreter.SubtractInt64Values(left, new IntValue(System.Convert.ToInt32(right.GetValue5())), checkOverflow, isUnsigned);
                        }
                    }
                }
            }
        }
        // Doubles are subtracted only when both sides are double; a double mixed with an integer
        // falls through to the exception.
        if(left.GetTypeCode()==20&&right.GetTypeCode()==20) {
            DoubleValue result=new DoubleValue();
            result.SetNumber(((DoubleValue)left).GetNumber()-((DoubleValue)right).GetNumber());
            return result;
        } else {
            if(left.GetTypeCode()==13) {
                System.Type underlying=System.Enum.GetUnderlyingType(left.GetValue5().GetType());
                if((object)underlying==(object)(typeof(long))||(object)underlying==(object)(typeof(ulong))) {
                    return ILInterpreter.SubtractValues(new LongValue(System.Convert.ToInt64(left.GetValue5())), right, checkOverflow, isUnsigned);
                } else {
                    return ILInterpreter.SubtractValues(new IntValue(System.Convert.ToInt32(left.GetValue5())), right, checkOverflow, isUnsigned);
                }
            }
        }
        throw new System.InvalidOperationException();
    }
    private static void ExecuteWithUInt16Type(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.ExecuteTypeOf(typeof(ushort));
    }
    /// <summary>
    /// Signed division truncates toward zero; a zero divisor throws DivideByZeroException in both
    /// paths.
    /// </summary>
    private static ValueWrapper DivideInt64Values(ValueWrapper left, ValueWrapper right, bool isUnsigned) {
        if(!isUnsigned) {
            long dividend=((LongValue)left).GetLongValue();
            long divisor=((LongValue)right).GetLongValue();
            return new LongValue((dividend/divisor));
        } else {
            long dividend=((LongValue)left).GetLongValue();
            ulong divisor=(ulong)(((LongValue)right).GetLongValue());
            // Only the divisor is cast to ulong and the dividend then also becomes ulong, so -1 /
            // 2 gives 0x7FFFFFFFFFFFFFFF.
            return new LongValue((long)(((ulong)dividend/divisor)));
        }
    }
    private static void ExecuteLeaveScope(ILInterpreter interpreter, ValueWrapper operand) {
        ValueWrapper marker=interpreter.PopValue();
        if(marker.GetTypeCode()!=1) {
            throw new System.InvalidOperationException();
        }
        int id=((IntValue)marker).GetValue2();
        System.Collections.Generic.Stack<ILInterpreter.DisposableScope> scopes=interpreter.GetScopeStack();
        // At least two scopes are required because the outer one is peeked after the pop; with a
        // single scope Peek would fail on an empty stack.
        if(scopes.Count<2) {
            throw new System.InvalidOperationException();
        }
        using(ILInterpreter.DisposableScope scope=scopes.Pop()){
            // The id popped from the value stack must match the scope being closed; a null or
            // mismatched scope means blocks were left out of order.
            if(scope==null||!(scope.Session.GetIdentifier()==id)) {
                throw new System.InvalidOperationException();
            }
            // State is restored from the enclosing scope, not the one being disposed, so the outer
            // block's view of the interpreter is what continues.
            ILInterpreter.DisposableScope outer=scopes.Peek();
            interpreter.RestoreState(outer);
            // The operand offset advances by the session size of the popped scope, so execution
            // resumes past the whole protected block rather than at the next instruction.
            interpreter.bft+=(uint)(scope.Session.GetSize());
            interpreter.SetStackOffset((long)interpreter.bft);
        }
    }
    private static void ExecuteStoreFieldAlt(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.StoreFieldValue();
    }
    private ValueWrapper ReadOperand(ByteStreamReader reader, byte kind) {
        switch(kind) {
            // Kind 2 carries no operand bytes, so the offset is left unchanged and a null operand
            // is returned.
            case 2: {
                return null;
            }
            case 11: {
                // Every case adds the exact operand width to the running offset; branch targets
                // and scope exits rely on that offset matching the bytes consumed.
                this.bft+=1;
                SByteValue sbyteValue=new SByteValue();
                sbyteValue.Value=reader.ReadSByte();
                return sbyteValue;
            }
            case 5:
            case 7: {
                this.bft+=4;
                return new IntValue(reader.ReadInt32());
            }
            case 3: {
                this.bft+=8;
                return new LongValue(reader.ReadInt64());
            }
            case 6:
            case 8: {
                this.bft+=1;
                ByteValue byteValue=new ByteValue();
                byteValue.SetByteValue(reader.ReadByte());
                return byteValue;
            }
            case 1:
            case 4: {
                this.bft+=2;
                UShortValue ushortValue=new UShortValue();
                ushortValue.SetValue(reader.ReadUInt16());
                return ushortValue;
            }
            case 0: {
                this.bft+=4;
                FloatValue floatValue=new FloatValue();
                floatValue.Value=reader.ReadSingle2();
                return floatValue;
            }
            case 12: {
                this.bft+=8;
                DoubleValue doubleValue=new DoubleValue();
                doubleValue.SetNumber(reader.ReadDouble2());
                return doubleValue;
            }
            case 9: {
                this.bft+=4;
                UnsignedValue unsignedValue=new UnsignedValue();
                unsignedValue.SetValue(reader.ReadUInt32());
                return unsignedValue;
            }
            case 10: {
                int count=reader.ReadInt32();
                IntValue[] values=new IntValue[count];
                for(int i=0; i<count; i++) {
                    values[i]=new IntValue(reader.ReadInt32());
                }
                // The offset grows by one length word plus one word per entry, e.g. a count of 3
                // adds (3+1)*4 = 16 bytes.
                this.bft+=(uint)((((count+1)*4)));
                ArrayItem item=new ArrayItem();
                item.SetItems(values);
                return item;
            }
            default: {
                throw new System.Exception(StringResolver.GetString(-1069081158));
            }
        }
    }
    private static void ExecuteRethrow(ILInterpreter interpreter, ValueWrapper operand) {
        // A rethrow needs a stored exception; with none recorded the instruction is rejected.
        if(interpreter.bfg==null) {
            throw new System.InvalidOperationException();
        }
        interpreter.RaiseException(interpreter.bfg);
    }
    private static bool IsTransparentProxy(object value) {
        return System.Runtime.Remoting.RemotingServices.IsTransparentProxy(value);
    }
    private static void ExecuteLoadLocal0(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.ExecuteLocalLoad(0);
    }
    private void StoreTypedArrayElement(System.Type type) {
        object value=this.PopValue().GetValue5();
        long index=this.PopInt64();
        System.Array array=(System.Array)this.PopValue().GetValue5();
        this.SetArrayElement(type, value, index, array);
    }
    private static void ExecuteLoadElementAddress(ILInterpreter interpreter, ValueWrapper operand) {
        int token=((IntValue)operand).GetValue2();
        System.Type elementType=interpreter.ResolveType(token, true);
        long index=interpreter.PopInt64();
        System.Array array=(System.Array)interpreter.PopValue().GetValue5();
        ILInterpreter target=interpreter;
        ArrayItemReference reference=new ArrayItemReference();
        reference.SetArray(array);
        reference.SetElementType(elementType);
        reference.SetIndex(index);
        target.PushValue(reference);
    }
    private static void ExecuteStoreElementInt32(ILInterpreter interpreter, ValueWrapper operand) {
        object value=interpreter.PopValue().GetValue5();
        long index=interpreter.PopInt64();
        System.Array array=(System.Array)interpreter.PopValue().GetValue5();
        System.Type elementType=array.GetType().GetElementType();
        // int and uint arrays share this store; enums keep their own type and any other element
        // type falls back to an int conversion.
        if((object)elementType==(object)(typeof(int))) {
            ValueWrapper wrapped=ValueWrapper.Wrap(value, typeof(int));
            ((int[])array)[index]=(int)wrapped.GetValue5();
        } else {
            if((object)elementType==(object)(typeof(uint))) {
                ValueWrapper wrapped=ValueWrapper.Wrap(value, typeof(uint));
                ((uint[])array)[index]=(uint)wrapped.GetValue5();
            } else {
                if(elementType.IsEnum) {
                    interpreter.SetArrayElement(elementType, value, index, array);
                } else {
                    interpreter.SetArrayElement(typeof(int), value, index, array);
                }
            }
        }
    }
    private static void ExecuteStoreObjectElement(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.StoreElementOfType(TypeUtilities.ObjectType);
    }
    private static void ExecuteLabelOperand(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.EmitLabel((int)(((UShortValue)operand).GetValue3()));
    }
    private static ValueWrapper Multiply(ValueWrapper left, ValueWrapper right, bool checkOverflow, bool isUnsigned) {
        if(left.GetTypeCode()==1) {
            if(right.GetTypeCode()==1) {
                int x, y, product;
                if(!isUnsigned) {
                    x=((IntValue)left).GetValue2();
                    y=((IntValue)right).GetValue2();
                    if(checkOverflow) {
                        product=checked((x*y));
                    } else {
                        product=(x*y);
                    }
                    return new IntValue(product);
                }
                uint ux=(uint)((IntValue)left).GetValue2();
                uint uy=(uint)((IntValue)right).GetValue2();
                uint unsignedProduct;
                if(checkOverflow) {
                    // Unsigned multiplication reinterprets both ints as uint, so checked mode
                    // throws once the product passes 4294967295.
                    unsignedProduct=checked(ux*uy);
                } else {
                    unsignedProduct=(ux*uy);
                }
                return new IntValue((int)(unsignedProduct));
            } else {
                if(right.GetTypeCode()==26) {
                    return ILInterpreter.MultiplyValues(new LongValue((long)(((IntValue)left).GetValue2())), right, checkOverflow, isUnsigned);
                } else {
                    if(right.GetTypeCode()==13) {
                        System.Type underlying=System.Enum.GetUnderlyingType(right.GetValue5().GetType());
                        if((object)underlying==(object)(typeof(long))||(object)underlying==(object)(typeof(ulong))) {
                            return ILInterpreter.MultiplyValues(new LongValue((long)(((IntValue)left).GetValue2())), new LongValue(System.Convert.ToInt64(right.GetValue5())), checkOverflow, isUnsigned);
                        } else {
                            return ILInterpreter.Multiply(left, new IntValue(System.Convert.ToInt32(right.GetValue5())), checkOverflow, isUnsigned);
                        }
                    }
                }
            }
        }
        if(left.GetTypeCode()==26) {
            if(right.GetTypeCode()==26) {
                return ILInterpreter.MultiplyValues(left, right, checkOverflow, isUnsigned);
            } else {
                if(right.GetTypeCode()==1) {
                    return ILInterpreter.MultiplyValues(left, new LongValue((long)(((IntValue)right).GetValue2())), checkOverflow, isUnsigned);
                } else {
                    if(right.GetTypeCode()==13) {
                        System.Type underlying=System.Enum.GetUnderlyingType(right.GetValue5().GetType());
                        if((object)underlying==(object)(typeof(long))||(object)underlying==(object)(typeof(ulong))) {
                            return ILInterpreter.MultiplyValues(left, new LongValue(System.Convert.ToInt64(right.GetValue5())), checkOverflow, isUnsigned);
                        } else {
                            return ILInterpreter.MultiplyValues(left, new IntValue(System.Convert.ToInt32(right.GetValue5())), checkOverflow, isUnsigned);
                        }
                    }
                }
            }
        }
        // As with subtraction, only a double times a double is handled; mixed numeric kinds reach
        // the exception.
        if(left.GetTypeCode()==20&&right.GetTypeCode()==20) {
            DoubleValue result=new DoubleValue();
            result.SetNumber(((DoubleValue)left).GetNumber()*((DoubleValue)right).GetNumber());
            return result;
        } else {
            if(left.GetTypeCode()==13) {
                System.Type underlying=System.Enum.GetUnderlyingType(left.GetValue5().GetType());
                if((object)underlying==(object)(typeof(long))||(object)underlying==(object)(typeof(ulong))) {
                    return ILInterpreter.Multiply(new LongValue(System.Convert.ToInt64(left.GetValue5())), right, checkOverflow, isUnsigned);
                } else {
                    return ILInterpreter.Multiply(new IntValue(System.Convert.ToInt32(left.GetValue5())), right, checkOverflow, isUnsigned);
                }
            }
        }
        throw new System.InvalidOperationException();
    }
    private static void ExecuteCompareChecked(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.ExecuteCompare(true, true);
    }
    private static void ExecuteConvertToInt64Checked(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.ExecuteConvertToInt64(true);
    }
    private void ExecuteConvertToInt16(bool checkOverflow) {
        ValueWrapper value=this.PopValue();
        int typeCode=value.GetTypeCode();
        short converted;
        switch(typeCode) {
            // System.Int32
            case 1: {
                if(checkOverflow) {
                    converted=checked((short)(((IntValue)value).GetValue2()));
                } else {
                    converted=(short)(((IntValue)value).GetValue2());
                }
                break;
            }
            // System.Int64
            case 26: {
                if(checkOverflow) {
                    converted=checked((short)(((LongValue)value).GetLongValue()));
                } else {
                    converted=(short)(((LongValue)value).GetLongValue());
                }
                break;
            }
            // System.Enum
            case 13: {
                if(checkOverflow) {
                    // Enum values go through ToUInt64 even for the signed short target, so a
                    // negative enum value throws in checked mode.
                    converted=checked((short)System.Convert.ToUInt64(((EnumPropertyValue)value).GetEnumValue()));
                } else {
                    converted=(short)(System.Convert.ToUInt64(((EnumPropertyValue)value).GetEnumValue()));
                }
                break;
            }
            // System.Double
            case 20: {
                if(checkOverflow) {
                    converted=checked((short)(((DoubleValue)value).GetNumber()));
                } else {
                    converted=(short)(((DoubleValue)value).GetNumber());
                }
                break;
            }
            default: {
                throw new System.InvalidOperationException();
            }
        }
        IntValue result=new IntValue();
        result.SetValue((int)converted);
        this.PushValue((ValueWrapper)result);
    }
    private bool MatchGenericSignature(System.Reflection.MethodInfo method, SelectorPart selector, System.Type[] genericArguments, out int score) {
        score=0;
        if(!method.IsGenericMethodDefinition) {
            return false;
        }
        System.Reflection.ParameterInfo[] parameters=method.GetParameters();
        // Parameter count and generic arity must both match the selector before any type is
        // compared; these cheap checks reject most candidates.
        if(parameters.Length!=selector.GetItems().Length) {
            return false;
        }
        if(method.GetGenericArguments().Length!=selector.GetExtras().Length) {
            return false;
        }
        // Index -1 stands for the return type, so it is compared before the parameters but never
        // adds to the score.
        for(int i=-1; i<parameters.Length; i++) {
            System.Type type=i==-1?method.ReturnType:parameters[i].ParameterType;
            if(genericArguments!=null&&type.IsGenericParameter&&type.DeclaringMethod!=null) {
                // Open method type parameters are replaced by the supplied generic arguments by
                // position; a null entry leaves the parameter type as it is.
                type=genericArguments[type.GenericParameterPosition]??type;
            }
            StyleState2 expected=i==-1?selector.GetFallback():selector.GetItems()[i];
            if(expected!=null) {
                int parameterScore;
                if(!this.MatchParameterType(type, expected, out parameterScore)) {
                    return false;
                }
                if(i>=0) {
                    score=score+parameterScore;
                }
            }
        }
        return true;
    }
    private static BoxDimensions ReadBoxDimensions(ByteStreamReader reader) {
        BoxDimensions dimensions=new BoxDimensions();
        dimensions.SetStartColumn((int)(reader.ReadByte()));
        dimensions.SetStartRow(reader.ReadInt32());
        dimensions.SetRowSpan(reader.ReadUInt32());
        dimensions.SetColumnSpan(reader.ReadUInt32());
        dimensions.SetRightPadding(reader.ReadUInt32());
        dimensions.SetLeftPadding(reader.ReadUInt32());
        return dimensions;
    }
    private object RunFromStreamAt(System.IO.Stream stream, int offset, object[] arguments, System.Type[] typeArguments, System.Type[] methodArguments, object[] context) {
        this.bff=stream;
        this.LoadMethodBody(stream, (long)offset, null);
        return this.Execute(arguments, typeArguments, methodArguments, context);
    }
    private void RaiseException(object error) {
        // Only System.Exception instances are recorded; other thrown objects are still raised but
        // not recorded.
        System.Exception exception=error as System.Exception;
        if(exception!=null) {
            this.RecordException(exception);
        }
        ThrowObject(error);
    }
    private ValueWrapper Negate(ValueWrapper value) {
        if(value.GetTypeCode()==1) {
            // Negating int.MinValue or long.MinValue wraps back to the same value, since no
            // checked context is used.
            return new IntValue(-(((IntValue)value).GetValue2()));
        } else {
            if(value.GetTypeCode()==26) {
                return new LongValue(-(((LongValue)value).GetLongValue()));
            } else {
                if(value.GetTypeCode()==20) {
                    DoubleValue result=new DoubleValue();
                    result.SetNumber(-(((DoubleValue)value).GetNumber()));
                    return result;
                } else {
                    if(value.GetTypeCode()==13) {
                        System.Type underlying=System.Enum.GetUnderlyingType(value.GetValue5().GetType());
                        if((object)underlying==(object)(typeof(long))||(object)underlying==(object)(typeof(ulong))) {
                            return this.Negate(new LongValue(System.Convert.ToInt64(value.GetValue5())));
                        } else {
                            return this.Negate(new IntValue(System.Convert.ToInt32(value.GetValue5())));
                        }
                    }
                }
            }
        }
        throw new System.InvalidOperationException();
    }
    private ValueWrapper AndValues(ValueWrapper left, ValueWrapper right) {
        int leftInt;
        System.Type rightType;
        int rightInt;
        System.Type leftType, leftUnderlying, rightUnderlying;
        if(left.GetTypeCode()==1) {
            if(right.GetTypeCode()==1) {
                int x=((IntValue)left).GetValue2();
                int y=((IntValue)right).GetValue2();
                IntValue result=new IntValue();
                result.SetValue((x&y));
                return result;
            } else {
                if(right.GetTypeCode()==13) {
                    leftInt=((IntValue)left).GetValue2();
                    rightType=System.Enum.GetUnderlyingType(right.GetValue5().GetType());
                    long rightLong;
                    if((object)rightType==(object)(typeof(long))||(object)rightType==(object)(typeof(ulong))) {
                        rightLong=System.Convert.ToInt64(right.GetValue5());
                        // The int operand is sign-extended to long before the AND, so -1 keeps
                        // every high bit of the enum value.
                        return new LongValue((leftInt&rightLong));
                    }
                    int rightValue=System.Convert.ToInt32(right.GetValue5());
                    IntValue result=new IntValue();
                    result.SetValue((leftInt&rightValue));
                    return result;
                }
            }
        }
        if(left.GetTypeCode()==26) {
            if(right.GetTypeCode()==26) {
                long x=((LongValue)left).GetLongValue();
                long y=((LongValue)right).GetLongValue();
                LongValue result=new LongValue();
                result.SetLongValue((x&y));
                return result;
            } else {
                if(right.GetTypeCode()==13) {
                    long x=((LongValue)left).GetLongValue();
                    long y=System.Convert.ToInt64(right.GetValue5());
                    return new LongValue((x&y));
                }
            }
        }
        if(left.GetTypeCode()==13) {
            if(right.GetTypeCode()==1) {
                rightInt=((IntValue)right).GetValue2();
                leftType=System.Enum.GetUnderlyingType(left.GetValue5().GetType());
                if((object)leftType==(object)(typeof(long))||(object)leftType==(object)(typeof(ulong))) {
                    return new LongValue((System.Convert.ToInt64(left.GetValue5())&rightInt));
                }
                int x=System.Convert.ToInt32(left.GetValue5());
                IntValue result=new IntValue();
                result.SetValue((x&rightInt));
                return result;
            } else {
                if(right.GetTypeCode()==26) {
                    long x=System.Convert.ToInt64(left.GetValue5());
                    long y=((LongValue)right).GetLongValue();
                    LongValue result=new LongValue();
                    result.SetLongValue((x&y));
                    return result;
                } else {
                    if(right.GetTypeCode()==13) {
                        leftUnderlying=System.Enum.GetUnderlyingType(left.GetValue5().GetType());
                        rightUnderlying=System.Enum.GetUnderlyingType(right.GetValue5().GetType());
                        // When either enum is 64-bit both sides are widened to long; otherwise
                        // both are converted to int.
                        if((object)leftUnderlying==(object)(typeof(long))||(object)leftUnderlying==(object)(typeof(ulong))||(object)rightUnderlying==(object)(typeof(long))||(object)rightUnderlying==(object)(typeof(ulong))) {
                            long x=System.Convert.ToInt64(left.GetValue5());
                            long y=System.Convert.ToInt64(right.GetValue5());
                            return new LongValue((x&y));
                        }
                        int leftValue=System.Convert.ToInt32(left.GetValue5());
                        int rightValue=System.Convert.ToInt32(right.GetValue5());
                        return new IntValue((leftValue&rightValue));
                    }
                }
            }
        }
        throw new System.InvalidOperationException();
    }
    private void ExecuteConvertToNativeInt(bool checkOverflow) {
        ValueWrapper value=this.PopValue();
        int typeCode=value.GetTypeCode();
        System.IntPtr pointer;
        switch(typeCode) {
            // System.Int32
            case 1: {
                // Both branches are identical for int and long: IntPtr's constructor does no extra
                // overflow check here.
                if(checkOverflow) {
                    pointer=new System.IntPtr(((IntValue)value).GetValue2());
                } else {
                    pointer=new System.IntPtr(((IntValue)value).GetValue2());
                }
                break;
            }
            // System.Int64
            case 26: {
                if(checkOverflow) {
                    pointer=new System.IntPtr(((LongValue)value).GetLongValue());
                } else {
                    pointer=new System.IntPtr(((LongValue)value).GetLongValue());
                }
                break;
            }
            // System.Enum
            case 13: {
                if(checkOverflow) {
                    pointer=new System.IntPtr(checked(((long)(System.Convert.ToUInt64(((EnumPropertyValue)value).GetEnumValue())))));
                } else {
                    pointer=new System.IntPtr((long)(System.Convert.ToUInt64(((EnumPropertyValue)value).GetEnumValue())));
                }
                break;
            }
            // System.Double
            case 20: {
                if(checkOverflow) {
                    // Doubles are truncated toward zero into a long before becoming a pointer; in
                    // checked mode an out-of-range value throws.
                    pointer=new System.IntPtr(checked((((long)(((DoubleValue)value).GetNumber())))));
                } else {
                    pointer=new System.IntPtr((long)(((DoubleValue)value).GetNumber()));
                }
                break;
            }
            default: {
                throw new System.InvalidOperationException();
            }
        }
        PointerValue result=new PointerValue();
        result.Pointer=pointer;
        this.PushValue((ValueWrapper)result);
    }
    private static bool IsGreaterThan(ValueWrapper left, ValueWrapper right) {
        bool greater=false;
        int typeCode=left.GetTypeCode();
        switch(typeCode) {
            // System.Int32
            case 1: {
                // An enum on the right is narrowed to int when the left side is int, so a 64-bit
                // enum value past the int range throws in ToInt32.
                if(right.GetTypeCode()==13) {
                    return ILInterpreter.IsGreaterThan(left, new IntValue(System.Convert.ToInt32(((EnumPropertyValue)right).GetEnumValue())));
                }
                greater=((IntValue)left).GetValue2()>((IntValue)right).GetValue2();
                break;
            }
            // System.Int64
            case 26: {
                if(right.GetTypeCode()==13) {
                    return ILInterpreter.IsGreaterThan(left, new LongValue(System.Convert.ToInt64(((EnumPropertyValue)right).GetEnumValue())));
                }
                if(right.GetTypeCode()==1) {
                    return ILInterpreter.IsGreaterThan(left, new LongValue((long)(((IntValue)right).GetValue2())));
                }
                greater=((LongValue)left).GetLongValue()>((LongValue)right).GetLongValue();
                break;
            }
            // System.Enum
            case 13: {
                // An enum on the left is always widened to long and the comparison is repeated
                // against the right side.
                return ILInterpreter.IsGreaterThan(new LongValue(System.Convert.ToInt64(((EnumPropertyValue)left).GetEnumValue())), right);
            }
            // System.Double
            case 20: {
                double x=((DoubleValue)left).GetNumber(), y=((DoubleValue)right).GetNumber();
                // Any NaN operand makes the result false, matching an ordered greater-than
                // comparison.
                if((double.IsNaN(x))||(double.IsNaN(y))) {
                    greater=false;
                } else {
                    greater=x>y;
                }
                break;
            }
        }
        return greater;
    }
    private object Execute(object[] arguments, System.Type[] typeArguments, System.Type[] methodArguments, object[] context) {
        this.RunClassConstructorIfNeeded();
        if(arguments==null) {
            arguments=EmptyArray<object>.Empty;
        }
        this.bez=context;
        this.bem=typeArguments;
        this.beu=methodArguments;
        this.bfo=this.WrapArguments(arguments);
        this.bfr=this.BuildExceptionClauses();
        int index;
        GrowableMemoryStream stream;
        ByteStreamReader reader;
        System.Type returnType;
        object result;
        CounterState state;
        try {
            stream=new GrowableMemoryStream(this.bfa);
            try {
                reader=bfj=new ByteStreamReader(stream);
                try {
                    // The length returned by Close is kept as the end of the body; the per-run
                    // flags and offsets are then reset so a reused interpreter starts clean.
                    bew=(uint)(((SeekableStreamBase)stream).Close());
                    bfn=false;
                    bfv=null;
                    bfs=0;
                    bft=0;
                    this.ClearStack();
                    this.RunBody();
                } finally {
                    if(reader!=null) {
                        ((System.IDisposable)reader).Dispose();
                    }
                }
            } finally {
                ((System.IDisposable)stream).Dispose();
            }
            returnType=this.ResolveType(bfp.GetIndex(), false);
            // A value is popped as the result only if the return type differs from ben and the
            // stack still holds something; otherwise null is returned.
            if((object)returnType!=(object)ILInterpreter.ben&&this.HasPendingValues()) {
                result=ValueWrapper.Wrap(null, returnType).Merge(this.PopValue()).GetValue5();
            } else {
                result=null;
            }
        } finally {
            // This runs in finally so by-reference arguments are written back to the caller's
            // array even when the body throws.
            for(index=0; index<bfp.GetValues().Length; index++) {
                state=bfp.GetValues()[index];
                if(state.IsEnabled()) {
                    CopyableWrapper wrapper=(CopyableWrapper)bfo[index];
                    System.Type parameterType=this.ResolveType(state.GetCount(), false);
                    arguments[index]=ValueWrapper.Wrap(null, parameterType.GetElementType()).Merge(wrapper.GetWrappedItem()).GetValue5();
                }
            }
            this.bez=null;
            this.bfo=null;
            this.bfr=null;
        }
        return result;
    }
    private static void PushInt4(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.PushInt32(4);
    }
    private void ExecuteStaticCall(ValueWrapper operand) {
        ValueWrapper argument;
        int index;
        System.Reflection.MethodBase method;
        object[] arguments;
        ValueBase reference;
        System.Reflection.ParameterInfo[] parameters;
        System.Collections.Generic.Dictionary<int, ValueBase> references;
        int token=((IntValue)operand).GetValue2();
        method=this.ResolveMethod(token);
        System.Type declaringType=method.DeclaringType;
        parameters=method.GetParameters();
        int count=((System.Array)parameters).Length;
        arguments=new object[count];
        references=new System.Collections.Generic.Dictionary<int, ValueBase>();
        ValueWrapper converted;
        // Arguments are popped last to first because the stack holds the final argument on top.
        for(index=count-1; index>=0; index--) {
            argument=this.PopValue();
            reference=(object)argument as ValueBase;
            // Reference arguments are remembered by position so the values the callee writes into
            // the array can be stored back after the call.
            if(reference!=null) {
                references.Add(index, reference);
                argument=this.Dereference(reference);
            }
            if(argument.GetValueType()!=null) {
                argument=ValueWrapper.Wrap(null, argument.GetValueType()).Merge(argument);
            }
            converted=ValueWrapper.Wrap(null, parameters[index].ParameterType).Merge(argument);
            arguments[index]=converted.GetValue5();
        }
        object returnValue;
        try {
            returnValue=this.InvokeMethod(method, null, arguments, false);
        } catch(System.Reflection.TargetInvocationException exception) {
            System.Exception inner=exception.InnerException??exception;
            this.RaiseException((object)inner);
            return;
        }
        // Write-back happens only after a normal return; when the call throws, the method returns
        // before this loop.
        foreach(System.Collections.Generic.KeyValuePair<int, ValueBase> entry in references) {
            this.ExecuteStore(entry.Value, ValueWrapper.Wrap(arguments[entry.Key], null));
        }
        // The result is wrapped using the declaring type rather than the method's return type.
        this.PushValue(ValueWrapper.Wrap(returnValue, declaringType));
    }
    private static void ExecuteLoadLocal3(ILInterpreter interpreter, ValueWrapper operand) {
        interpreter.ExecuteLocalLoad(3);
    }
}
