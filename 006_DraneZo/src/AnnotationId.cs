/// <summary>
/// Holds a column and a row; the constructor is the only place that sets them, and two getters read
/// them back.
/// </summary>
internal struct AnnotationId
{
    private int column;
    private int row;

    public AnnotationId(int column, int row)
    {
        this.column = column;
        this.row = row;
    }

    public int GetColumn() => column;

    public int GetRow() => row;
}
