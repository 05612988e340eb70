/*
 * Reads a single layer-member cell from a binary block. The constructor hands the block's bytes to
 * the base record reader, together with the layer member's aeed() value and the number 6. The read
 * hook calls ReadValue to fill the LayerMember cell. When reading ends, the unit reference of that
 * same cell is resolved at index 0.
 */
using System.Drawing.Text;
using System.Security.Cryptography;
using Aspose.Diagram;

internal sealed class LayerMemberSerializer : FormulaRecordReader
{
    private Aspose.Diagram.LayerMem layerMem;

    /// <summary>
    /// A copy of the block's bytes, kept alongside the copy passed to the base constructor.
    /// </summary>
    private byte[] data;

    public LayerMemberSerializer(DocumentContext2 cachedWrapper, Aspose.Diagram.LayerMem layerMem, BlockSegment binary) : base(cachedWrapper, binary.GetData(), layerMem.aeed(), 6)
    {
        this.layerMem = layerMem;
        this.data = binary.GetData();
    }

    protected override void OnEndRead()
    {
        base.ResolveUnitReference(this.layerMem.LayerMember.Ufev, 0);
    }

    protected override void __n7fb7938691605ba2e77dbec2()
    {
        this.ReadLayerMember();
    }

    private void ReadLayerMember()
    {
        base.ReadValue(this.layerMem.LayerMember, 0, 0);
    }
}
