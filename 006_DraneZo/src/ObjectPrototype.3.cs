/*
 * Builds the base object prototype for the script engine. It installs the constructor function,
 * getter and setter definers and lookups, and an accessor pair that reads and replaces an object's
 * prototype. It also installs a type tag formatter, a locale method that forwards to the function
 * stored under the formatter's key, value conversion, and tests for own properties, prototype
 * chains and enumerability. Most methods first turn the receiver into an object with
 * ValueConverter.ToObject. Writes and definitions on this prototype are intercepted so that
 * changeFlags records which kinds of key were touched.
 */
using System;

internal sealed class ObjectPrototype : FormulaBase
{
  private readonly PrimitiveLibrary constructorFunction;
  /// <summary>
  /// Accumulates one bit per kind of key written to this prototype: array index, symbol or plain
  /// name. This class only ORs bits in.
  /// </summary>
  internal PrototypeChangeFlags changeFlags;

  internal ObjectPrototype(EvaluationContext2 a, CellReference b, PrimitiveLibrary c)
    : base(a, b)
  {
    this.constructorFunction = c;
  }

  protected override void RegisterBuiltins()
  {
    SymbolKey key1 = (SymbolKey) StringTable2.GetString2(2121420413 /*0x7E8F577D*/);
    SymbolKey key2 = (SymbolKey) StringTable2.GetString2(2121117887 /*0x7E898C7F*/);
    SymbolKey key3 = (SymbolKey) StringTable2.GetString2(2121117846 /*0x7E898C56*/);
    SymbolKey key4 = (SymbolKey) StringTable2.GetString2(2121407262 /*0x7E8F513E*/);
    SymbolKey key5 = (SymbolKey) StringTable2.GetString2(2121407349 /*0x7E8F5195*/);
    SymbolKey key6 = (SymbolKey) StringTable2.GetString2(2121181158 /*0x7E8A4226*/);
    SymbolKey key7 = (SymbolKey) StringTable2.GetString2(2121422270 /*0x7E8FE57E*/);
    SymbolKey key8 = (SymbolKey) StringTable2.GetString2(2121422253 /*0x7E8FE56D*/);
    SymbolKey key9 = (SymbolKey) StringTable2.GetString2(2121422802 /*0x7E8FE792*/);
    SymbolKey key10 = (SymbolKey) StringTable2.GetString2(2121406704 /*0x7E8F1530*/);
    SymbolKey key11 = (SymbolKey) StringTable2.GetString2(2121406693 /*0x7E8F1525*/);
    SymbolKey key12 = (SymbolKey) StringTable2.GetString2(2121406681 /*0x7E8F1519*/);
    // Capacity twelve matches the twelve keys registered below.
    FunctionTable table = new FunctionTable(12, false);
    table[key1] = new ValueWrapper2((ScriptValue) this.constructorFunction, ValueKind2.NonEnumerable);
    table[key2] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121117887 /*0x7E898C7F*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.DefineGetter), 2, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key3] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121117846 /*0x7E898C56*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.DefineSetter), 2, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    // The getter lookup walks the chain from the receiver, and the first object that has the key
    // decides. An accessor yields its getter, and a data property yields undefined. A key found on
    // no object also gives undefined.
    table[key4] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121407262 /*0x7E8F513E*/), (Func<ScriptValue, ScriptValue[], ScriptValue>) ((a, b) =>
    {
      ResultValue2 current = ValueConverter.ToObject(this.Context, a);
      ScriptValue x = ValueConverter.ToPropertyKey(ValueArrayExtensions.GetOrDefault(b, 0));
      do
      {
        ValueWrapper2 descriptor = current.GetInfo(x);
        if ((object) descriptor != (object) ValueWrapper2.Missing)
        {
          if (descriptor.IsAccessorDescriptor())
            return descriptor.GetGetter() ?? ScriptValue.Undefined;
          return ScriptValue.Undefined;
        }
        current = current.GetPrototypeOf();
      }
      while (current != null);
      return ScriptValue.Undefined;
    }), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key5] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121407349 /*0x7E8F5195*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.LookupSetter), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    // This entry is an accessor pair rather than a plain value. Its getter returns the receiver's
    // prototype, or null when there is none. Its setter is SetPrototype.
    table[key6] = new Binding((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121117837 /*0x7E898C4D*/), (Func<ScriptValue, ScriptValue[], ScriptValue>) ((a, b) => (ScriptValue) ValueConverter.ToObject(this.Context, a).GetPrototypeOf() ?? ScriptValue.Null), 0, ValueKind2.Configurable), (ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121117921 /*0x7E898CA1*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetPrototype), 0, ValueKind2.Configurable), new bool?(false), new bool?(true));
    table[key7] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121422270 /*0x7E8FE57E*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.FormatTypeTag), 0, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key8] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121422253 /*0x7E8FE56D*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.ToLocaleString), 0, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key9] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121422802 /*0x7E8FE792*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.ValueOf), 0, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key10] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121406704 /*0x7E8F1530*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.HasProperty), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key11] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121406693 /*0x7E8F1525*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.IsPrototypeOf), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key12] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2121406681 /*0x7E8F1519*/), new Func<ScriptValue, ScriptValue[], ScriptValue>(this.PropertyIsEnumerable), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    FunctionTable properties = table;
    this.SetProperties(properties);
  }

  public override bool SetPropertyHook(ScriptValue a, ValueWrapper2 b)
  {
    // The change is recorded before the base write runs, so the flag is set whatever the base hook
    // then returns.
    this.RecordChange(a);
    return base.SetPropertyHook(a, b);
  }

  protected internal override void DefineOwnPropertyHook(ScriptValue a, ValueWrapper2 b)
  {
    // Definitions are recorded the same way as plain writes.
    this.RecordChange(a);
    base.DefineOwnPropertyHook(a, b);
  }

  private void RecordChange(ScriptValue a)
  {
    // EnsureInitialized runs first. A key that TryGetArrayIndex accepts, such as one parsing to 3,
    // sets ArrayIndex. Symbols set Symbol, and every other key sets Named.
    this.EnsureInitialized();
    uint b;
    if (ArgumentBuilder.TryGetArrayIndex(a, out b))
      this.changeFlags |= PrototypeChangeFlags.ArrayIndex;
    else
      this.changeFlags |= ValueChecks.IsSymbol(a) ? PrototypeChangeFlags.Symbol : PrototypeChangeFlags.Named;
  }

  private ScriptValue DefineGetter(ScriptValue a, ScriptValue[] b)
  {
    ResultValue2 target = ValueConverter.ToObject(this.Context, a);
    ScriptValue name = ValueArrayExtensions.GetOrDefault(b, 0);
    ScriptValue getter = ValueArrayExtensions.GetOrDefault(b, 1);
    // Only reference values are accepted; anything else raises a type error before the key is
    // converted.
    if (!getter.IsReferenceValue())
      ErrorReporter.ThrowTypeError(this.Context, StringTable2.GetString2(2121117909 /*0x7E898CD5*/));
    // The binding has only a getter, with the setter slot null. DefinePropertyOrThrow applies it
    // to the converted key on the target.
    Binding binding = new Binding(getter, (ScriptValue) null, new bool?(true), new bool?(true));
    ScriptValue x = ValueConverter.ToPropertyKey(name);
    target.DefinePropertyOrThrow(x, binding);
    return ScriptValue.Undefined;
  }

  private ScriptValue DefineSetter(ScriptValue a, ScriptValue[] b)
  {
    ResultValue2 target = ValueConverter.ToObject(this.Context, a);
    ScriptValue name = ValueArrayExtensions.GetOrDefault(b, 0);
    ScriptValue setter = ValueArrayExtensions.GetOrDefault(b, 1);
    if (!setter.IsReferenceValue())
      ErrorReporter.ThrowTypeError(this.Context, StringTable2.GetString2(2121117909 /*0x7E898CD5*/));
    // Mirrors DefineGetter, with the function in the setter slot and the getter slot null.
    Binding binding = new Binding((ScriptValue) null, setter, new bool?(true), new bool?(true));
    ScriptValue x = ValueConverter.ToPropertyKey(name);
    target.DefinePropertyOrThrow(x, binding);
    return ScriptValue.Undefined;
  }

  private ScriptValue LookupSetter(ScriptValue a, ScriptValue[] b)
  {
    ResultValue2 current = ValueConverter.ToObject(this.Context, a);
    ScriptValue x = ValueConverter.ToPropertyKey(ValueArrayExtensions.GetOrDefault(b, 0));
    // The same chain walk as the getter lookup above, but it returns the setter of the first
    // accessor found.
    do
    {
      ValueWrapper2 descriptor = current.GetInfo(x);
      if ((object) descriptor != (object) ValueWrapper2.Missing)
      {
        if (descriptor.IsAccessorDescriptor())
          return descriptor.GetSetter() ?? ScriptValue.Undefined;
        return ScriptValue.Undefined;
      }
      current = current.GetPrototypeOf();
    }
    while (current != null);
    return ScriptValue.Undefined;
  }

  private ScriptValue PropertyIsEnumerable(ScriptValue a, ScriptValue[] b)
  {
    // Only the receiver's own descriptor is consulted, so inherited properties give false.
    ScriptValue x = ValueConverter.ToPropertyKey(b[0]);
    ValueWrapper2 descriptor = ValueConverter.ToObject(this.Context, a).GetInfo(x);
    if ((object) descriptor == (object) ValueWrapper2.Missing)
      return BooleanValue.False;
    return (ScriptValue) descriptor.IsEnumerable();
  }

  /// <summary>
  /// Returns the receiver converted to an object.
  /// </summary>
  private ScriptValue ValueOf(ScriptValue a, ScriptValue[] b) => (ScriptValue) ValueConverter.ToObject(this.Context, a);

  private ScriptValue IsPrototypeOf(ScriptValue a, ScriptValue[] b)
  {
    ScriptValue candidate = b[0];
    // A candidate that is not an object gives false at once.
    if (!candidate.IsObject())
      return BooleanValue.False;
    ResultValue2 current = ValueChecks.AsObject(candidate);
    ResultValue2 target = ValueConverter.ToObject(this.Context, a);
    // The walk starts from the candidate's prototype, so no object counts as its own prototype.
    // For a chain c to p to null, testing p on c gives true at the first step, and testing c on c
    // gives false once null is reached.
    do
    {
      current = current.GetPrototypeInternal();
      if (current == null)
        return BooleanValue.False;
    }
    while (target != current);
    return BooleanValue.True;
  }

  private ScriptValue ToLocaleString(ScriptValue a, ScriptValue[] b)
  {
    // Looks up the function under the same key that FormatTypeTag is registered with, and calls it
    // with the original receiver and arguments. A missing or non-applicable value raises a type
    // error.
    IFunctionApplier applier = ValueConverter.ToObject(this.Context, a).GetProperty((ScriptValue) StringTable2.GetString2(2121422270 /*0x7E8FE57E*/)) as IFunctionApplier;
    if (applier == null)
      ErrorReporter.ThrowTypeError(this.Context, StringTable2.GetString2(2121110657 /*0x7E88A0C1*/));
    return ValueConverter.Unwrap(applier.Apply(a, b));
  }

  public ScriptValue FormatTypeTag(ScriptValue a, ScriptValue[] b)
  {
    // Undefined and null map to fixed strings before ToObject is reached.
    if (ValueChecks.IsUndefined(a))
      return (ScriptValue) StringTable2.GetString2(2121118514 /*0x7E898D72*/);
    if (ValueChecks.IsNull(a))
      return (ScriptValue) StringTable2.GetString2(2121118507 /*0x7E898D6B*/);
    ResultValue2 target = ValueConverter.ToObject(this.Context, a);
    bool flag = target.IsArray();
    ScriptValue tag = target.GetProperty((ScriptValue) Keys2.ToStringTag);
    // A string-valued ToStringTag property wins. Otherwise the tag comes from the first match
    // among array, reference value and other object. ConstraintCheckedType counts as a plain
    // Object, and any other object uses the name of its GetClassKind.
    if (!ValueChecks.IsString(tag))
    {
      if (flag)
        tag = (ScriptValue) StringTable2.GetString2(2121508883 /*0x7EA67F13*/);
      else if (target.IsReferenceValue())
        tag = (ScriptValue) StringTable2.GetString2(2122048786 /*0x7EC33D12*/);
      else
        tag = (ScriptValue) (target is ConstraintCheckedType ? JsValueKind.Object : target.GetClassKind()).ToString();
    }
    // The result joins a fixed prefix, the tag text and a fixed suffix.
    string str = StringTable2.GetString2(2121407340 /*0x7E8F516C*/);
    string strB = tag != null ? tag.ToString() : (string) null;
    return (ScriptValue) (str + strB + StringTable2.GetString2(2122303913 /*0x7ED805E9*/));
  }

  public ScriptValue HasProperty(ScriptValue a, ScriptValue[] b)
  {
    ScriptValue x = ValueConverter.ToPropertyKey(b[0]);
    // Own-property test only: the result is true when GetInfo finds a descriptor on the object
    // itself.
    return (ScriptValue) ((object) ValueConverter.ToObject(this.Context, a).GetInfo(x) != (object) ValueWrapper2.Missing);
  }

  private ScriptValue SetPrototype(ScriptValue a, ScriptValue[] b)
  {
    // Undefined or null receivers are rejected first. After that, only an object receiver with an
    // object or null prototype is acted on. Any other combination returns undefined and changes
    // nothing.
    ValueConverter.RequireObjectCoercible(this.Host, a);
    ScriptValue prototype = ValueArrayExtensions.GetOrDefault(b, 0);
    ResultValue2 target = a as ResultValue2;
    if ((prototype.IsObject() || ValueChecks.IsNull(prototype)) && target != null)
    {
      // A failed Contains check on the new prototype raises a type error; success returns
      // undefined.
      if (!target.Contains(prototype))
        ErrorReporter.ThrowTypeError(this.Context, StringTable2.GetString2(2121118495 /*0x7E898D5F*/));
      return ScriptValue.Undefined;
    }
    return ScriptValue.Undefined;
  }
}
