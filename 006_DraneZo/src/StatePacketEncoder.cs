/// <summary>
/// Serializes one ScanSettings state as a sequence of tagged values through the CharStringWriter2
/// base. The session-only constructor takes the settings from session.djay; the other takes them
/// from an appearance, which it keeps as parentLink along with its index. Refresh records the
/// writer position, writes the header, then each setting in a fixed order, skipping values equal to
/// their default, and finally passes the settings and that start position to the subclass's
/// WriteBody.
/// </summary>
internal abstract class StatePacketEncoder : CharStringWriter2, IRefreshable4
{
    protected ScanSettings state;
    protected TableLayoutState session;
    /// <summary>
    /// Stays null with the session-only constructor; that null selects the top-level branches in
    /// WriteHeader and Refresh.
    /// </summary>
    protected ContextBase3 parentLink;
    protected int linkIndex;

    public StatePacketEncoder(StreamWrapper pdfObject, TableLayoutState annot) : base(pdfObject)
    {
        session = annot;
        state = session.djay.GetRenderer();
    }

    public StatePacketEncoder(StreamWrapper pdfObject, TableLayoutState annot, ContextBase3 appearance, int stateIndex) : base(pdfObject)
    {
        session = annot;
        state = appearance.GetRenderer();
        parentLink = appearance;
        linkIndex = stateIndex;
    }

    public void Refresh()
    {
        ScanSettings stream = state;

        // Taken before any write so WriteBody learns where this record's output began.
        long t = gowd.GetPosition();

        WriteHeader(stream);

        // The four palette values go out as one int array under tag 5 only when bepk reports no
        // match with SharedDefaults.ZeroMargins.
        if (!stream.GetPalette().bepk(SharedDefaults.ZeroMargins))
            WriteArray(
                new int[]
                {
                    (int) stream.GetPalette().bepc(),
                    (int) stream.GetPalette().bepe(),
                    (int) stream.GetPalette().bepg(),
                    (int) stream.GetPalette().bepi()
                }, 5, false);

        // From here each field is omitted while it holds its default (-1, 0, -100 for minimum
        // time, 50 for maximum time, 2 for level); the order of these writes fixes the order of
        // tags in the output.
        if (stream.GetRowOffset() != -1)
            WriteShort(stream.GetRowOffset(), 0x15, true);

        if (stream.GetPosition() != 0)
            WriteInteger(stream.GetPosition(), 2, true);

        if (!stream.GetSourceOrDefault().geqb(SharedDefaults.DefaultMatrix))
            WriteArray(
                new double[]
                {
                    stream.GetSourceOrDefault().gepi(),
                    stream.GetSourceOrDefault().gepk(),
                    stream.GetSourceOrDefault().gepm(),
                    stream.GetSourceOrDefault().gepo(),
                    stream.GetSourceOrDefault().gepq(),
                    stream.GetSourceOrDefault().geps()
                }, 7, true);

        if (stream.GetMinimumTime() != -100)
            WriteInteger(stream.GetMinimumTime(), 3, true);
        if (stream.GetMaximumTime() != 50)
            WriteInteger(stream.GetMaximumTime(), 4, true);

        if (stream.GetLevel() != 2)
            WriteInteger(stream.GetLevel(), 6, true);

        if (stream.GetFormat() != -1)
            WriteShort(stream.GetFormat(), 0x16, true);

        if (stream.GetStartRow() != -1)
            WriteShort(stream.GetStartRow(), 0x00, false);
        if (stream.GetStartColumn() != -1)
            WriteShort(stream.GetStartColumn(), 0x00, true);

        if (stream.GetEndColumn() != -1)
            WriteShort(stream.GetEndColumn(), 0x02, false);
        if (stream.GetStartChannel() != -1)
            WriteShort(stream.GetStartChannel(), 0x03, false);

        // Written only when true, so false is the default and never appears.
        if (stream.GetIsEnabled())
            WriteBool(stream.GetIsEnabled(), 1, true);

        if (stream.GetFrameCount() != 0)
            WriteInteger(stream.GetFrameCount(), 5, true);

        if (stream.GetMode() != -1)
            WriteInteger(stream.GetMode(), 0x0d, false);

        if (stream.GetRowCount() != 0)
            WriteInteger(stream.GetRowCount(), 8, true);

        // Only when session.djay.awmt() returns an object: a top-level record writes buffer size
        // (default 8720) and four more fields, while an appearance-linked record writes only the
        // timeout.
        if (session.djay.awmt() != null)
        {
            if (parentLink == null)
            {
                if (stream.GetBufferSize() != 8720)
                    WriteInteger(stream.GetBufferSize(), 0x22, true);

                if (stream.GetColumnIndex() != 0)
                    WriteInteger(stream.GetColumnIndex(), 0x1f, true);
                if (stream.GetChannelCount() != 0)
                    WriteInteger(stream.GetChannelCount(), 0x20, true);
                if (stream.GetBitDepth() != 0)
                    WriteInteger(stream.GetBitDepth(), 0x21, true);
                if (stream.GetPriority() != -1)
                    WriteInteger(stream.GetPriority(), 0x24, true);
            }
            else
            {
                if (stream.GetTimeout() != -1)
                    WriteShort(stream.GetTimeout(), 0x26, true);
            }
        }
        WriteBody(stream, t);
    }

    private void WriteHeader(ScanSettings stream)
    {
        // Reads state, the same object Refresh passed as stream. A top-level initialized state
        // writes three offsets as one array under tag 0x1e; any other writes the last value under
        // tag 0x14 unless it is long.MinValue.
        if (parentLink == null && state.GetIsInitialized())
        {
            WriteArray(new int[] { stream.GetColumnOffset(), stream.GetFrameIndex(), stream.GetTileIndex() }, 0x1e, true);
            WriteEndRange(stream);
        }
        else
        {
            if (stream.GetLastValue() != long.MinValue)
                WriteInteger(stream.GetLastValue(), 0x14, true);

            WriteEndRange(stream);
        }
    }

    /// <summary>
    /// Both header forms end with this: end row and end channel, each skipped when -1.
    /// </summary>
    private void WriteEndRange(ScanSettings stream)
    {
        if (stream.GetEndRow() != -1)
            WriteShort(stream.GetEndRow(), 0x01, false);
        if (stream.GetEndChannel() != -1)
            WriteShort(stream.GetEndChannel(), 0x04, false);
    }

    protected abstract void WriteBody(ScanSettings settings, long startPosition);
}
