/*
 * Records each instruction the base interpreter reads as its reader position plus a one- or
 * two-byte operator code, and collects the current position whenever RecordOffset runs. Several
 * base hooks are overridden empty so they do nothing here. The other overrides only adjust values
 * through bcsb() and report shortfalls through bcsc(). GetRecords and GetOffsets return array
 * copies of the two lists.
 */
using System.Collections.Generic;

internal sealed partial class InstructionRecorder : uxk
{
    public InstructionRecorder(xbn interpreter) : base(interpreter)
    {
        bptj = new List<aago>();
        // -1 means no instruction has been read yet, so a RecordOffset call before the first
        // instruction stores -1.
        bptk = -1;
        bptl = new List<int>();
    }

    public aago[] GetRecords()
    {
        aago[] records = bptj.ToArray();
        return records;
    }

    public int[] GetOffsets()
    {
        int[] offsets = bptl.ToArray();
        return offsets;
    }

    public override void __n033633df4d2e4d346a557815(string name, fmt reader)
    {
        // The position is captured before the base call, so the record and any later RecordOffset
        // call use the start of this instruction.
        bptk = reader.bmtf();
        bptj.Add(new aago(bptk, ReadOperatorCode(reader)));
        base.__n033633df4d2e4d346a557815(name, reader);
    }

    protected override void __nea70e61d72408169183cc91e()
    {
    }

    protected override void __ncbce17847e5c87b3cade399f(int first, int second, double x, double y)
    {
    }

    protected override void __n59ed261011f189580e284ac6(double x, double y)
    {
    }

    protected override void __n507157920bae46d98a7bd313(double value)
    {
    }

    protected override void __n190a329d7d88e64ce7296604(double value)
    {
    }

    protected override void __n5dd86d6a1dd76ece115f1e50(int value)
    {
    }

    public override void EmitRecentValues(int count)
    {
        int depth = fjid();
        // Passes the last count entries of fjgj to aqov from oldest to newest and skips negative
        // indices; with depth 5 and count 3 that is fjgj[2], fjgj[3] and then fjgj[4].
        if (count > 0)
        {
            for (int offset = count; offset > 0; offset--)
                if (depth - offset >= 0)
                    bcsb().aqov(fjgj[depth - offset]);
        }
    }

    protected override void __na36db92afbc823c3a7bb02e3(bool flag)
    {
        fjid();
    }

    public override void EmitRecentValuesAgain(int count)
    {
        int depth = fjid();
        if (count > 0)
        {
            for (int offset = count; offset > 0; offset--)
                if (depth - offset >= 0)
                    bcsb().aqov(fjgj[depth - offset]);
        }
    }

    public override void __n4b52ca28e75e3f5f5f71029c()
    {
        fjid();
        bcsb().aqou();
    }

    public override void EmitDoubleBuffer(bool flag)
    {
        // When aqos() returns 6, five values are read with aqoy and a sixth is read and dropped.
        // The five are then passed to aqov in reverse reading order, so the first one read goes
        // back last.
        if (bcsb().aqos() == 6)
        {
            double[] values = new double[5];
            for (int index = 0; index < values.Length; index++)
                values[index] = bcsb().aqoy();
            bcsb().aqoy();
            for (int index = values.Length - 1; index >= 0; index--)
                bcsb().aqov(values[index]);
        }

        fjid();
    }

    public override void __n74a79cc73f799ab47636c4ea()
    {
        fjid();
        bcsb().aqou();
    }

    public override void __n083139cdcff697c2ea1cf487()
    {
        // If TryConsumeValues fails, no value is read and the message is reported, but aqou still
        // runs afterwards.
        if (!TryConsumeValues(13))
            bcsc().__n05b73a4e184973e70deb0d6d(StringTable.foup(619496098));

        bcsb().aqou();
    }

    public override void __n6a9c01891d169160ecef90a6()
    {
        if (!TryConsumeValues(7))
            bcsc().__n05b73a4e184973e70deb0d6d(StringTable.foup(619496098));

        bcsb().aqou();
    }

    public override void __n12ffba872452df669c224fc4()
    {
        if (!TryConsumeValues(9))
            bcsc().__n05b73a4e184973e70deb0d6d(StringTable.foup(619496098));

        bcsb().aqou();
    }

    public override void __n7bd6d3011975023c935d3bf4()
    {
        // One extra value is read before the ten-value check, so this variant reads eleven values
        // when the check passes.
        bcsb().aqoy();
        if (!TryConsumeValues(10))
            bcsc().__n05b73a4e184973e70deb0d6d(StringTable.foup(619496098));

        bcsb().aqou();
    }

    public override void __na8245f9a8983459dbd185435()
    {
        if (!fjgk.bqlg())
        {
            return;
        }

        bcsb().aqoy();
    }

    public override void __nf4fe6fea52f58504b44fea77()
    {
        if (!fjgk.bqlg())
        {
            return;
        }

        bcsb().aqoy();
    }

    protected override void RecordOffset(double value)
    {
        bptl.Add(bptk);
    }

    public override void __nede248af94d436134eebe67f()
    {
    }

    private bool TryConsumeValues(int count)
    {
        // The check comes before any read, so a failure leaves every value unread.
        if (!fjgk.bqli(count))
            return false;

        for (int index = 0; index < count; index++)
            bcsb().aqoy();
        return true;
    }

    private KeyValuePair<byte, byte> ReadOperatorCode(fmt reader)
    {
        byte code = reader.bmth()[reader.bmtf()];
        KeyValuePair<byte, byte> result;
        // Code 0x0C takes the following byte as its second half, giving (0x0C, next). Any other
        // byte gives (0, code), so single-byte codes never collide with two-byte ones.
        if (code != 0x0C)
        {
            result = new KeyValuePair<byte, byte>(0, code);
        }
        else
        {
            result = new KeyValuePair<byte, byte>(code, reader.bmth()[reader.bmtf() + 1]);
        }
        return result;
    }
}
