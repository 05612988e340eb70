/// <summary>
/// Mutable holder of two objects and an int index.
/// </summary>
internal sealed class StateHolderA
{
    public object first;
    public object second;
    public int index;
}
