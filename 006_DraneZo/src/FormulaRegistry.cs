/// <summary>
/// Builds the script-facing members of a keyed collection. The constructor keeps the prototype in
/// doqz and stores contextRef. BuildFormulas fills a 12-slot FunctionTable with a numeric 0, that
/// contextRef and ten native functions, one of them a Binding around GetSize, and hands the table
/// to dork. It then passes dorl a two-entry ArgumentSet holding an entries function and a table
/// string. Each native method converts self through AsCollection, which calls ErrorReporter.bvpl
/// when self is not CellOperations, and then makes one CellOperations call. SetItem returns self so
/// calls chain, and DeleteItem, SetItem and HasItem read args by index rather than through
/// GetOrDefault.
/// </summary>
internal sealed class FormulaRegistry : FormulaBase {
    private readonly ContextRef contextRef;

    internal FormulaRegistry(EvaluationContext2 context, CellReference cell, ContextRef contextRef, ObjectPrototype prototype) : base(context, cell)
    {
        doqz = prototype;
        this.contextRef = contextRef;
    }

    protected override void BuildFormulas()
    {
        FunctionTable table = new FunctionTable(12, false);
        SymbolKey key1 = (SymbolKey)StringTable2.GetString2(2122286430);
        table[key1] = new ValueWrapper2((ScriptValue)0, (ValueKind2)16);
        SymbolKey key2 = (SymbolKey)StringTable2.GetString2(2121420413);
        table[key2] = new ValueWrapper2((ScriptValue)contextRef, (ValueKind2)22);
        SymbolKey key3 = (SymbolKey)StringTable2.GetString2(2122293296);
        table[key3] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2122293296), ClearItems, 0, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key4 = (SymbolKey)StringTable2.GetString2(2122052379);
        table[key4] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2122052379), DeleteItem, 1, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key5 = (SymbolKey)StringTable2.GetString2(2121108369);
        table[key5] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2121108369), GetEntries, 0, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key6 = (SymbolKey)StringTable2.GetString2(2121422281);
        table[key6] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2121422281), (self, args) => {
            CellOperations operations = AsCollection(self);
            var callback = ValueArrayExtensions.GetOrDefault(args, 0);
            var thisArg = ValueArrayExtensions.GetOrDefault(args, 1);
            var applier = dosd(callback);
            operations.dzcb(applier, thisArg);
            return ScriptValue.Undefined;
        }, 1, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key7 = (SymbolKey)StringTable2.GetString2(2122181234);
        table[key7] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2122181234), GetItem, 1, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key8 = (SymbolKey)StringTable2.GetString2(2122052469);
        table[key8] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2122052469), HasItem, 1, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key9 = (SymbolKey)StringTable2.GetString2(2121797135);
        table[key9] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2121797135), GetKeys, 0, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key10 = (SymbolKey)StringTable2.GetString2(2122052479);
        table[key10] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2122052479), SetItem, 2, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key11 = (SymbolKey)StringTable2.GetString2(2121972934);
        table[key11] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2121972934), GetValues, 0, (ValueKind2)16), (ValueKind2)20);
        SymbolKey key12 = (SymbolKey)StringTable2.GetString2(2122295784);
        table[key12] = new Binding(new NativeFunction(dorc(), StringTable2.GetString2(2121121251), GetSize, 0, (ValueKind2)16), (ScriptValue)null, (ValueKind2)16);
        var functions = table;
        dork(functions);
        var arguments = new ArgumentSet(2);
        Identifier iteratorId = Keys2.frrr;
        arguments[iteratorId] = new ValueWrapper2(new NativeFunction(dorc(), StringTable2.GetString2(2121107547), GetEntries, 1, (ValueKind2)16), (ValueKind2)20);
        Identifier tagId = Keys2.frrz;
        arguments[tagId] = new ValueWrapper2((ScriptValue)StringTable2.GetString2(2121120082), false, false, true);
        var symbols = arguments;
        dorl(symbols);
    }

    private ScriptValue GetSize(ScriptValue self, ScriptValue[] args)
    {
        CellOperations operations = AsCollection(self);
        return NumberValue.chey(0);
    }

    private ScriptValue GetItem(ScriptValue self, ScriptValue[] args)
    {
        CellOperations operations = AsCollection(self);
        return operations.dzcc(ValueArrayExtensions.GetOrDefault(args, 0));
    }

    private ScriptValue ClearItems(ScriptValue self, ScriptValue[] args)
    {
        CellOperations operations = AsCollection(self);
        operations.dzbx();
        return ScriptValue.Undefined;
    }

    private ScriptValue DeleteItem(ScriptValue self, ScriptValue[] args)
    {
        CellOperations operations = AsCollection(self);
        return operations.dzbz(args[0]) ? BooleanValue.dygd : (ScriptValue)BooleanValue.dygc;
    }

    private ScriptValue SetItem(ScriptValue self, ScriptValue[] args)
    {
        CellOperations operations = AsCollection(self);
        operations.dzca(args[0], args[1]);
        return self;
    }

    private ScriptValue HasItem(ScriptValue self, ScriptValue[] args)
    {
        CellOperations operations = AsCollection(self);
        return operations.dzby(args[0]) ? BooleanValue.dygd : (ScriptValue)BooleanValue.dygc;
    }

    private ResultValue2 GetEntries(ScriptValue self, ScriptValue[] args)
    {
        return AsCollection(self).dzcd();
    }

    private ResultValue2 GetKeys(ScriptValue self, ScriptValue[] args)
    {
        return AsCollection(self).dzce();
    }

    private ResultValue2 GetValues(ScriptValue self, ScriptValue[] args)
    {
        return AsCollection(self).dzcf();
    }

    private CellOperations AsCollection(ScriptValue self)
    {
        CellOperations operations = self as CellOperations;
        if (!(self is CellOperations)) {
            ErrorReporter.bvpl(anra, StringTable2.GetString2(2121121234));
        }
        return operations;
    }
}
