/*
 * Exposes script-callable functions that forward to a CellReference2 receiver. BuildFunctionTable
 * registers native wrappers for Add, Clear, Delete, Has, Entries, Values and an inline callback
 * method, together with a GetSize binding, a numeric entry and the socket adapter. Each wrapper
 * first passes its this-value through GetTarget, which reports an error against the stored cell
 * when the receiver is not a CellReference2, and then calls one method on the receiver. The main
 * table goes to dork before a second, two-entry ArgumentSet goes to dorl.
 */
using System;

internal sealed class FunctionLibrary : FormulaBase {
    /// <summary>
    /// Kept only for the table built in BuildFunctionTable, where it is published as a
    /// configurable, writable value.
    /// </summary>
    private readonly SocketAdapterBase socketAdapter;
    internal FunctionLibrary(EvaluationContext2 context, CellReference cell, SocketAdapterBase socketAdapter, ObjectPrototype prototype) : base(context, cell) {
        // doqz receives the prototype passed in; the base constructor has already taken the
        // context and the cell.
        this.doqz = prototype;
        this.socketAdapter = socketAdapter;
    }

    protected override void BuildFunctionTable() {
        // Every function entry below uses the flags true, false, true in that order and passes
        // NativeFunction a declared arity. That arity is 1 for Add, Delete, Has and the callback
        // method, and 0 for Clear, Entries and Values.
        FunctionTable s = new FunctionTable(12, false);
        s[(SymbolKey)StringTable2.GetString2(2122286430)] = new ValueWrapper2((ScriptValue)0, ValueKind2.Configurable);
        s[(SymbolKey)StringTable2.GetString2(2121420413)] = new ValueWrapper2((ScriptValue)this.socketAdapter, ValueKind2.ConfigurableWritable);
        s[(SymbolKey)StringTable2.GetString2(2122181140)] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2122181140), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.Add), 1, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        s[(SymbolKey)StringTable2.GetString2(2122293296)] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2122293296), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.Clear), 0, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        s[(SymbolKey)StringTable2.GetString2(2122052379)] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2122052379), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.Delete), 1, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        s[(SymbolKey)StringTable2.GetString2(2121108369)] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2121108369), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.Entries), 0, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        // Missing arguments come back through GetOrDefault instead of throwing. The receiver is
        // checked before dosd converts the callback, and fegc receives the callback with the
        // optional second argument; the result is always Undefined.
        s[(SymbolKey)StringTable2.GetString2(2121422281)] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2121422281), new System.Func<ScriptValue, ScriptValue[], ScriptValue>((ScriptValue thisObject, ScriptValue[] arguments) => {
            ScriptValue callbackArg = ValueArrayExtensions.GetOrDefault(arguments, 0);
            ScriptValue thisArg = ValueArrayExtensions.GetOrDefault(arguments, 1);
            CellReference2 target = this.GetTarget(thisObject);
            IFunctionApplier callback = this.dosd(callbackArg);
            target.fegc(callback, thisArg);
            return ScriptValue.Undefined;
        }), 1, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        s[(SymbolKey)StringTable2.GetString2(2122052469)] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2122052469), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.Has), 1, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        SymbolKey k = (SymbolKey)StringTable2.GetString2(2121797135);
        // Values is bound under two different keys here, so both names call the same method on the
        // receiver.
        s[k] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2121797135), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.Values), 0, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        SymbolKey l = (SymbolKey)StringTable2.GetString2(2121972934);
        s[l] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2121972934), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.Values), 0, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        SymbolKey m = (SymbolKey)StringTable2.GetString2(2122295784);
        // Unlike the other entries, this one is a Binding around GetSize with a null second
        // argument, and its display name string differs from its key string.
        s[m] = new Binding(new NativeFunction(this.dorc(), StringTable2.GetString2(2121121251), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.GetSize), 0, ValueKind2.Configurable), (ScriptValue)null, ValueKind2.Configurable);
        FunctionTable n = s;
        // The main table is handed over first; the two-entry ArgumentSet keyed by Keys2
        // identifiers follows through dorl.
        this.dork(n);
        ArgumentSet aw = new ArgumentSet(2);
        Identifier p = Keys2.frrr;
        // This Values wrapper declares arity 1, unlike the 0 used for the same method in the main
        // table.
        aw[p] = new ValueWrapper2(new NativeFunction(this.dorc(), StringTable2.GetString2(2121107547), new System.Func<ScriptValue, ScriptValue[], ScriptValue>(this.Values), 1, ValueKind2.Configurable), new bool?(true), new bool?(false), new bool?(true));
        Identifier q = Keys2.frrz;
        // A plain string value with the flags false, false, true, so unlike the function entries
        // its first flag is false.
        aw[q] = new ValueWrapper2((ScriptValue)StringTable2.GetString2(2121407546), new bool?(false), new bool?(false), new bool?(true));
        ArgumentSet r = aw;
        this.dorl(r);
    }

    private ScriptValue GetSize(ScriptValue thisObject, ScriptValue[] arguments) {
        // Called for its check on the receiver; the value returned is built by NumberValue.chey
        // from 0.
        this.GetTarget(thisObject);
        return NumberValue.chey(0);
    }

    private ScriptValue Add(ScriptValue thisObject, ScriptValue[] arguments) {
        CellReference2 target = this.GetTarget(thisObject);
        target.fefy(arguments[0]);
        // Returns the receiver itself instead of Undefined, so calls can be chained.
        return thisObject;
    }

    private ScriptValue Clear(ScriptValue thisObject, ScriptValue[] arguments) {
        this.GetTarget(thisObject).fefz();
        return ScriptValue.Undefined;
    }

    private ScriptValue Delete(ScriptValue thisObject, ScriptValue[] arguments) {
        CellReference2 target = this.GetTarget(thisObject);
        // The bool from fegb picks between the two BooleanValue constants; Has does the same with
        // fega.
        if (target.fegb(arguments[0])) {
            return BooleanValue.dygd;
        }
        return BooleanValue.dygc;
    }

    private ScriptValue Has(ScriptValue thisObject, ScriptValue[] arguments) {
        CellReference2 target = this.GetTarget(thisObject);
        if (target.fega(arguments[0])) {
            return BooleanValue.dygd;
        }
        return BooleanValue.dygc;
    }

    private ScriptValue Entries(ScriptValue thisObject, ScriptValue[] arguments) {
        // Entries and Values return whatever the receiver's fegd and fege produce, without further
        // wrapping.
        return this.GetTarget(thisObject).fegd();
    }

    private ResultValue2 Values(ScriptValue thisObject, ScriptValue[] arguments) {
        return this.GetTarget(thisObject).fege();
    }

    private CellReference2 GetTarget(ScriptValue value) {
        // The as-cast yields null for any other type. In that case bvpl is called with the stored
        // cell and a message, and target is returned as it stands if bvpl returns.
        CellReference2 target = value as CellReference2;
        if (!(value is CellReference2)) {
            CellReference cell = this.anra;
            string message = StringTable2.GetString2(2121117154);
            ErrorReporter.bvpl(cell, message);
        }
        return target;
    }
}
