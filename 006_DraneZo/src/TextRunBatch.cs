/// <summary>
/// Groups operators, text ranges, a layout state and a count for one batch of text runs.
/// </summary>
internal sealed class TextRunBatch
{
    public GraphicsOperator[] Operators;

    public TextLayoutState State;

    public int Count;

    public TextRange[] Ranges;
}
