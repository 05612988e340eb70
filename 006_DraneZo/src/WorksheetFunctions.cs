/*
 * Exposes a NamedNodeMap to callers as a function table with one length getter and seven methods
 * that read, set or remove entries by index, by name, or by name plus a second string. Each method
 * unwraps its arguments from the Value array and calls the matching NamedNodeMap member. A null
 * result comes back as null, and any other result is wrapped through ValueConverter with the
 * object from bxub(). ApplyResultContext runs the base step before attaching its own object to
 * each result.
 */
using System;

internal sealed class WorksheetFunctions : FunctionTableBase<NamedNodeMap> {
    public WorksheetFunctions(ExecutionContext context) : base(context) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string Name() {
        return StringTable.belq(-8661682);
    }

    /// <summary>
    /// The getter goes through aogb with a trailing null, while each of the other seven goes
    /// through wsp as an array delegate; every public name comes from StringTable.
    /// </summary>
    protected override void RegisterFunctions(pes<NamedNodeMap>.FunctionBuilder builder) {
        builder.aogb(StringTable.belq(-8411851), FunctionKind.Getter, new ScalarFunctionDelegate<NamedNodeMap, Value>(GetLength), null);
        builder.wsp(StringTable.belq(-8465848), new ArrayFunctionDelegate<NamedNodeMap, Value[], Value>(Item));
        builder.wsp(StringTable.belq(-8661667), new ArrayFunctionDelegate<NamedNodeMap, Value[], Value>(GetNamedItem));
        builder.wsp(StringTable.belq(-8661664), new ArrayFunctionDelegate<NamedNodeMap, Value[], Value>(GetNamedItemNS));
        builder.wsp(StringTable.belq(-8661643), new ArrayFunctionDelegate<NamedNodeMap, Value[], Value>(SetNamedItem));
        builder.wsp(StringTable.belq(-8661736), new ArrayFunctionDelegate<NamedNodeMap, Value[], Value>(SetNamedItemNS));
        builder.wsp(StringTable.belq(-8661715), new ArrayFunctionDelegate<NamedNodeMap, Value[], Value>(RemoveNamedItem));
        builder.wsp(StringTable.belq(-8661705), new ArrayFunctionDelegate<NamedNodeMap, Value[], Value>(RemoveNamedItemNS));
    }

    private Value GetLength(NamedNodeMap map)
    {
        return cith(map.Length);
    }

    private Value GetNamedItem(NamedNodeMap map, Value[] args)
    {
        // The argument is cast directly, so a missing argument throws IndexOutOfRangeException and
        // a non-string argument throws InvalidCastException.
        var name = (string)args[0].zqj();
        var page = map.GetNamedItem(name);

        // A missing item maps to a null Value rather than a wrapped object.
        if (page == null)
        {
            return null;
        }

        return ValueConverter.dzqx(page, bxub()).dzqv();
    }


    private Value GetNamedItemNS(NamedNodeMap map, Value[] args)
    {
        var name = (string)args[0].zqj();
        // The second argument is passed as the second key alongside the name.
        var viewType = (string)args[1].zqj();
        var page = map.GetNamedItemNS(name, viewType);

        if (page == null)
        {
            return null;
        }

        return ValueConverter.dzqx(page, bxub()).dzqv();
    }


    private Value SetNamedItem(NamedNodeMap map, Value[] args)
    {
        // The argument must unwrap to a ReferenceKey or the cast throws.
        var key = (ReferenceKey)args[0].zqj();
        var page = map.SetNamedItem(key);

        if (page == null)
        {
            return null;
        }

        return ValueConverter.dzqx(page, bxub()).dzqv();
    }


    private Value SetNamedItemNS(NamedNodeMap map, Value[] args)
    {
        var key = (ReferenceKey)args[0].zqj();
        var oldPage = map.SetNamedItemNS(key);

        if (oldPage == null)
        {
            return null;
        }

        return ValueConverter.dzqx(oldPage, bxub()).dzqv();
    }

    private Value RemoveNamedItem(NamedNodeMap map, Value[] args)
    {
        var name = (string)args[0].zqj();
        var oldPage = map.RemoveNamedItem(name);

        if (oldPage == null)
        {
            return null;
        }

        return ValueConverter.dzqx(oldPage, bxub()).dzqv();
    }

    private Value RemoveNamedItemNS(NamedNodeMap map, Value[] args)
    {
        var name = (string)args[0].zqj();
        var viewType = (string)args[1].zqj();
        var oldPage = map.RemoveNamedItemNS(name, viewType);

        if (oldPage == null)
        {
            return null;
        }

        return ValueConverter.dzqx(oldPage, bxub()).dzqv();
    }

    private Value Item(NamedNodeMap map, Value[] args)
    {
        // ChangeType rounds doubles to the nearest integer with ties going to even, so 2.7 gives 3
        // and 2.5 gives 2; a null argument throws.
        var index = (int)System.Convert.ChangeType(args[0].zqj(), typeof(int));
        var page = map[index];

        if (page == null)
        {
            return null;
        }

        return ValueConverter.dzqx(page, bxub()).dzqv();
    }

    protected override void ApplyResultContext(Value result) {
        // The base context is applied first, and the CalculationService-derived object is added on
        // top of it.
        base.ApplyResultContext(result);
        result.buur(bxub().afzn<CalculationService>().cqgb<NamedNodeMap, ReferenceKey>());
    }
}
