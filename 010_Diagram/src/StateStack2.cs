/// <summary>
/// A typed last-in, first-out stack of TransformState over a non-generic Stack; Pop and Peek cast
/// back and throw InvalidOperationException when it is empty.
/// </summary>
internal sealed class StateStack2
{
    private System.Collections.Stack stack = new System.Collections.Stack();

    public StateStack2()
    {
    }

    public void Push(TransformState state)
    {
        stack.Push(state);
    }

    public TransformState Pop()
    {
        return (TransformState)stack.Pop();
    }

    public TransformState Peek()
    {
        return (TransformState)stack.Peek();
    }

    public void Clear()
    {
        stack.Clear();
    }

    public int GetCount()
    {
        return stack.Count;
    }
}
