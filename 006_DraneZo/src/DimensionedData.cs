/// <summary>
/// Adds row and column counts and an int array of values to the inherited buffer fields.
/// </summary>
internal sealed class DimensionedData : BufferState
{
    public int Rows;
    public int Columns;
    public int[] Values;
}
