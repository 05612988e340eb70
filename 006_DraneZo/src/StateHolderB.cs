/// <summary>
/// Same fields as StateHolderA: two objects and an int index.
/// </summary>
internal sealed class StateHolderB
{
    public object first;
    public object second;
    public int index;
}
