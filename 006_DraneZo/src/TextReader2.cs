using System.IO;
using System.Text;
using System.Web;
using System.Xml.Xsl;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Linq;

/// <summary>
/// Writes the section by building the header, signature, checksummed layout block and measured
/// tables in memory, then patching table offsets before copying everything to the output stream.
/// </summary>
internal class TextReader2 : ContentReader3
{
    public override void Process()
    {
        WriteArchive();
        (Source as ScriptSession).EndUpdate();
    }

    private void WriteArchive()
    {
        ScriptSession session = Source as ScriptSession;
        WriteArchive(session, session.GetCurrentCell(), session.GetEngineRef().celu().dgsh(), session.GetCurrentCell().GetPendingName(), false, session.GetEngineRef().celx(), session.GetEngineRef().cely(), session.GetCurrentCell().GetCache2(), session.GetCurrentCell().GetStore(), session.GetCurrentCell().GetPrimaryChannel());
    }

    /// <summary>
    /// Output is built in a MemoryStream and only copied to Stream at the end, so PatchOffsets can
    /// seek back over bytes already written.
    /// </summary>
    protected void WriteArchive(ScriptSession session, ArchiveModel archive, ByteQuad header, string val, bool autoEmbed, SegmentedBuffer pm, SegmentedBuffer fa, ProbabilityTables probabilities, SparseTable table, SegmentedBuffer channel)
    {
        MemoryStream output = new MemoryStream();
        StreamWrapper writer = new StreamWrapper(output, false);
        try
        {
            this.WriteHeaderFields(header, writer);

            this.WriteSignature(session, header, val, autoEmbed, writer);

            // The fourth header byte is the tag size used for every checksummed block and for the
            // header-size arithmetic in PatchOffsets.
            byte tagSize = header.GetFourthByte();

            MemoryStream ms2 = new MemoryStream();

            this.WriteStreamPair(pm, fa, ms2);

            TableLayoutState state = new TableLayoutState();
            state.djay = archive;
            StreamWrapper stateWriter = new StreamWrapper(state.djax);
            try
            {
                // Each Metric is the byte length one table adds to state.djax; PatchOffsets adds
                // them in this same order, so the write order here must match the patch order
                // there.
                state.Metric1 = this.MeasureSerialized(new CharMapWriter(probabilities, stateWriter), stateWriter);
                state.Metric2 = this.MeasureSerialized(new SequenceWriter(channel, table, stateWriter), stateWriter);
                state.Metric3 = this.WriteAndMeasure(channel, stateWriter);
                StreamFrameWriter frame = new StreamFrameWriter(archive, stateWriter);
                this.MeasureSerialized(frame, stateWriter);
                // Metric4 takes the frame's last ticks rather than the measured length;
                // PatchOffsets adds it before the first child offset.
                state.Metric4 = frame.GetLastTicks();

                if (archive.GetChildren() != null)
                {
                    state.InitializeLists();
                    for (int i = 0; i < archive.GetChildren().Length; ++i)
                    {
                        StreamFrameWriter childFrame = new StreamFrameWriter(archive.GetChildren()[i], stateWriter);
                        this.MeasureSerialized(childFrame, stateWriter);
                        // Entries[i] must exist here, which is why InitializeLists runs before the
                        // loop; esdh and esdi together give the child's span for the offset chain.
                        state.Entries[i].esdh = childFrame.GetLastTicks();
                        state.Entries[i].esdi = childFrame.GetWriteTicks();
                    }
                }
            }
            finally
            {
                stateWriter.Dispose();
            }

            MemoryStream frameStream = new MemoryStream();
            StreamWrapper frameWriter = new StreamWrapper(frameStream);
            try
            {
                IRefreshable4 serializer = new SerializerFactory2().dplw(frameWriter, state, WriteMode.Full);
                serializer.Refresh();
            }
            finally
            {
                frameWriter.Dispose();
            }

            // Start of the checksummed layout block; PatchOffsets derives the data start from this
            // position.
            long newP = writer.GetPosition();

            this.WriteChecksummedBlock(frameStream.ToArray(), writer, tagSize);

            ms2.Close();

            writer.WriteBytes(ms2.ToArray());

            // Tables in state.djax begin here, so this is the first offset patched in, and later
            // offsets are this plus the running sum of metrics.
            int fnt_off = (int)writer.GetPosition();

            writer.WriteBytes(state.djax.ToArray());

            int pm_off, fa_off;

            pm_off = 0;
            fa_off = 0;

            // Member tables and their sink are written only when the archive has children;
            // otherwise pm_off and fa_off stay 0 and PatchOffsets skips them.
            if (archive.GetChildren() != null)
            {
                pm_off = (int)writer.GetPosition();
                writer.WriteBytes(this.SerializeMembers(state, tagSize, WriteMode.Full).ToArray());
                fa_off = (int)writer.GetPosition();
                this.MeasureSerialized(new ValueWriter4(archive.GetSink(), writer), writer);
            }

            // Runs last because it seeks back into the layout block, which must already hold every
            // placeholder at its recorded position.
            this.PatchOffsets(newP, fnt_off, pm_off, fa_off, state, writer, tagSize);
        }
        finally
        {
            writer.Dispose();
        }

        // The whole buffered section reaches the real stream only after patching is done.
        ValueHelpers2.CopyRewound(output, Stream);
        output.Close();
    }

    /// <summary>
    /// Compact form: writes straight to Stream without seeking back, so positions are predicted in
    /// advance instead of patched.
    /// </summary>
    private void WriteCompactArchive()
    {
        ScriptSession session = Source as ScriptSession;
        WriteCompactArchive(session, session.GetCurrentCell(), session.GetEngineRef().celu().dgsh(), session.GetCurrentCell().GetPendingName(), false, session.GetEngineRef().celx(), session.GetEngineRef().cely(),
            session.GetCurrentCell().GetCache2(), session.GetCurrentCell().GetStore(), session.GetCurrentCell().GetPrimaryChannel(), session.GetCurrentCell().GetRenderer(), session.GetCurrentCell().GetHandler());
    }

    protected void WriteCompactArchive(ScriptSession session, ArchiveModel archive, ByteQuad header, string val, bool autoEmbed, SegmentedBuffer pm, SegmentedBuffer fa, ProbabilityTables probabilities, SparseTable table, SegmentedBuffer channel, ScanSettings scan, CodecSettings codec)
    {
        StreamWrapper writer = new StreamWrapper(Stream, false);
        try
        {
            long postPstart = writer.GetPosition();

            this.WriteHeaderFields(header, writer);

            this.WriteSignature(session, header, val, autoEmbed, writer);

            writer.GetPosition();

            System.IO.MemoryStream ms2 = new System.IO.MemoryStream();
            // The returned length of the pm/fa pair is stored as Metric9 for the compact layout.
            long flagsOffsetPos = this.WriteStreamPair(pm, fa, ms2);

            TableLayoutState state = new TableLayoutState();
            StreamWrapper stateWriter = new StreamWrapper(state.djax);
            try
            {
                state.Metric1 = this.MeasureSerialized(new CharMapWriter(probabilities, stateWriter), stateWriter);
                state.Metric2 = this.MeasureSerialized(new SequenceWriter(channel, table, stateWriter), stateWriter);
                state.Metric3 = this.WriteAndMeasure(channel, stateWriter);
                StreamFrameWriter frame = new StreamFrameWriter(archive, stateWriter);
                this.MeasureSerialized(frame, stateWriter);
                state.Metric4 = frame.GetLastTicks();
            }
            finally
            {
                stateWriter.Dispose();
            }

            state.Metric9 = flagsOffsetPos;
            int fntSize = session.GetEngineRef().celw().eora();
            byte tagSize = header.GetFourthByte();

            // Predicted size of the checksummed block written below, found from the font count and
            // tag size; for example fntSize 4 and tagSize 2 give 3 + 5 * 2 = 13 bytes.
            int oldHdrS = 3 + (fntSize + 1) * tagSize;

            // Table data is expected to start just past the block whose size was predicted, so
            // oldHdrS must match what WriteChecksummedBlock really produces.
            state.Metric10 = writer.GetPosition() + oldHdrS;

            MemoryStream frameStream = new MemoryStream();
            StreamWrapper frameWriter = new StreamWrapper(frameStream);
            try
            {
                IRefreshable4 serializer = new SerializerFactory2().dplw(frameWriter, state, WriteMode.Compact);
                serializer.Refresh();
            }
            finally
            {
                frameWriter.Dispose();
            }

            this.WriteChecksummedBlock(frameStream.ToArray(), writer, tagSize);

            ms2.Close();

            writer.WriteBytes(ms2.ToArray());

            long curr = writer.GetPosition();

            // Pads with zero bytes up to the scan end position so the tables start where the
            // layout says; if the position is already past it, nothing is added.
            while (curr < scan.GetEndTicks())
            {
                writer.WriteUInt8((byte)0);
                ++curr;
            }

            writer.WriteBytes(state.djax.ToArray());
        }
        finally
        {
            writer.Dispose();
        }
    }

    protected void WriteHeaderFields(ByteQuad header, StreamWrapper writer)
    {
        writer.WriteUInt8(header.GetFirstByte());

        writer.WriteUInt8(header.GetSecondByte());

        writer.WriteUInt8(header.GetThirdByte());

        writer.WriteUInt8(header.GetFourthByte());
    }

    /// <summary>
    /// The checksum is computed from val's ASCII bytes when autoEmbed is set or no stored signature
    /// segments exist; otherwise the stored segments are written unchanged.
    /// </summary>
    protected void WriteSignature(ScriptSession session, ByteQuad header, string val, bool autoEmbed, StreamWrapper writer)
    {
        ChecksumWriter checksum;
        SegmentedBuffer cs2;

        if (autoEmbed || session.GetEngineRef().celv().GetSegmentCount() == 0)
        {
            checksum = new ChecksumWriter(session, header.GetFourthByte());
            checksum.chad(System.Text.ASCIIEncoding.ASCII.GetBytes(val));

            cs2 = checksum.chae();
        }
        else
        {
            cs2 = session.GetEngineRef().celv();
        }
        new ListWriter(writer).WriteList(cs2);
    }

    /// <summary>
    /// Returns the length of ms2 after both lists are written, which is the byte size of the pm/fa
    /// pair.
    /// </summary>
    protected long WriteStreamPair(SegmentedBuffer pm, SegmentedBuffer fa, MemoryStream ms2)
    {
        ListWriter listWriter = default;
        long maxPos = 0;
        StreamWrapper writer = new StreamWrapper(ms2);
        try
        {
            ListWriter created = new ListWriter(writer);
            listWriter = created;

            listWriter.WriteList(pm);

            listWriter.WriteList(fa);

            maxPos = ms2.Length;
        }
        finally
        {
            writer.Dispose();
        }

        return maxPos;
    }

    /// <summary>
    /// Returns how many bytes serializer.Refresh wrote, measured through the writer's position.
    /// </summary>
    protected long MeasureSerialized(IRefreshable4 serializer, StreamWrapper writer)
    {
        long s = writer.GetPosition();
        serializer.Refresh();
        long c = writer.GetPosition();

        return c - s;
    }

    protected long WriteAndMeasure(SegmentedBuffer pnm, StreamWrapper writer)
    {
        long s = writer.GetPosition();
        new ListWriter(writer).WriteList(pnm);
        long c = writer.GetPosition();

        return c - s;
    }

    protected void WriteChecksummedBlock(byte[] data, StreamWrapper writer, byte tagSize)
    {
        ChecksumWriter checksum = new ChecksumWriter(Source as ScriptSession, tagSize);
        checksum.chad(data);
        new ListWriter(writer).WriteList(checksum.chae());
    }

    /// <summary>
    /// Serializes each child into its own segment and records its byte length in Counts[i], which
    /// PatchOffsets uses to step from one child's placeholder to the next.
    /// </summary>
    protected MemoryStream SerializeMembers(TableLayoutState state, byte tagSize, WriteMode mode)
    {
        SegmentedBuffer pm = new SegmentedBuffer(tagSize, state.djay);

        for (int i = 0; i < state.djay.GetChildren().Length; ++i)
        {
            MemoryStream ms3 = new MemoryStream();
            using (StreamWrapper writer = new StreamWrapper(ms3))
            {
                IRefreshable4 serializer = new SerializerFactory2().dplw(writer, state, state.djay.GetChildren()[i], i, mode);
                serializer.Refresh();
            }

            byte[] data = ms3.ToArray();
            state.Counts[i] = (int)data.Length;
            pm.AppendSegment(data);
        }

        MemoryStream ms4 = new MemoryStream();
        using (StreamWrapper writer1 = new StreamWrapper(ms4))
        {
            this.WriteAndMeasure(pm, writer1);
        }

        return ms4;
    }

    /// <summary>
    /// Overwrites five-byte offset placeholders inside the layout block; each Metric5 to Metric12
    /// and each esdg is a position relative to the data start.
    /// </summary>
    protected void PatchOffsets(long startP, int fnt_off, int pm_off, int fa_off, TableLayoutState state, StreamWrapper writer, int tag_size)
    {
        // Data starts after a 3-byte prefix and two tags; with startP 10 and tag_size 2 that is 10
        // + 3 + 4 = 17.
        long dataS = startP + 2 + 1 + 2 * tag_size;
        int v = fnt_off;

        // A Metric5 of -1 means no placeholder for the first table exists, so it is left
        // unwritten.
        if (state.Metric5 != -1)
        {
            writer.SeekTo(dataS + state.Metric5);
            writer.WriteBytes(PdfUtils.ToFiveByteArray(v));
        }

        v += (int)state.Metric1;
        writer.SeekTo(dataS + state.Metric6);
        writer.WriteBytes(PdfUtils.ToFiveByteArray(v));

        v += (int)state.Metric2;
        writer.SeekTo(dataS + state.Metric7);
        writer.WriteBytes(PdfUtils.ToFiveByteArray(v));

        v += (int)state.Metric3;
        writer.SeekTo(dataS + state.Metric8);
        writer.WriteBytes(PdfUtils.ToFiveByteArray(v));

        if (state.djay.GetChildren() != null)
        {
            // Member data begins after the member list header, which holds one tag per child plus
            // one; with 3 children and tag_size 2 that is pm_off + 3 + 8.
            long mD = pm_off + 2 + 1 + (state.djay.GetChildren().Length + 1) * tag_size;

            v += (int)state.Metric4;

            long csum_pos = mD;
            for (int i = 0; i < state.djay.GetChildren().Length; ++i)
            {
                writer.SeekTo(csum_pos + state.Entries[i].esdg);
                writer.WriteBytes(PdfUtils.ToFiveByteArray(v));
                v += (int)(state.Entries[i].esdh + state.Entries[i].esdi);

                csum_pos += state.Counts[i];
            }

            writer.SeekTo(dataS + state.Metric11);
            writer.WriteBytes(PdfUtils.ToFiveByteArray(pm_off));

            writer.SeekTo(dataS + state.Metric12);
            writer.WriteBytes(PdfUtils.ToFiveByteArray(fa_off));
        }
    }

    /// <summary>
    /// For a linked source, the inner session is touched and its tables rebuilt before the raw
    /// source bytes are copied; any other source is copied byte for byte.
    /// </summary>
    protected void LoadResource()
    {
        if (Source is LinkedSource linked)
        {
            StreamWrapper writer = new StreamWrapper(Stream, false);
            try
            {
                ScriptSession session = (ScriptSession)(linked.GetLazyInner());

                // Registers the empty label with the observers only when it is not already
                // present, so it is never added twice.
                if (linked.GetObservers().bpjn(LabelValue2.GetEmptyInstance()) == false)
                {
                    linked.GetObservers().bpjk(LabelValue2.GetEmptyInstance());
                }

                System.IO.MemoryStream ms = new System.IO.MemoryStream();

                using (ms)
                {
                    using (SegmentReader reader = new SegmentReader(Source.Context().dwho()[0].ghjz(), 0L))
                    {
                        SlotBlock slots = new SlotBlock();
                        byte[] data;

                        data = reader.ReadBytes(session.GetEngineRef().celu().dgsh().GetThirdByte());
                        ms.Write(data, 0, data.Length);

                        // Reads an inclusive range, hence the + 1.
                        data = reader.ReadBytes((int)(session.GetEngineRef().celv().GetEndTicks() - session.GetEngineRef().celv().GetStartTicks() + 1));
                        ms.Write(data, 0, data.Length);

                        TableBuilder3 tableBuilder;
                        SegmentedBuffer buffer;
                        PageSerializer pageSerializer;

                        tableBuilder = new TableBuilder3(reader);
                        buffer = new SegmentedBuffer(Source as ScriptSession);
                        tableBuilder.Build(buffer);
                        pageSerializer = new PageSerializer(Source as ScriptSession);
                        pageSerializer.SerializePages(slots, buffer);
                    }
                }

                using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(Source.Context().dwho()[0].ghjz().__ne529d2ce3773a93664e887a4()))
                {
                    writer.WriteBytes(binaryReader.ReadBytes((int)binaryReader.BaseStream.Length));
                }
            }
            finally
            {
                writer.Dispose();
            }
        }
        else
        {
            StreamWrapper writer = new StreamWrapper(Stream, false);
            try
            {
                System.IO.Stream source = (System.IO.Stream)Source.Context().dwho()[0].ghjz().__ne529d2ce3773a93664e887a4();
                using (System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(source))
                {
                    writer.WriteBytes(binaryReader.ReadBytes((int)source.Length));
                }
            }
            finally
            {
                writer.Dispose();
            }
        }
    }
}
