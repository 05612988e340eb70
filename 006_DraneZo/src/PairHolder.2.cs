/// <summary>
/// Two untyped object slots and an int Count, all public fields.
/// </summary>
internal sealed class PairHolder
{
    public object First;

    public object Second;

    public int Count;
}
