/// <summary>
/// Token type built from fixed arguments: 2, the label Fill and 1073741887.
/// </summary>
internal sealed class ShapeRecordType : LabeledIntToken
{
    public ShapeRecordType()
        : base(2, "Fill", 1073741887)
    {
    }
}
