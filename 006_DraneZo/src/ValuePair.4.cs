/// <summary>
/// Mutable key, value and int index. The object fields start null and Index starts at 0.
/// </summary>
internal sealed class ValuePair
{
    public object Key;

    public object Value;

    public int Index;
}
