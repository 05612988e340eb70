/*
 * Records the position and operator of each item the reader begins, and on each RecordOffset call
 * the position of the latest item. GetEntries and GetOffsets hand both lists out as new arrays.
 * The other overrides act on gqmr(): the prefix checks consume a fixed count of operands through
 * SkipOperands, and several value callbacks record nothing.
 */
using System.Collections.Generic;

internal sealed partial class SequenceRecorder : StreamRecorderBase
{
    public SequenceRecorder(RecordingContext context) : base(context)
    {
        fbdl = new List<RecordedEntry>();
        // The value -1 means no item has begun yet, so an offset recorded before the first item
        // stores -1.
        fbdm = -1;
        fbdn = new List<int>();
    }

    public RecordedEntry[] GetEntries()
    {
        return fbdl.ToArray();
    }

    public int[] GetOffsets()
    {
        return fbdn.ToArray();
    }

    public override void OnBeginItem(string name, ByteReader reader)
    {
        fbdm = reader.djzb();
        fbdl.Add(new RecordedEntry(fbdm, ReadOperator(reader)));
        base.OnBeginItem(name, reader);
    }

    protected override void __n216e4dd2e366adac31dd2c7e()
    {
    }

    protected override void OnBounds(int first, int second, double x, double y)
    {
    }

    protected override void OnPair(double x, double y)
    {
    }

    protected override void __nbe8656a56cd16ddda5096623(double value)
    {
    }

    protected override void OnDoubleAlt(double value)
    {
    }

    protected override void OnInt(int value)
    {
    }

    public override void ReplayValues(int count)
    {
        // Gives fowy the last count entries of gdfk below depth, oldest first, and skips negative
        // indexes. With depth 5 and count 3 these are gdfk[2], [3] and [4]; with count 7 the first
        // two steps are skipped.
        int depth = gdhe();
        if (count > 0)
        {
            for (int i = count; i > 0; i--)
            {
                if (depth - i >= 0)
                {
                    gqmr().fowy(gdfk[depth - i]);
                }
            }
        }
    }

    protected override void OnFlag(bool flag)
    {
        gdhe();
    }

    public override void __nb028322dabe516e7990d91b8(int count)
    {
        // Runs the same loop as ReplayValues.
        int depth = gdhe();
        if (count > 0)
        {
            for (int i = count; i > 0; i--)
            {
                if (depth - i >= 0)
                {
                    gqmr().fowy(gdfk[depth - i]);
                }
            }
        }
    }

    public override void EndRecord()
    {
        gdhe();
        gqmr().fowx();
    }

    public override void ReplayDoubleBlock(bool flag)
    {
        // Only when fowv() returns 6, five values are read with foxb and a sixth is read and
        // dropped. The five are then given to fowy from the last one read back to the first; gdhe
        // runs in either case.
        if (gqmr().fowv() == 6)
        {
            double[] values = new double[5];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = gqmr().foxb();
            }

            gqmr().foxb();
            for (int i = values.Length - 1; i >= 0; i--)
            {
                gqmr().fowy(values[i]);
            }
        }

        gdhe();
    }

    public override void FinishFrame()
    {
        gdhe();
        gqmr().fowx();
    }

    public override void CheckPrefix13()
    {
        if (!SkipOperands(13))
        {
            gqms().__n8d1b0534acefbae099766c45(StringTable.Lookup(-1427308381));
        }

        gqmr().fowx();
    }

    public override void CheckPrefix7()
    {
        if (!SkipOperands(7))
        {
            gqms().__n8d1b0534acefbae099766c45(StringTable.Lookup(-1427308381));
        }

        gqmr().fowx();
    }

    public override void CheckPrefix9()
    {
        if (!SkipOperands(9))
        {
            gqms().__n8d1b0534acefbae099766c45(StringTable.Lookup(-1427308381));
        }

        gqmr().fowx();
    }

    public override void ReadDoubleChecked()
    {
        // One value is read before the ten-operand check, so eleven are taken on success.
        gqmr().foxb();
        if (!SkipOperands(10))
        {
            gqms().__n8d1b0534acefbae099766c45(StringTable.Lookup(-1427308381));
        }

        gqmr().fowx();
    }

    public override void ReadDoubleIfAvailable()
    {
        if (gdfl.bgjj())
        {
            gqmr().foxb();
        }
    }

    public override void ReadDoubleWhenPending()
    {
        if (gdfl.bgjj())
        {
            gqmr().foxb();
        }
    }

    protected override void RecordOffset(double value)
    {
        // The double argument is ignored; only the position of the latest item is stored.
        fbdn.Add(fbdm);
    }

    public override void OnComplete()
    {
    }

    private bool SkipOperands(int count)
    {
        // gdfl.bgjl is checked before anything is read, so on failure no operand is consumed. The
        // callers then report through gqms and still call fowx.
        if (!gdfl.bgjl(count))
        {
            return false;
        }

        for (int i = 0; i < count; i++)
        {
            gqmr().foxb();
        }

        return true;
    }

    private static KeyValuePair<byte, byte> ReadOperator(ByteReader reader)
    {
        // A first byte of 12 is paired with the byte after it, and any other byte is paired with
        // 0. For example, the bytes 12, 5 give (12, 5), and a lone 7 gives (0, 7).
        byte first = reader.djzd()[reader.djzb()];
        return first != 12
            ? new KeyValuePair<byte, byte>(0, first)
            : new KeyValuePair<byte, byte>(first, reader.djzd()[reader.djzb() + 1]);
    }
}
