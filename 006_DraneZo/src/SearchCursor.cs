/// <summary>
/// Holds an eqz owner together with an int position and length.
/// </summary>
internal sealed class SearchCursor
{
    public eqz Owner;
    public int Position;
    public int Length;
}
