/// <summary>
/// Mutable key and value of any object type, paired with an integer Rank.
/// </summary>
internal sealed class ValuePair
{
    public object Key;
    public object Value;
    public int Rank;
}
