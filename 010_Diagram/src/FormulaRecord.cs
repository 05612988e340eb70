/// <summary>
/// Wraps one inner record, chosen by parsing type bytes at pos or built directly as a
/// ShapeReferenceFormula, and delegates formatting, writing and serializing to it. FormatText puts
/// the inner text inside Event tags except when the inner record is a ShapeNameResolver.
/// SerializeBytes writes a seven-byte header followed by the inner bytes, and WriteTo hands the
/// inner record a locked clone of the context with z-order 1.
/// </summary>
internal class FormulaRecord
    :RecordBase
{
    private RecordBase inner;
    private RecordFactory2 factory;
    private bool wrapped = true;

    public FormulaRecord(byte[] buf, int pos, RecordFactory2 options)
        : base(18)
    {
        factory = options;
        ReadInner(buf, pos);
    }

    public FormulaRecord(int size, int flags, int ixFrm, RecordReaderFactory options)
        : base(18)
    {
        factory = options;
        inner = new ShapeReferenceFormula(size, flags, ixFrm, options);
    }

    public FormulaRecord(int id, int size, int flags, int ixFrm, int index, int ic, RecordFactory options)
        : base(18)
    {
        factory = options;
        inner = new ShapeReferenceFormula(id, size, flags, ixFrm, index, ic, options);
    }

    public override string FormatText(params string[] options)
    {
        if (!wrapped)
        {
            return GetInner().FormatText();
        }
        return "<Event>" +
            GetInner().FormatText() +
            "</Event>";
    }

    public override byte[] SerializeBytes()
    {
        byte[] buffer = new byte[GetLength()];
        buffer[0] = 0x76; //v
        // Offsets 1 and 2 hold 0 and 1, the pair ReadInner reads back as a ShapeReferenceFormula.
        buffer[1] = 0;
        buffer[2] = 1;
        System.Array.Copy(System.BitConverter.GetBytes((int)-1), 0, buffer, 3, 4);
        byte[] vals = inner.SerializeBytes();
        // Inner byte 0 is dropped; GetLength must be at least 6 + vals.Length or Array.Copy
        // throws.
        System.Array.Copy(vals, 1, buffer, 7, vals.Length - 1);
        return buffer;
    }

    public override void WriteTo(LayoutMetrics2 context)
    {
        // A clone keeps the lock and z-order out of the caller's context.
        LayoutMetrics2 ctxt = (LayoutMetrics2)context.Clone();
        ctxt.SetIsLocked(true);
        ctxt.SetZOrder(1);
        inner.WriteTo(ctxt);
    }

    protected RecordBase GetInner()
    {
        return inner;
    }

    private void ReadInner(byte[] buf, int pos)
    {
        // Byte pos+1 picks the type: 4 reads a FormulaValue from pos itself; 0 reads a reference
        // or a name, chosen by byte pos+2; any other value reads a count at pos+7.
        if (buf[pos + 1] == 4)
        {
            inner = new FormulaValue(buf, pos, factory);
            return;
        }
        if (buf[pos + 1] == 0)
        {
            if (buf[pos + 2] == 1)
            {
                int size = BinaryConverter.ReadInt32(buf, pos + 7);
                inner = new ShapeReferenceFormula(buf, pos + 7 - 1, size, factory);
                return;
            }
            wrapped = false;
            int len = BinaryConverter.ReadInt32(buf, pos + 7);
            inner = new ShapeNameResolver(buf, pos + 7 - 1, len, factory);
            return;
        }
        int listSize = BinaryConverter.ReadInt32(buf, pos + 7);
        if (listSize == 0)
        {
            if (factory.CreateRecord().wae() == null)
            {
                inner = factory.ReadRecord(buf, pos + 11 - 1);
            }
            else
            {
                inner = new RangeValue(buf, pos + 7 - 1, factory);
            }
        }
        else
        {
            inner = new ShapeReferenceFormula(buf, pos + 7 - 1, listSize, factory);
        }
    }
}
