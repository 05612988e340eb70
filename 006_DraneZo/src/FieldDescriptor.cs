/// <summary>
/// Описание поля: индекс, вид, длина, подпись и необязательность.
/// </summary>
internal sealed class FieldDescriptor
{
    /// <summary>
    /// None of these fields has a setter, so a descriptor keeps its constructor values for its
    /// whole life.
    /// </summary>
    private short index;
    private TransformMatrix4 kind;
    private string label;
    private short length;
    private bool isOptional;

    /// <summary>
    /// The parameter order puts length before label, unlike the field order, so positional calls
    /// must follow this order.
    /// </summary>
    public FieldDescriptor(short index, TransformMatrix4 kind, short length, string label, bool isOptional)
    {
        this.index = index;
        this.kind = kind;
        this.length = length;
        this.label = label;
        this.isOptional = isOptional;
    }

    public short GetIndex()
    {
        return index;
    }

    public TransformMatrix4 GetKind()
    {
        return kind;
    }

    public short GetLength()
    {
        return length;
    }

    public string GetLabel()
    {
        return label;
    }

    public bool GetIsOptional()
    {
        return isOptional;
    }
}
