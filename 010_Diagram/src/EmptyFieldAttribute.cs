/*
 * LabeledIntToken with fixed arguments; its last one, (1 << 30) + 78, equals 1073741902.
 */
using Aspose.Diagram;

internal sealed class EmptyFieldAttribute : LabeledIntToken
{
    public EmptyFieldAttribute() : base(0, "Shape Page 1", (1 << 30) + 78)
    {
    }
}
