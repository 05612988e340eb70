/*
 * Builds a script object from two tables: a two-entry property set holding a fixed string and a
 * native function that advances a SequenceCursor, and an argument set holding a self-returning
 * function plus, when given, the constructor's string argument. CreateGroup makes cursors whose
 * doqz points back at this builder.
 */
using System;
using System.Collections.Generic;

internal class FieldRuleBuilder : FormulaBase
{
    private readonly string _argument;

    internal FieldRuleBuilder(EvaluationContext2 context, CellReference reference, string argument, FormulaBase parent)
        : base(context, reference)
    {
        // The parent is stored in doqz, the same field CreateGroup sets on cursors.
        doqz = parent;
        _argument = argument;
    }

    protected override void BuildElements()
    {
        var properties = new FunctionTable(2, false);

        SymbolKey valueKey = (SymbolKey)StringTable2.GetString2(2122316006);
        properties[valueKey] = new ValueWrapper2((ScriptValue)StringTable2.GetString2(2121120082), ValueKind2.Default);

        SymbolKey nextKey = (SymbolKey)StringTable2.GetString2(2122283602);
        properties[nextKey] = new ValueWrapper2(
            new NativeFunction(dorc(), StringTable2.GetString2(2122283602), new Func<ScriptValue, ScriptValue[], ScriptValue>((thisValue, args) =>
            {
                var cursor = thisValue as SequenceCursor;
                if (cursor == null)
                {
                    CellReference location = CompilationHost.fvnw();
                    ErrorReporter.bvpl(location, null);
                }
                ResultValue2 result;
                cursor.TryGetNext(out result);
                return result;
            }), 0, ValueKind2.Default),
            true, false, true);

        dork(properties);

        // Capacity matches the entries added: a non-null argument gives 2 (frrr and frrz), null
        // gives 1 (frrr only).
        var arguments = new ArgumentSet(_argument != null ? 2 : 1);
        arguments[Keys2.frrr] = new ValueWrapper2(
            new NativeFunction(dorc(), StringTable2.GetString2(2121119945), new Func<ScriptValue, ScriptValue[], ScriptValue>(ReturnSelf), 0, ValueKind2.Default),
            true, false, true);
        if (_argument != null)
        {
            arguments[Keys2.frrz] = new ValueWrapper2((ScriptValue)_argument, ValueKind2.Default);
        }
        dorl(arguments);
    }

    internal SequenceCursor CreateGroup(IEnumerable<ScriptValue> items)
    {
        var cursor = new SequenceCursor(dorc(), items);
        cursor.doqz = this;
        return cursor;
    }

    /// <summary>
    /// A value typed as List binds to this overload and gets a ListCursor; other sequences use the
    /// plain SequenceCursor.
    /// </summary>
    internal SequenceCursor CreateGroup(List<ScriptValue> items)
    {
        var cursor = new SequenceCursor.ListCursor(dorc(), items);
        cursor.doqz = this;
        return cursor;
    }

    private static ScriptValue ReturnSelf(ScriptValue thisValue, ScriptValue[] args)
    {
        return thisValue;
    }
}
