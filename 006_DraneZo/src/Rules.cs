/*
 * Two unrelated types live here. PiecewiseFunction turns flat arrays of number pairs into segment
 * lists, then answers hit tests and evaluations by scanning the input lists before the output
 * lists and using the first segment that hits. RecordBlock2 reads a counted table of record
 * entries and then, in a second pass, a value object for each complex entry. Writing follows the
 * same two-pass order, so a stream it writes lays out all entry headers first and all complex
 * values after them.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class PiecewiseFunction : INumericConverter, IPiecewiseSegment
{
    private TypedItemList[] inputSegments;
    private TypedItemList[] outputSegments;

    #region Constructors
    /// <summary>
    /// Each inner array is read as consecutive pairs, and the loop stops at Length - 1, so an odd
    /// trailing number is dropped. For example, {0, 1, 2, 3, 4} yields two segments, (0, 1) and (2,
    /// 3), and a one-element or empty array yields an empty list.
    /// </summary>
    public PiecewiseFunction(double[][] inputs, double[][] outputs)
    {
        this.inputSegments = new TypedItemList[inputs.Length];
        this.outputSegments = new TypedItemList[outputs.Length];
        for (int i = 0; i < inputs.Length; i++)
        {
            this.inputSegments[i] = new TypedItemList();
            for (int j = 0; j < inputs[i].Length - 1; j += 2)
            {
                // Pairs from inputs become LinearSegment, while pairs from outputs become
                // CurveSegment4 below; HitTest and Evaluate rely on this split when they cast list
                // items.
                this.inputSegments[i].Add(new LinearSegment(inputs[i][j], inputs[i][j + 1]));
            }
        }

        for (int i = 0; i < outputs.Length; i++)
        {
            this.outputSegments[i] = new TypedItemList();
            for (int j = 0; j < outputs[i].Length - 1; j += 2)
            {
                this.outputSegments[i].Add(new CurveSegment4(outputs[i][j], outputs[i][j + 1]));
            }
        }
    }

    #endregion

    public TypedItemList[] GetInputSegments()
    {
        return inputSegments;
    }

    public TypedItemList[] GetOutputSegments()
    {
        return outputSegments;
    }

    #region IPiecewiseSegment implementation

    /// <summary>
    /// Returns true as soon as any segment in either group hits, checking every input list before
    /// any output list.
    /// </summary>
    public bool HitTest(double mmX)
    {
        foreach (TypedItemList subpath in inputSegments)
        {
            // The foreach casts each item to LinearSegment, so an item of another type in an input
            // list would throw InvalidCastException.
            foreach (LinearSegment segment in subpath)
            {
                if (segment.HitTest(mmX))
                    return true;
            }
        }

        foreach (TypedItemList subpath in outputSegments)
        {
            foreach (CurveSegment4 segment in subpath)
            {
                if (segment.HitTest(mmX))
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Overlaps are settled by order: input lists win over output lists, and within a list the
    /// earlier-added segment wins. For example, if both an input segment and an output segment hit
    /// mmX, only the input segment's Evaluate is used.
    /// </summary>
    public double Evaluate(double mmX)
    {
        foreach (TypedItemList subpath in inputSegments)
        {
            foreach (LinearSegment segment in subpath)
            {
                if (segment.HitTest(mmX))
                    return segment.Evaluate(mmX);
            }
        }

        foreach (TypedItemList subpath in outputSegments)
        {
            foreach (CurveSegment4 segment in subpath)
            {
                if (segment.HitTest(mmX))
                    return segment.Evaluate(mmX);
            }
        }

        // When no segment hits, the function acts as the identity and returns mmX unchanged.
        return mmX;
    }

    #endregion
}

internal sealed class RecordBlock2 : RecordBase
{
    private byte[] payload;
    private int recordCount;
    private List<RecordEntry2> records = new List<RecordEntry2>();

    /// <summary>
    /// recordCount sets how many entries ReadRecords reads; id is not stored.
    /// </summary>
    public RecordBlock2(int id, int recordCount)
    {
        this.recordCount = recordCount;
    }

    /// <summary>
    /// With this constructor recordCount stays 0, so ReadRecords reads no entries and has nothing
    /// to fill in.
    /// </summary>
    public RecordBlock2()
    {
    }

    public List<RecordEntry2> GetRecords()
    {
        return records;
    }

    public byte[] GetPayload()
    {
        return payload;
    }

    public void SetPayload(byte[] payload)
    {
        this.payload = payload;
    }

    /// <summary>
    /// Entries are appended to the existing list, which is not cleared first.
    /// </summary>
    protected override void ReadRecords(BinaryReader reader)
    {
        for (int i = 0; i < recordCount; i++)
        {
            RecordEntry2 entry = new RecordEntry2();
            entry.Read(reader);
            GetRecords().Add(entry);
        }

        // Values are read only after every header, in header order, so the stream must hold all
        // complex values after the whole entry table.
        foreach (RecordEntry2 entry in GetRecords())
        {
            // Only complex properties with a positive length get a new value object; any other
            // entry keeps its current value and consumes no further bytes.
            if (entry.GetProperty().IsComplex() && entry.GetLength() > 0L)
            {
                switch (entry.GetProperty().GetKind())
                {
                    case RecordProperty.PropertyKind.DefaultValue:
                        entry.GetProperty().SetValue(new DefaultProvider2());
                        break;
                    case RecordProperty.PropertyKind.StringValue:
                        entry.GetProperty().SetValue(new StringPayload());
                        break;
                    case RecordProperty.PropertyKind.CustomFill:
                        entry.GetProperty().SetValue(new CustomFillDescriptor());
                        break;
                    case RecordProperty.PropertyKind.FloatValue:
                        entry.GetProperty().SetValue(new FloatPayload());
                        break;
                    default:
                        // A kind outside the four listed cases falls back to a raw block sized by
                        // the entry's length, narrowed to int.
                        entry.GetProperty().SetValue(new FixedBytesBlock((int)entry.GetLength()));
                        break;
                }

                entry.GetProperty().GetValue().Read(reader);
            }
        }
    }

    /// <summary>
    /// Mirrors ReadRecords: all entry headers first, then the complex values in the same order. A
    /// value is written whenever one is set, whatever the entry's length.
    /// </summary>
    protected override void WriteRecords(BinaryWriter writer)
    {
        foreach (RecordEntry2 entry in GetRecords())
        {
            entry.Write(writer);
        }

        foreach (RecordEntry2 entry in GetRecords())
        {
            if (entry.GetProperty().IsComplex() && entry.GetProperty().GetValue() != null)
            {
                entry.GetProperty().GetValue().Write(writer);
            }
        }
    }
}
