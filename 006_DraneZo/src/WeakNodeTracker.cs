/*
 * Keeps a weakly keyed set of ScriptValue objects. The ConditionalWeakTable does not keep its keys
 * alive, so an entry disappears once its value is collected. Track adds a value, Untrack removes
 * it and IsTracked tests for it.
 */
using System.Runtime.CompilerServices;

internal sealed class WeakNodeTracker(EvaluationContext2 context)
    : ResultValue2(context)
{
    private readonly ConditionalWeakTable<ScriptValue, ScriptValue>
        _invariants
            = new ConditionalWeakTable<ScriptValue, ScriptValue>();

    internal bool IsTracked(ScriptValue a)
        => _invariants
            .TryGetValue(
                a,
                out ScriptValue _);

    internal bool Untrack(ScriptValue a)
        => _invariants.Remove(a);

    internal void Track(ScriptValue a)
    {
        if (ValueChecks.edpe(a))
        {
            ErrorReporter.bvpl(
                CompilationHost.fvnw(),
                StringTable2.GetString2(2121114979)
                    + a?.ToString());
        }

        // ConditionalWeakTable.Add throws when the key is already present, so removing it first
        // lets Track be called again on a value that is already tracked.
        _invariants.Remove(a);
        _invariants.Add(a, ScriptValue.Undefined);
    }
}
