/*
 * Turns a call stack into a read-only list of BindingContext entries, one per frame plus a final
 * entry with no frame, so two frames give three entries.
 */
using System.Collections.Generic;

internal sealed class ReadOnlyEntryList: IReadOnlyList<BindingContext>
{
    private readonly List<BindingContext> entries;

    internal ReadOnlyEntryList(Context6 context, SourceRange range, CallStack stack, ScriptValue2 value)
    {
        entries = new List<BindingContext>(stack.GetStackSize() + 1);
        AncestorFinder finder = new AncestorFinder(
            context.fiub());

        using (ObjectStack<Frame2>.Enumerator2 enumerator = stack.GetFrames().CreateEnumerator())
        {
            while (enumerator.MoveNext())
            {
                Frame2 frame = enumerator.Current;
                // Only the first entry gets the given range and value; after that, each entry
                // takes the range resolved by the frame before it and that frame's scope.
                entries.Add(new BindingContext(frame, finder, range, value));
                range = frame.ResolveId();
                value = null;
                finder = frame.Scope;
            }
        }

        // The closing entry uses the last frame's range and scope, or the given ones when the
        // stack is empty.
        entries.Add(new BindingContext(null, finder, range, null));
    }

    public BindingContext this[int index] => entries[index];

    public int Count => entries.Count;

    public IEnumerator<BindingContext> GetEnumerator()
    {
        var self = this;

        return (IEnumerator<BindingContext>)self.entries.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        var self = this;

        return self.GetEnumerator();
    }
}
