/// <summary>
/// Fills a RecordSink header. The size is the gap between Clock.buyg() and bufferLength, plus two
/// layout constants and 100. Three header values are then shifted by constants. Fields are written
/// through fxex: codes 16 and 15 when their values are nonzero, 17 when its value is not
/// long.MinValue, an int pair under 18 when LayoutConstants.ginc is set, and 36 and 37 when their
/// values are not int.MinValue.
/// </summary>
internal sealed class TimedRecordWriter : RecordWriterBase
{
    protected override void WriteRecord(RecordSink header, long bufferLength)
    {
        long ticks = Clock.buyg();
        long diffTicks = ticks - bufferLength;
        long size = LayoutConstants.gine + diffTicks + LayoutConstants.gind + 100;
        header.gcax(size);
        header.gcav(header.gcaw() + LayoutConstants.gimt);
        header.gcaz(header.gcau() + LayoutConstants.gimu);
        header.gcbd(header.gcay() + LayoutConstants.gimv);
        header.gcbb(LayoutConstants.gimw);

        if (header.gcaw() != 0)
        {
            fxex(header.gcaw(), 16, false);
        }

        if (header.gcau() != 0)
        {
            fxex(header.gcau(), 15, false);
        }

        if (header.gcay() != long.MinValue)
        {
            fxex(header.gcay(), 17, false);
        }

        if (LayoutConstants.ginc != null)
        {
            fxez(new int[]
            {
                (int)header.gcba(),
                (int)header.gcbc()
            }, 18, false);
        }

        if (header.gccc() != int.MinValue)
        {
            fxex(header.gccc(), 36, true);
        }

        if (header.gcce() != int.MinValue)
        {
            fxex(header.gcce(), 37, true);
        }
    }
}
