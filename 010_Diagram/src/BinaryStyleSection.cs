/*
 * Labeled record tagged "vcp" with code 16511, built from a buffer at an offset or empty.
 */
using Aspose.Diagram;

sealed class BinaryStyleSection : LabeledRecord
{
    public BinaryStyleSection(byte[] data, int offset) : base(data, offset, "vcp", 16511)
    {
    }

    public BinaryStyleSection() : base("vcp", 16511)
    {
    }
}
