/*
 * A last-in first-out stack of RecordBase objects over a plain Stack. Pop and Peek throw
 * InvalidOperationException when the stack is empty, so check Count first.
 */
using System.Collections;

namespace Aspose.Diagram;

internal sealed class StateStack
{
    private Stack stack = new Stack();

    public void Push(RecordBase record)
    {
        stack.Push(record);
    }

    public RecordBase Pop()
    {
        return (RecordBase)stack.Pop();
    }

    public RecordBase Peek()
    {
        return (RecordBase)stack.Peek();
    }

    public void Clear()
    {
        stack.Clear();
    }

    public int Count()
    {
        return stack.Count;
    }
}
