using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;

internal sealed partial class IlInterpreter
{
  /// <summary>
  /// Decodes one inline operand of the given kind from the reader and advances ByteOffset by
  /// exactly the bytes read, so branch targets computed from ByteOffset stay aligned with the
  /// stream.
  /// </summary>
  private StackItem DecodeValue(BodyReader reader, byte kind)
  {
    switch (kind)
    {
      case 0:
        ++this.ByteOffset;
        BooleanValue booleanValue = new BooleanValue();
        booleanValue.SetValue(reader.ReadBoolean());
        return booleanValue;
      case 1:
        this.ByteOffset += 4U;
        BranchTargetItem branchTarget = new BranchTargetItem();
        branchTarget.SetTarget(reader.ReadUInt32());
        return branchTarget;
      case 2:
      case 6:
        // Kinds 2 and 6 share a 4-byte signed encoding; both produce an Int32Item.
        this.ByteOffset += 4U;
        Int32Item int32Item = new Int32Item(reader.ReadInt32());
        return int32Item;
      case 3:
      case 7:
        // Kinds 3 and 7 read a single byte as the operand, so only one byte is added to the
        // offset.
        ++this.ByteOffset;
        StringValue stringValue = new StringValue();
        stringValue.SetValue(reader.ReadByte());
        return stringValue;
      case 4:
        this.ByteOffset += 4U;
        SingleValue singleValue = new SingleValue();
        singleValue.SetValue(reader.ReadSingle());
        return singleValue;
      case 5:
      // Kinds 5 and 12 both carry a 2-byte signed value.
      case 12:
        this.ByteOffset += 2U;
        Int16Value int16Value = new Int16Value();
        int16Value.SetValue(reader.ReadInt16());
        return int16Value;
      case 8:
        this.ByteOffset += 8U;
        DoubleItem doubleItem = new DoubleItem();
        doubleItem.SetValue(reader.ReadDouble());
        return doubleItem;
      case 9:
        // The count is read before the elements and is not range-checked here; a negative count
        // makes the array allocation throw.
        int count = reader.ReadInt32();
        Int32Item[] items = new Int32Item[count];
        for (int index = 0; index < count; ++index)
          items[index] = new Int32Item(reader.ReadInt32());
        // Accounts for the 4-byte count plus 4 bytes per element, e.g. a count of 3 advances the
        // offset by (3 + 1) * 4 = 16.
        this.ByteOffset += (uint) ((count + 1) * 4);
        ArrayItem arrayItem = new ArrayItem();
        arrayItem.SetItems(items);
        return arrayItem;
      case 10:
        this.ByteOffset += 8U;
        Int64Item int64Item = new Int64Item(reader.ReadInt64());
        return int64Item;
      // Kind 11 carries no payload, so nothing is read and the offset is unchanged.
      case 11:
        return null;
      // Any kind outside 0 to 12 is rejected instead of leaving the reader misaligned.
      default:
        throw new Exception(StringTable.Get(619639619));
    }
  }

  private void PushIndexValue(int index)
  {
    ArgumentItem argument = new ArgumentItem();
    argument.SetIndex(index);
    this.Push(argument);
  }

  /// <summary>
  /// Double-checked locking: the region table is built at most once under syncRoot, and the flag is
  /// set only after the shared field is assigned.
  /// </summary>
  private void EnsureLoaded()
  {
    if (!this.syncRoot.IsLoaded())
    {
      SyncLock syncLock = this.syncRoot;
      lock (syncLock)
      {
        if (!this.syncRoot.IsLoaded())
        {
          Dictionary<int, IlInterpreter.HandlerRegion> regions = this.BuildRegions(this.syncRoot);
          IlInterpreter.exceptionRegions = regions;
          this.NoOp();
          this.syncRoot.SetLoaded(true);
        }
      }
    }
    // Rebuilds outside the lock if the shared table is still null after the loaded flag was
    // observed set.
    if (IlInterpreter.exceptionRegions != null)
      return;
    IlInterpreter.exceptionRegions = this.BuildRegions(this.syncRoot);
  }

  private static void ExecuteLoadZero(IlInterpreter interpreter, StackItem item) => interpreter.StoreLocal(0);

  private static void ExecuteCompleteFrame(IlInterpreter interpreter, StackItem item) => interpreter.LeaveFrame();

  private static void ExecuteBranch(IlInterpreter interpreter, StackItem item)
  {
    Int16Value offset = (Int16Value) item;
    interpreter.StoreLocal(offset.GetValue());
  }

  private static void ExecuteLoadRef(IlInterpreter interpreter, StackItem item) => interpreter.LoadIndirect(false, false);

  /// <summary>
  /// Value types and generic parameters need unbox.any; reference types only need a cast, since
  /// unbox.any on them behaves as castclass anyway.
  /// </summary>
  private static void EmitUnbox(ILGenerator generator, Type type)
  {
    if (type.IsValueType || TypeHelper.Unwrap(type).IsGenericParameter)
      generator.Emit(OpCodes.Unbox_Any, type);
    else
      IlInterpreter.EmitCastClass(generator, type);
  }

  private static void ExecuteLoadIndirect(IlInterpreter interpreter, StackItem item) => interpreter.LoadIndirect(true, true);

  /// <summary>
  /// Pops one operand and converts it to uint; when checkOverflow is set, out-of-range values throw
  /// OverflowException instead of wrapping.
  /// </summary>
  private void ConvertStackToUInt32(bool checkOverflow)
  {
    StackItem value = this.PopOperand();
    uint result;
    switch (value.GetKind())
    {
      case 0:
        // Native int width depends on the process, so the value is narrowed through int on 32-bit
        // and through long on 64-bit.
        if (IntPtr.Size == 4)
          result = checkOverflow ? checked ((uint) (int) ((IntPtrItem) value).GetValue()) : (uint) (int) ((IntPtrItem) value).GetValue();
        else
          result = checkOverflow ? checked ((uint) (ulong) (long) ((IntPtrItem) value).GetValue()) : (uint) (long) ((IntPtrItem) value).GetValue();
        break;
      case 1:
        result = checkOverflow ? checked ((uint) ((Int32Item) value).GetValue()) : (uint) ((Int32Item) value).GetValue();
        break;
      case 8:
        result = checkOverflow ? checked ((uint) ((DoubleItem) value).GetValue()) : (uint) ((DoubleItem) value).GetValue();
        break;
      case 13:
        result = checkOverflow ? checked ((uint) ((Int64Item) value).GetValue()) : (uint) ((Int64Item) value).GetValue();
        break;
      case 19:
        result = checkOverflow ? checked ((uint) Convert.ToUInt64(((EnumItem) value).GetValue())) : (uint) Convert.ToUInt64(((EnumItem) value).GetValue());
        break;
      case 20:
        // On 32-bit a native unsigned value already fits in uint, so no overflow check is needed.
        if (UIntPtr.Size == 4)
          result = (uint) ((NativeUIntItem) value).GetValue();
        else
          result = checkOverflow ? checked ((uint) (ulong) ((NativeUIntItem) value).GetValue()) : (uint) (ulong) ((NativeUIntItem) value).GetValue();
        break;
      default:
        throw new InvalidOperationException();
    }
    // The uint is stored bit-for-bit in an Int32Item, e.g. 4294967295 is pushed as -1.
    this.Push(new Int32Item((int) result));
  }

  private static void ExecuteCallMethod(IlInterpreter interpreter, StackItem item)
  {
    MethodBase methodBase = ((MethodBaseValue) interpreter.PopOperand()).GetMethod();
    interpreter.InvokeMethod(methodBase, false);
  }

  private static void ExecuteFinish(IlInterpreter interpreter, StackItem item) => interpreter.LeaveFrame();

  private static BindingFlags BuildBindingFlags(bool isStatic)
  {
    BindingFlags bindingFlags = BindingFlags.Public | BindingFlags.NonPublic;
    if (isStatic)
      bindingFlags |= BindingFlags.Static;
    else
      bindingFlags |= BindingFlags.Instance;
    return bindingFlags;
  }

  /// <summary>
  /// Returns the string for a token, caching it in the shared token cache under a lock held for the
  /// whole lookup.
  /// </summary>
  private string GetCachedString(int token)
  {
    lock (IlInterpreter.tokenCache)
    {
      object cached;
      if (IlInterpreter.tokenCache.TryGetValue(token, out cached))
        return (string) cached;
      OperandValue operand = this.GetOperand(token);
      // Kind 0 operands are resolved from the module metadata and are not added to the cache, so
      // they are resolved again on each call.
      if (operand.GetKind() == 0)
        return this.declaringModule.ResolveString(operand.GetToken());
      string str = ((ConstantInstruction) operand.GetData()).GetString();
      IlInterpreter.tokenCache.Add(token, str);
      return str;
    }
  }

  private static void ExecuteAddressOf(IlInterpreter interpreter, StackItem item) => interpreter.ApplyArithmetic(true, false);

  private static bool IsNeverNull(object value) => false;

  /// <summary>
  /// A pending operand takes precedence over the top of the evaluation stack.
  /// </summary>
  private StackItem PeekPendingValue() => this.pendingOperand != null ? this.pendingOperand : this.evalStack.Peek();

  /// <summary>
  /// Builds a readable signature from the declaring type, method name and parameter type names;
  /// parameter types that fail to resolve become null entries.
  /// </summary>
  private string BuildSignatureName(MethodBody body)
  {
    Type type = this.ResolveType(body.GetDeclaringTypeToken(), false);
    LocalInfo[] parameters = body.GetParameterInfos();
    string[] strArray = new string[parameters.Length];
    for (int index = 0; index < parameters.Length; ++index)
      strArray[index] = this.ResolveType(parameters[index].GetTypeToken(), false)?.FullName;
    string str = string.Join(StringTable.Get(619638983), strArray);
    return $"{type.FullName}{StringTable.Get(619639833)}{body.GetName()}{StringTable.Get(619638992)}{str}{StringTable.Get(619638952)}";
  }

  /// <summary>
  /// Branches when the popped value is null, zero or false; the target is only recorded as pending
  /// here, and the jump is not taken immediately.
  /// </summary>
  private static void ExecuteBranchIfNull(IlInterpreter interpreter, StackItem item)
  {
    StackItem value = interpreter.PopOperand();
    bool flag = false;
    switch (value.GetKind())
    {
      case 0:
        flag = ((IntPtrItem) value).GetValue() == IntPtr.Zero;
        break;
      case 1:
        flag = ((Int32Item) value).GetValue() == 0;
        break;
      case 7:
        flag = ((ObjectSlot) value).GetValue() == null;
        break;
      case 13:
        flag = ((Int64Item) value).GetValue() == 0L;
        break;
      case 19:
        // Enum values count as "null" when they convert to false, that is, when their value is
        // zero.
        flag = !Convert.ToBoolean(((EnumItem) value).GetValue());
        break;
      case 20:
        flag = ((NativeUIntItem) value).GetValue() == UIntPtr.Zero;
        break;
      default:
        flag = value.ToObject() == null;
        break;
    }
    if (!flag)
      return;
    uint target = ((BranchTargetItem) item).GetTarget();
    interpreter.SetPendingLength(target);
  }

  private static void ExecutePush(IlInterpreter interpreter, StackItem item) => interpreter.Push(item);

  private static void ExecuteClearStack(IlInterpreter interpreter, StackItem item) => interpreter.ResetStack(false);

  private static void ExecuteBreak2(IlInterpreter interpreter, StackItem item) => interpreter.StoreLocal(2);

  private void ComparePushResult(bool first, bool second)
  {
    // Operands are popped right first because the right operand sits on top of the stack.
    StackItem right = this.PopOperand();
    StackItem left = this.PopOperand();
    this.Push(this.SubtractValues(left, right, first, second));
  }

  private static void ExecuteNewArray(IlInterpreter interpreter, StackItem item)
  {
    int token = ((Int32Item) item).GetValue();
    Type type = interpreter.ResolveType(token, true);
    // Pops the length before the dimensions array, so the dimensions must be pushed first by the
    // caller.
    long length = interpreter.PopLength();
    Array dimensions = (Array) interpreter.PopOperand().ToObject();
    ArrayCreationValue arrayValue = new ArrayCreationValue();
    arrayValue.SetArray(dimensions);
    arrayValue.SetElementType(type);
    arrayValue.SetLength(length);
    interpreter.Push(arrayValue);
  }

  private static void ExecuteUnsupported(IlInterpreter interpreter, StackItem item) => throw new NotSupportedException(StringTable.Get(619639141));

  private void PushLocalSlot(int index) => this.Push(this.localSlots[index].Clone());

  private static Exception BuildFieldAccessError(string typeName, string fieldName) => new FieldAccessException(IlInterpreter.JoinMessage(StringTable.Get(619640636) + typeName + StringTable.Get(619640592), StringTable.Get(619639111) + fieldName + StringTable.Get(619640592)));

  private static void ExecuteStoreField2(IlInterpreter interpreter, StackItem item) => interpreter.ExecuteCall(item);

  private static void ExecuteLoadConstant(IlInterpreter interpreter, StackItem item) => interpreter.PushInt32(7);

  /// <summary>
  /// Resolves a field by token through the shared cache; the access check runs on every call,
  /// including cache hits.
  /// </summary>
  private FieldInfo ResolveFieldInfo(int token)
  {
    lock (IlInterpreter.tokenCache)
    {
      bool cacheable = true;
      FieldInfo fieldInfo;
      object cached;
      if (IlInterpreter.tokenCache.TryGetValue(token, out cached))
      {
        fieldInfo = (FieldInfo) cached;
      }
      else
      {
        OperandValue operand = this.GetOperand(token);
        fieldInfo = this.ResolveField(token, operand, ref cacheable);
        // The resolver may clear cacheable, e.g. for fields that cannot be reused across calls, in
        // which case the field is resolved again next time.
        if (cacheable)
          IlInterpreter.tokenCache.Add(token, fieldInfo);
      }
      this.CheckAccess(fieldInfo);
      return fieldInfo;
    }
  }

  private static void ExecuteDebugBreak(IlInterpreter interpreter, StackItem item) => Debugger.Break();

  private static void ExecuteBinaryOp(IlInterpreter interpreter, StackItem item)
  {
    StackItem right = interpreter.PopOperand();
    StackItem left = interpreter.PopOperand();
    interpreter.Push(interpreter.AndValues(left, right));
  }

  private static void ExecuteSkip(IlInterpreter interpreter, StackItem item) => interpreter.LeaveFrame();

  /// <summary>
  /// Converts the popped value to ulong without overflow checks, except for doubles, where the
  /// checked cast throws on negatives, NaN and values too large.
  /// </summary>
  private static void ConvertStackToULong(IlInterpreter interpreter, StackItem item)
  {
    StackItem value = interpreter.PopOperand();
    ulong result;
    switch (value.GetKind())
    {
      case 0:
        if (IntPtr.Size == 4)
          result = (uint) (int) ((IntPtrItem) value).GetValue();
        else
          result = (ulong) (long) ((IntPtrItem) value).GetValue();
        break;
      case 1:
        // Int32 values are reinterpreted as unsigned before widening, e.g. -1 becomes 4294967295
        // rather than being sign-extended.
        result = (uint) ((Int32Item) value).GetValue();
        break;
      case 8:
        result = checked ((ulong) ((DoubleItem) value).GetValue());
        break;
      case 13:
        result = (ulong) ((Int64Item) value).GetValue();
        break;
      case 19:
        result = Convert.ToUInt64(((EnumItem) value).GetValue());
        break;
      default:
        throw new InvalidOperationException();
    }
    interpreter.Push(new Int64Item((long) result));
  }

  private static void ExecuteConvertUInt(IlInterpreter interpreter, StackItem item) => interpreter.ConvertStackToUInt32(false);

  private void SetPendingLength(uint length) => this.pendingLength = new uint?(length);

  /// <summary>
  /// Unsigned or unordered less-than: integers compare as unsigned, and any NaN makes the result
  /// true.
  /// </summary>
  private static bool IsLessThan(StackItem left, StackItem right)
  {
    bool flag = false;
    switch (left.GetKind())
    {
      case 1:
        if (right.GetKind() == 19)
          return IlInterpreter.IsLessThan(left, new Int32Item(Convert.ToInt32(((EnumItem) right).GetValue())));
        flag = (uint) ((Int32Item) left).GetValue() < (uint) ((Int32Item) right).GetValue();
        break;
      case 8:
        double num1 = ((DoubleItem) left).GetValue();
        double num2 = ((DoubleItem) right).GetValue();
        flag = num1 < num2 || double.IsNaN(num1) || double.IsNaN(num2);
        break;
      case 13:
        if (right.GetKind() == 19)
          return IlInterpreter.IsLessThan(left, new Int64Item(Convert.ToInt64(((EnumItem) right).GetValue())));
        if (right.GetKind() == 1)
          return IlInterpreter.IsLessThan(left, new Int64Item((long) ((Int32Item) right).GetValue()));
        flag = (ulong) ((Int64Item) left).GetValue() < (ulong) ((Int64Item) right).GetValue();
        break;
      case 19:
        // An enum on the left is widened to Int64 and the comparison is retried.
        return IlInterpreter.IsLessThan(new Int64Item(Convert.ToInt64(((EnumItem) left).GetValue())), right);
    }
    // Unhandled left kinds fall through and return false.
    return flag;
  }

  private static void ExecuteDuplicate2(IlInterpreter interpreter, StackItem item) => interpreter.Push(item);

  /// <summary>
  /// Reads the body fields in a fixed order (locals, parameters, max stack, flags, name token,
  /// code) that must match the writer exactly.
  /// </summary>
  private MethodBody ReadMethodBody(BodyReader reader)
  {
    MethodBody body = new MethodBody();
    body.SetLocals(this.ReadLocals(reader));
    body.SetParameterInfos(this.ReadParameterInfos(reader));
    body.SetMaxStack(reader.ReadInt32());
    body.SetFlags(reader.ReadByte());
    body.SetNameToken(reader.ReadInt32());
    body.SetCode(reader.ReadBytes());
    return body;
  }

  /// <summary>
  /// Every branch narrows to ushort checked, so out-of-range values always throw, e.g. 70000 or -1.
  /// </summary>
  private static void ConvertStackToUShort(IlInterpreter interpreter, StackItem item)
  {
    StackItem value = interpreter.PopOperand();
    ushort result;
    switch (value.GetKind())
    {
      case 0:
        if (IntPtr.Size == 4)
          result = checked ((ushort) (uint) (int) ((IntPtrItem) value).GetValue());
        else
          result = checked ((ushort) (ulong) (long) ((IntPtrItem) value).GetValue());
        break;
      case 1:
        result = checked ((ushort) (uint) ((Int32Item) value).GetValue());
        break;
      case 8:
        result = checked ((ushort) ((DoubleItem) value).GetValue());
        break;
      case 13:
        result = checked ((ushort) (ulong) ((Int64Item) value).GetValue());
        break;
      case 19:
        result = checked ((ushort) Convert.ToUInt64(((EnumItem) value).GetValue()));
        break;
      default:
        throw new InvalidOperationException();
    }
    interpreter.Push(new Int32Item((int) result));
  }

  private static void ExecuteLoadType(IlInterpreter interpreter, StackItem item) => interpreter.LoadTypedValue(typeof (int));

  private static void ExecuteLoadLocal(IlInterpreter interpreter, StackItem item) => interpreter.PushLocalSlot(2);

  private static void ExecuteSubtract(IlInterpreter interpreter, StackItem item) => interpreter.ApplyArithmetic(false, false);

  private static void ExecuteHalt(IlInterpreter interpreter, StackItem item) => interpreter.LeaveFrame();

  /// <summary>
  /// Resolves a method or constructor by token under the cache lock. Generic methods and members of
  /// generic types are never cached, because their resolution depends on type arguments.
  /// </summary>
  [DebuggerNonUserCode]
  private MethodBase ResolveMethodBase(int token, OperandValue operand)
  {
    lock (IlInterpreter.tokenCache)
    {
      bool cacheable = true;
      object cached;
      if (IlInterpreter.tokenCache.TryGetValue(token, out cached))
        return (MethodBase) cached;
      if (operand.GetKind() == 0)
      {
        MethodBase resolved = this.declaringModule.ResolveMethod(operand.GetToken());
        IlInterpreter.tokenCache.Add(token, resolved);
        return resolved;
      }
      MethodSignature signature = (MethodSignature) operand.GetData();
      if (signature.IsGenericMethod())
        return this.ResolveGenericMethod(signature);
      Type type = this.ResolveType(signature.GetDeclaringType().GetToken(), false);
      Type returnType = this.ResolveType(signature.GetReturnType().GetToken(), true);
      Type[] types = new Type[signature.GetParameterTypes().Length];
      for (int index = 0; index < types.Length; ++index)
        types[index] = this.ResolveType(signature.GetParameterTypes()[index].GetToken(), true);
      if (type.IsGenericType)
        cacheable = false;
      // This name marks a constructor, which is looked up with instance binding only.
      if (signature.GetName() == StringTable.Get(619640654))
      {
        ConstructorInfo constructor = type.GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null, CallingConventions.Any, types, null);
        if (constructor == null)
          throw new Exception();
        if (cacheable)
          IlInterpreter.tokenCache.Add(token, constructor);
        return constructor;
      }
      BindingFlags bindingFlags = IlInterpreter.BuildBindingFlags(signature.IsStatic());
      MethodInfo methodInfo = null;
      try
      {
        methodInfo = type.GetMethod(signature.GetName(), bindingFlags, null, CallingConventions.Any, types, null);
      }
      catch (AmbiguousMatchException)
      {
        foreach (MethodInfo method in type.GetMethods(bindingFlags))
        {
          if (!(method.Name != signature.GetName()) && (object) method.ReturnType == (object) returnType)
          {
            ParameterInfo[] parameters = method.GetParameters();
            if (parameters.Length == types.Length)
            {
              bool mismatch = false;
              for (int index = 0; index < types.Length; ++index)
              {
                if ((object) parameters[index].ParameterType != (object) types[index])
                {
                  mismatch = true;
                  break;
                }
              }
              if (!mismatch)
              {
                methodInfo = method;
                break;
              }
            }
          }
        }
      }
      if (methodInfo == null)
        throw new Exception(string.Format(StringTable.Get(619640666), type.Name, signature.GetName()));
      if (cacheable)
        IlInterpreter.tokenCache.Add(token, methodInfo);
      return methodInfo;
    }
  }

  private static void ExecuteLoadMethod(IlInterpreter interpreter, StackItem item)
  {
    Int32Item tokenItem = (Int32Item) item;
    MethodBase method = interpreter.ResolveMethodBase(tokenItem.GetValue());
    MethodBaseValue methodValue = new MethodBaseValue();
    methodValue.SetMethod(method);
    interpreter.Push(methodValue);
  }

  private static void ExecuteLoadNullString(IlInterpreter interpreter, StackItem item) => interpreter.PushValue(TypeHelper.NullString);

  /// <summary>
  /// A generic parameter matches anything unless its argument info reports unmet constraints;
  /// otherwise matchCost comes from TypeMatcher.
  /// </summary>
  private bool TryMatchType(Type type, OperandValue operand, out int matchCost)
  {
    matchCost = 0;
    GenericArgInfo genericArg = (GenericArgInfo) operand.GetData();
    if (TypeHelper.Unwrap(type).IsGenericParameter)
    {
      if (genericArg != null && !genericArg.IsSatisfied())
        return false;
      return true;
    }
    Type candidate = this.ResolveType(operand.GetToken(), false);
    if (!TypeMatcher.TryMatch(type, candidate, out matchCost))
      return false;
    return true;
  }

  private static void ExecuteStoreIfLess(IlInterpreter interpreter, StackItem item)
  {
    // The right operand is popped first, so the comparison is (second-from-top < top).
    StackItem right = interpreter.PopOperand();
    if (IlInterpreter.IsLessThan(interpreter.PopOperand(), right))
    {
      uint target = ((BranchTargetItem) item).GetTarget();
      interpreter.SetPendingLength(target);
    }
  }
}
