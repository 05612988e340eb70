/*
 * Builds the prototype for a weak-keyed table type in the script engine. It installs a numeric
 * value, the constructor function, four native methods and a string tag symbol. Each method checks
 * its receiver through GetTable and then delegates to that table's Get, Has, Remove or Set. The
 * prototype object comes in through the constructor, and RegisterBuiltins fills in the properties.
 */
using System.Collections.Generic;

internal sealed class ObjectFunctionRegistry : FormulaBase
{
  /// <summary>
  /// The function object passed in at construction, which RegisterBuiltins stores with the
  /// non-enumerable locked kind.
  /// </summary>
  private readonly RequestQueueBase constructorFunction;

  internal ObjectFunctionRegistry(EvaluationContext2 a, CellReference b, RequestQueueBase c, ObjectPrototype d)
    : base(a, b)
  {
    this.Prototype = d;
    this.constructorFunction = c;
  }

  protected override void RegisterBuiltins()
  {
    SymbolKey key1 = (SymbolKey) StringTable2.GetString2(2122286430 /*0x7ED60D5E*/);
    SymbolKey key2 = (SymbolKey) StringTable2.GetString2(2121420413 /*0x7E8F577D*/);
    SymbolKey key3 = (SymbolKey) StringTable2.GetString2(2122052379 /*0x7EC2FA5B*/);
    SymbolKey key4 = (SymbolKey) StringTable2.GetString2(2122181234 /*0x7EC52E72*/);
    SymbolKey key5 = (SymbolKey) StringTable2.GetString2(2122052469 /*0x7EC2FAB5*/);
    SymbolKey key6 = (SymbolKey) StringTable2.GetString2(2122052479 /*0x7EC2FABF*/);
    // Capacity six matches the six keys below. SetEntry is registered with two expected arguments
    // and the other methods with one.
    FunctionTable table = new FunctionTable(6, false);
    table[key1] = new ValueWrapper2((ScriptValue) 0, ValueKind2.Configurable);
    table[key2] = new ValueWrapper2((ScriptValue) this.constructorFunction, ValueKind2.NonEnumerableLocked);
    table[key3] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2122052379 /*0x7EC2FA5B*/), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.HasEntry), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key4] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2122181234 /*0x7EC52E72*/), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetEntry), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key5] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2122052469 /*0x7EC2FAB5*/), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.DeleteEntry), 1, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    table[key6] = new ValueWrapper2((ScriptValue) new NativeFunction(this.GetRealm(), StringTable2.GetString2(2122052479 /*0x7EC2FABF*/), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.SetEntry), 2, ValueKind2.Configurable), ValueKind2.NonEnumerable);
    FunctionTable properties = table;
    this.SetProperties(properties);
    ArgumentSet symbols = new ArgumentSet(1);
    // A single symbol entry: the string tag symbol gets a fixed string and the flags false, false,
    // true.
    symbols[Keys2.ToStringTag] = new ValueWrapper2((ScriptValue) StringTable2.GetString2(2121120148 /*0x7E899334*/), new bool?(false), new bool?(false), new bool?(true));
    this.SetSymbols(symbols);
  }

  /// <summary>
  /// A missing key argument is passed on as whatever GetOrDefault returns for index 0.
  /// </summary>
  private ScriptValue GetEntry(ScriptValue a, ScriptValue[] b) => this.GetTable(a).Get(ValueArrayExtensions.GetOrDefault(b, 0));

  private ScriptValue HasEntry(ScriptValue a, ScriptValue[] b)
  {
    WeakKeyTable table = this.GetTable(a);
    // With no arguments the result is false without asking the table.
    return b.Length != 0 && table.Has(ValueArrayExtensions.GetOrDefault(b, 0)) ? BooleanValue.True : BooleanValue.False;
  }

  private ScriptValue SetEntry(ScriptValue a, ScriptValue[] b)
  {
    this.GetTable(a).Set(ValueArrayExtensions.GetOrDefault(b, 0), ValueArrayExtensions.GetOrDefault(b, 1));
    // Returns the receiver itself, so calls can be chained.
    return a;
  }

  private ScriptValue DeleteEntry(ScriptValue a, ScriptValue[] b)
  {
    // The result reports whether the table's Remove removed an entry.
    return this.GetTable(a).Remove(ValueArrayExtensions.GetOrDefault(b, 0)) ? BooleanValue.True : BooleanValue.False;
  }

  private WeakKeyTable GetTable(ScriptValue a)
  {
    WeakKeyTable table = a as WeakKeyTable;
    // Any receiver that is not a WeakKeyTable raises a type error through the evaluation context.
    if (!(a is WeakKeyTable))
      ErrorReporter.ThrowTypeError(this.Context, StringTable2.GetString2(2121114303 /*0x7E889E3F*/));
    return table;
  }
}
