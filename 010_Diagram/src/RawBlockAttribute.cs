/*
 * LabeledRecord with fixed arguments, built either empty or from a byte array and an int.
 */
using Aspose.Diagram;

internal sealed class RawBlockAttribute : LabeledRecord
{
    public RawBlockAttribute(byte[] e, int f) : base(e, f, "VariationPage 1", 16479)
    {
    }

    public RawBlockAttribute() : base("VariationPage 1", 16479)
    {
    }
}
