/*
 * A formula record of kind 0x0c that pairs a shape ID with an inner formula record. The three
 * constructors build the inner record by reading bytes, from element and row values, or from
 * section and element codes. FormatText puts the shape's ID before the inner text when the shape
 * differs from the current one. SerializeBytes writes 0x70, the ID and the inner bytes, and
 * WriteTo hands the ID to the inner record.
 */
using System;

internal sealed class ShapeReferenceFormula : RecordBase
{
    private RecordFactory2 owner;
    private RecordBase innerFormula;
    private Aspose.Diagram.Shape shape;
    private int shapeId;

    public ShapeReferenceFormula(byte[] data, int startIndex, int value, RecordFactory2 shapeTag)
        : base(0x0c)
    {
        owner = shapeTag;
        shapeId = value;
        // The shape is looked up only when wae() is present. Otherwise it stays null, and
        // FormatText then adds no prefix.
        if (shapeTag.CreateRecord().wae() != null)
        {
            shape = shapeTag.CreateRecord().wae().aest().afqe(value);
        }
        innerFormula = shapeTag.ReadRecordForShape(data, (startIndex + 5) - 1, shape);
    }

    public ShapeReferenceFormula(int index, int eleId, int rowId, int left, int top, int right, RecordFactory context)
        : base(0x0c)
    {
        owner = context;
        shapeId = index;
        innerFormula = context.CreateTypedRecord(eleId, rowId, left, top, right);
    }

    public ShapeReferenceFormula(int index, int secId, int eleId, RecordReaderFactory tagContext)
        : base(0x0c)
    {
        owner = tagContext;
        shapeId = index;
        innerFormula = tagContext.CreateRecordFromCode(secId, eleId);
    }

    public RecordBase GetInnerFormula()
    {
        return innerFormula;
    }

    public int GetShapeId()
    {
        return shapeId;
    }

    public override string FormatText(params string[] spaces)
    {
        string str = string.Empty;
        // The prefix is left out when waf() returns a shape with the same ID, so a reference to
        // the current shape prints only the inner text.
        if (shape != null && (owner.CreateRecord().waf() == null || shape.ID != owner.CreateRecord().waf().ID))
        {
            str = pt.GetString2(-231414072) + shape.ID + pt.GetString2(-231362135);
        }
        return str + innerFormula.FormatText(new string[0]);
    }

    public override byte[] SerializeBytes()
    {
        // Byte 0 is 0x70, and bytes 1 to 4 hold the shape ID in BitConverter's machine byte order.
        // From index 5 come the inner record's bytes without its first byte. An inner record of 6
        // bytes fills indexes 5 to 9, so wuu() must be at least 10.
        byte[] buffer = new byte[wuu()];
        buffer[0] = 0x70;
        Array.Copy(BitConverter.GetBytes(shapeId), 0, buffer, 1, 4);
        byte[] sourceArray = innerFormula.SerializeBytes();
        Array.Copy(sourceArray, 1, buffer, 5, sourceArray.Length - 1);
        return buffer;
    }

    public override void WriteTo(LayoutMetrics2 metrics)
    {
        innerFormula.WriteToIndex(shapeId, metrics);
    }
}
