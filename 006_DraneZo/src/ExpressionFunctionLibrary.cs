/*
 * Sets up a script function prototype. The constructor stores the prototype and a numeric
 * property. RegisterFunctions installs native callbacks that call the receiver with an explicit
 * this value, call it with arguments taken from an array-like value, bind it, or convert it to a
 * string, plus a prototype-chain check.
 */
using System;
internal sealed class ExpressionFunctionLibrary: FunctionBase
{
internal ExpressionFunctionLibrary(EvaluationContext2 a, CellReference b, ObjectPrototype c): base(a, b, StringValue.Empty)
{
doqz = c;
dgxd = new ValueWrapper2((ScriptValue)NumberValue.chet, (ValueKind2)16);
}
protected override void RegisterFunctions()
{
// Capacity 7 matches the seven entries added below, and the filled table goes to dork.
FunctionTable cruqh1fl0 = new FunctionTable(7, false);
SymbolKey a = (SymbolKey)StringTable2.GetString2(2121420413);
cruqh1fl0[a] = new ValueWrapper2((ScriptValue)dgxk.ezoz().feyq(), (ValueKind2)22);
SymbolKey b = (SymbolKey)StringTable2.GetString2(2121422270);
cruqh1fl0[b] = new ValueWrapper2((ScriptValue)new NativeFunction(dora, StringTable2.GetString2(2121422270), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(ToStringFunction), 0, (ValueKind2)16), (ValueKind2)20);
SymbolKey c = (SymbolKey)StringTable2.GetString2(2121420401);
cruqh1fl0[c] = new ValueWrapper2((ScriptValue)new NativeFunction(dora, StringTable2.GetString2(2121420401), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(ApplyFunction), 2, (ValueKind2)16), (ValueKind2)20);
SymbolKey d = (SymbolKey)StringTable2.GetString2(2121857941);
cruqh1fl0[d] = new ValueWrapper2((ScriptValue)new NativeFunction(dora, StringTable2.GetString2(2121857941), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(CallFunction), 1, (ValueKind2)16), (ValueKind2)20);
SymbolKey e = (SymbolKey)StringTable2.GetString2(2121819318);
cruqh1fl0[e] = new ValueWrapper2((ScriptValue)new NativeFunction(dora, StringTable2.GetString2(2121819318), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(BindFunction), 1, (ValueKind2)16), (ValueKind2)20);
SymbolKey f = (SymbolKey)StringTable2.GetString2(2121419885);
cruqh1fl0[f] = new Binding.SpecialFunction(dora, (ValueKind2)272);
SymbolKey g = (SymbolKey)StringTable2.GetString2(2121106945);
cruqh1fl0[g] = new Binding.SpecialFunction(dora, (ValueKind2)272);
FunctionTable h = cruqh1fl0;
dork(h);
// The prototype-chain check lives in a separate one-entry set keyed by Keys2.frrp and is handed to
// dorl.
ArgumentSet cru509k39 = new ArgumentSet(1);
Identifier i = Keys2.frrp;
cru509k39[i] = new ValueWrapper2((ScriptValue)new NativeFunction(dora, StringTable2.GetString2(2121106958), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(CheckPrototypeChain), 1, (ValueKind2)16), (ValueKind2)42);
ArgumentSet j = cru509k39;
dorl(j);
}
private static ScriptValue CheckPrototypeChain(ScriptValue a, ScriptValue[] b)
{
// A missing first argument is replaced by GetOrDefault's default value.
return (ScriptValue)a.IsInPrototypeChain(ValueArrayExtensions.GetOrDefault(b, 0));
}
private ScriptValue BindFunction(ScriptValue a, ScriptValue[] b)
{
ResultValue2 c = a as ResultValue2;
// The receiver must be both a function applier and a ResultValue2; otherwise an error is reported
// and null returned.
if ((a as IFunctionApplier) == null || (ScriptValue)c == (ScriptValue)null)
{
ErrorReporter.bvpl(dgxk, StringTable2.GetString2(2121107049));
return null;
}
NumberValue cruwkjr1z;
ResultValue2 d = c;
ScriptValue e = ValueArrayExtensions.GetOrDefault(b, 0);
// The first argument becomes the bound this value, and the remaining arguments are pre-supplied.
FunctionCall cru8ijo88 = CreateBoundFunction(d, e, ValueArrayExtensions.Skip(b, 1));
// The bound count is derived from the target's fzpv property: a non-number gives chet, and chfe
// keeps the value. Otherwise the number of pre-supplied arguments is subtracted, floored at 0. For
// example, 3 with b = [t, x, y] gives 3 - 2 = 1; with five pre-supplied arguments it gives 0.
if (d.dorq(Constant.fzpv))
{
ScriptValue f = d.GetProperty((ScriptValue)Constant.fzpv);
NumberValue g = f as NumberValue;
if ((object)g == null)
{
cruwkjr1z = NumberValue.chet;
}
else if (g.chfe())
{
cruwkjr1z = g;
}
else if (g.chff())
{
cruwkjr1z = NumberValue.chet;
}
else
{
long n = (long)ValueConverter.crfi(f);
int j = System.Math.Max(0, b.Length - 1);
cruwkjr1z = NumberValue.chey((ulong)System.Math.Max(n - j, 0L));
}
}
else
{
cruwkjr1z = NumberValue.chet;
}
cru8ijo88.dory(Constant.fzpv, new ValueWrapper2((ScriptValue)cruwkjr1z, (ValueKind2)16));
ScriptValue h = d.GetProperty((ScriptValue)Constant.fzpw);
// A name value that fails edpl becomes the empty string before dosf joins it with a string-table
// text.
if (!ValueChecks.edpl(h))
{
h = StringValue.Empty;
}
cru8ijo88.dosf(h, StringTable2.GetString2(2121107121));
return cru8ijo88;
}
private FunctionCall CreateBoundFunction(ResultValue2 a, ScriptValue b, ScriptValue[] c)
{
ResultValue2 d = a.__nbf6bbbe1e956e3d346a21648();
return new FunctionCall(dora, dgxk, d, a, b, c);
}
private ScriptValue ToStringFunction(ScriptValue a, ScriptValue[] b)
{
// Only object reference values are converted; anything else reports an error and returns null.
if (a.IsObject() && a.IsReferenceValue())
{
return (ScriptValue)a.ToString();
}
ErrorReporter.bvpl(dgxk, StringTable2.GetString2(2121107133));
return null;
}
private ScriptValue ApplyFunction(ScriptValue a, ScriptValue[] b)
{
IFunctionApplier c = a as IFunctionApplier;
if (c == null)
{
ErrorReporter.bvpl(dgxk, null);
}
ScriptValue d = ValueArrayExtensions.GetOrDefault(b, 0);
ScriptValue e = ValueArrayExtensions.GetOrDefault(b, 1);
// When edpg holds for the second argument, Apply gets an empty list; otherwise the elements come
// from ResolveArguments.
if (ValueChecks.edpg(e))
{
return c.Apply(d, ValueArrayExtensions.EmptyValues);
}
ScriptValue[] f = ResolveArguments(dgxk, e, null);
return c.Apply(d, f);
}
internal static ScriptValue[] ResolveArguments(CellReference a, ScriptValue b, JsTypeFlags? c)
{
ResultValue2 d = b as ResultValue2;
if (d == null)
{
ErrorReporter.bvpl(a, null);
}
ArrayBuffer e = ArrayBuffer.dcus(d);
// Without explicit flags, the value 351 is passed to the element reader.
int g = 351;
if (c.HasValue)
{
g = (int)c.GetValueOrDefault();
}
JsTypeFlags cruekpu78 = (JsTypeFlags)g;
return e.__nff1ec6a71a4021e0ee7cfd7a(cruekpu78);
}
private ScriptValue CallFunction(ScriptValue a, ScriptValue[] b)
{
ScriptValue[] cru509k39;
IFunctionApplier c = a as IFunctionApplier;
if (c == null)
{
ErrorReporter.bvpl(dgxk, null);
}
// Arguments after the first are copied into a new array, so zero or one argument gives an empty
// list. For example, b = [t, 1, 2] calls Apply(t, [1, 2]).
ScriptValue[] d = new ScriptValue[0];
cru509k39 = d;
if (b.Length > 1)
{
ScriptValue[] e = new ScriptValue[b.Length - 1];
cru509k39 = e;
System.Array.Copy(b, 1, cru509k39, 0, b.Length - 1);
}
return c.Apply(ValueArrayExtensions.GetOrDefault(b, 0), cru509k39);
}
/// <summary>
/// Invoking the library object itself returns undefined whatever the arguments.
/// </summary>
public override ScriptValue ApplyDefault(ScriptValue a, ScriptValue[] b)
{
return ScriptValue.Undefined;
}
}
