/*
 * Abstract base for named script values of module kind. Subclasses list and look up their entries,
 * and GetOrBuildTable turns those entries into a ResultTable once and caches it on the instance.
 * The name is fixed by the constructor, ToString combines dpxh() with that name, and Evaluate goes
 * to ThrowHelper2.ThrowNotSupported instead of producing a value.
 */
using System.Collections.Generic;

internal abstract class ExpressionBase2 : ScriptValue2, INamed2
{
    private ArrayObject table;
    protected readonly Context6 context;
    protected readonly ContextState owner;
    internal BindingRegistry summary;
    private string name;

    public abstract List<string> GetEntryNames(List<CyclicModule> modules);

    internal abstract CompositeKey2 FindEntry(string entryName, List<NamedReference6> references);

    public abstract void Reset();

    public abstract ScriptValue2 CreateCopy();

    protected internal abstract int CountTokens(Stack<CyclicModule> modules, int start);

    protected internal abstract GraphicsState6 ParseSegment(Stack<CyclicModule> modules, int start, ref int position);

    internal ExpressionBase2(Context6 context, ContextState owner, string name) : base(ValueKind4.Module)
    {
        this.context = context;
        this.owner = owner;
        SetName(name);
    }

    public string GetName()
    {
        return this.name;
    }

    private void SetName(string value)
    {
        this.name = value;
    }

    /// <summary>
    /// On the first call, asks the subclass for all entry names and keeps each one whose FindEntry
    /// result is non-null and is not named with the excluded decoded string. Both lookups receive
    /// null lists. Later calls return the cached table, so entries that appear afterwards are not
    /// included.
    /// </summary>
    public static ArrayObject GetOrBuildTable(ExpressionBase2 expression)
    {
        ArrayObject result = expression.table;
        if (result == null)
        {
            List<string> names = expression.GetEntryNames(null);
            List<string> resolved = new List<string>();
            for (int i = 0; i < names.Count; i++)
            {
                string entryName = names[i];
                CompositeKey2 entry = expression.FindEntry(entryName, null);
                if (entry != null && entry.GetName() != StringDecoder2.DecodeString(1579501659))
                {
                    resolved.Add(entryName);
                }
            }

            result = BuildTable(expression, resolved);
        }

        return result;
    }

    private static ResultTable BuildTable(ExpressionBase2 expression, List<string> names)
    {
        ResultTable result = new ResultTable(expression.context, expression, names);
        // Storing the table here is what lets later GetOrBuildTable calls skip the rebuild.
        expression.table = result;
        return result;
    }

    public override object Evaluate()
    {
        ThrowHelper2.ThrowNotSupported(null);
        return null;
    }

    public override string ToString()
    {
        return string.Format(StringDecoder2.DecodeString(1580446503), dpxh(), GetName());
    }
}
