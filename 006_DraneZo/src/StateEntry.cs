/// <summary>
/// Mutable triple made of an object key, an object value and an int state.
/// </summary>
internal sealed class StateEntry
{
    public object Key;
    public object Value;
    public int State;
}
