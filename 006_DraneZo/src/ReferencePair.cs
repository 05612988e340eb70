/// <summary>
/// Holds two LayerGrid references fixed at construction. The setters are private, so subclasses and
/// callers can read the references but never replace them.
/// </summary>
internal abstract class ReferencePair
{
    private LayerGrid first;

    private LayerGrid second;

    protected ReferencePair(LayerGrid firstValue, LayerGrid secondValue)
    {
        SetFirst(firstValue);
        SetSecond(secondValue);
    }

    public LayerGrid GetFirst()
    {
        return first;
    }

    private void SetFirst(LayerGrid value)
    {
        first = value;
    }

    public LayerGrid GetSecond()
    {
        return second;
    }

    private void SetSecond(LayerGrid value)
    {
        second = value;
    }
}
