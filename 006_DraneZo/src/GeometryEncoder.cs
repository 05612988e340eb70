/*
 * Shared encoding helpers for subclasses that turn outline geometry into compact binary records,
 * each subclass supplying BuildRecord. A record header goes out as a kind byte, an optional tag
 * value, and one or two variable-length numbers. CreateGeometry wraps an outline as an IGeometry:
 * either PackedGeometry over absolute coordinate arrays or MultiPartGeometry over runs of relative
 * deltas. WriteCoordinates packs each point delta into a flag byte and one to four data bytes,
 * which it sends to two separate writers. GetNameIndex maps names to small indices, and 63 means
 * no name matched.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

/// <summary>
/// Base class that holds the font, output stream and save options given at construction. Subclasses
/// implement BuildRecord and call the protected writers in the order their format needs.
/// </summary>
internal abstract class GeometryEncoder
{
#pragma warning disable 0649
    /// <summary>
    /// The font, target stream and save options are set once by the constructor and read only by
    /// subclasses.
    /// </summary>
    protected OpenTypeFont Source;
#pragma warning restore 0649
    protected System.IO.Stream OutputStream;
    protected PdfElement.SaveFlags Options;

    /// <summary>
    /// Implemented by subclasses to turn a buffer, a data block and a string into a RecordHeader,
    /// which WriteRecord then serializes.
    /// </summary>
    protected abstract RecordHeader BuildRecord(MemoryStream a, DataBlock7 b, string c);

    public GeometryEncoder(OpenTypeFont a, System.IO.Stream b, PdfElement.SaveFlags c)
    {
        this.Source = a;
        this.OutputStream = b;
        this.Options = c;
    }

    /// <summary>
    /// Writes the header in a fixed order: the kind byte, then the first value only if
    /// SetFirstValue was called, then the primary value as a variable-length number, then the
    /// secondary value only if SetSecondaryValue was called. Absent optional fields take no bytes
    /// at all.
    /// </summary>
    protected void WriteRecord(RecordHeader a, FontWriter3 b)
    {
        b.WriteByte(a.GetKind());
        if (a.HasFirstValue())
        {
            b.WriteTag(a.GetFirstValue());
        }
        this.WriteVarint32(a.GetPrimaryValue(), b);
        if (a.HasSecondaryValue())
        {
            this.WriteVarint32(a.GetSecondaryValue(), b);
        }
    }

    /// <summary>
    /// Writes fourteen values in a fixed order, mixing WriteTag with 16-bit writes. Values written
    /// through a ushort cast keep only their low 16 bits.
    /// </summary>
    protected void WriteMetrics(BitFlagsHolder a, FontWriter3 b)
    {
        // s is the same writer as b, so every value goes to one stream in sequence.
        FontWriter3 s = b;
        s.WriteTag(a.GetBaseAddress());
        b.WriteTag(a.GetEntryPoint());
        b.WriteTag(a.GetCodeSize());
        b.WriteUInt16((ushort) a.GetDataSize());
        b.WriteUInt16(a.GetSubsystem());
        b.WriteTag(a.GetFlags());
        b.WriteTag(a.GetFlags3());
        b.WriteUInt16((ushort) a.GetAlignment());
        b.WriteUInt16((ushort) a.GetMinimumSize());
        b.WriteTag(a.GetMaximumSize());
        b.WriteTag(a.GetChecksum());
        b.WriteTag(a.GetReserved());
        b.WriteTag(a.GetCount());
        b.WriteTag(a.GetVersion());
    }

    /// <summary>
    /// Maps a name to an index from 0 to 62 by switching on its FNV-1a hash, then comparing the
    /// name with the one string stored for that hash. A different name that happens to share the
    /// hash therefore falls through. Any unmatched name, including one whose hash hits no case,
    /// yields 63.
    /// </summary>
    protected byte GetNameIndex(string a)
    {
        switch (StringHasher.Fnv1aHash(a))
        {
            case 3043500476:
                if (a == StringDecoder2.GetString(1580594602)) return 0;
                break;
            case 845761475:
                if (a == StringDecoder2.GetString(1580594623)) return 1;
                break;
            case 3306288315:
                if (a == StringDecoder2.GetString(1580594608)) return 2;
                break;
            case 2535196162:
                if (a == StringDecoder2.GetString(1580594245)) return 3;
                break;
            case 3731619403:
                if (a == StringDecoder2.GetString(1580594270)) return 4;
                break;
            case 2369371622:
                if (a == StringDecoder2.GetString(1580696750)) return 5;
                break;
            case 907020398:
                if (a == StringDecoder2.GetString(1580594259)) return 6;
                break;
            case 2313681479:
                if (a == StringDecoder2.GetString(1580594276)) return 7;
                break;
            case 4046673656:
                if (a == StringDecoder2.GetString(1580594297)) return 8;
                break;
            case 2558566155:
                if (a == StringDecoder2.GetString(1580594290)) return 9;
                break;
            case 1528723513:
                if (a == StringDecoder2.GetString(1580594183)) return 10;
                break;
            case 4111303092:
                if (a == StringDecoder2.GetString(1580594200)) return 11;
                break;
            case 3576627490:
                if (a == StringDecoder2.GetString(1580594221)) return 12;
                break;
            case 1747927626:
                if (a == StringDecoder2.GetString(1580594214)) return 13;
                break;
            case 1187377477:
                if (a == StringDecoder2.GetString(1580594235)) return 14;
                break;
            case 444277398:
                if (a == StringDecoder2.GetString(1580594380)) return 15;
                break;
            case 1032773991:
                if (a == StringDecoder2.GetString(1580594369)) return 16;
                break;
            case 560739670:
                if (a == StringDecoder2.GetString(1580594345)) return 17;
                break;
            case 2560844476:
                if (a == StringDecoder2.GetString(1580594338)) return 18;
                break;
            case 4268091177:
                if (a == StringDecoder2.GetString(1580674452)) return 19;
                break;
            case 1651892374:
                if (a == StringDecoder2.GetString(1580594359)) return 20;
                break;
            case 2364256388:
                if (a == StringDecoder2.GetString(1580595016)) return 21;
                break;
            case 2655525634:
                if (a == StringDecoder2.GetString(1580595037)) return 22;
                break;
            case 646397433:
                if (a == StringDecoder2.GetString(1580595030)) return 23;
                break;
            case 2173651408:
                if (a == StringDecoder2.GetString(1580595051)) return 24;
                break;
            case 3916618584:
                if (a == StringDecoder2.GetString(1580594415)) return 25;
                break;
            case 1634590189:
                if (a == StringDecoder2.GetString(1580594400)) return 26;
                break;
            case 3331694764:
                if (a == StringDecoder2.GetString(1580594421)) return 27;
                break;
            case 434964004:
                if (a == StringDecoder2.GetString(1580594318)) return 28;
                break;
            case 1571379012:
                if (a == StringDecoder2.GetString(1580594394)) return 29;
                break;
            case 637294260:
                if (a == StringDecoder2.GetString(1580594307)) return 30;
                break;
            case 2585714703:
                if (a == StringDecoder2.GetString(1580491027)) return 31;
                break;
            case 2648768440:
                if (a == StringDecoder2.GetString(1580491044)) return 32;
                break;
            case 1693724085:
                if (a == StringDecoder2.GetString(1580491065)) return 33;
                break;
            case 3583517689:
                if (a == StringDecoder2.GetString(1580491058)) return 34;
                break;
            case 1396383403:
                if (a == StringDecoder2.GetString(1580491207)) return 35;
                break;
            case 871899443:
                if (a == StringDecoder2.GetString(1580491224)) return 36;
                break;
            case 1880697065:
                if (a == StringDecoder2.GetString(1580469946)) return 37;
                break;
            case 1191456519:
                if (a == StringDecoder2.GetString(1580469797)) return 38;
                break;
            case 4222061181:
                if (a == StringDecoder2.GetString(1580469811)) return 39;
                break;
            case 4214439462:
                if (a == StringDecoder2.GetString(1580595192)) return 40;
                break;
            case 1690087997:
                if (a == StringDecoder2.GetString(1580595085)) return 41;
                break;
            case 3751938860:
                if (a == StringDecoder2.GetString(1580595068)) return 42;
                break;
            case 1024981023:
                if (a == StringDecoder2.GetString(1580469956)) return 43;
                break;
            case 1218730669:
                if (a == StringDecoder2.GetString(1580469977)) return 44;
                break;
            case 3409875681:
                if (a == StringDecoder2.GetString(1580595057)) return 45;
                break;
            case 1383314496:
                if (a == StringDecoder2.GetString(1580469970)) return 46;
                break;
            case 864180818:
                if (a == StringDecoder2.GetString(1580470008)) return 47;
                break;
            case 4106422403:
                if (a == StringDecoder2.GetString(1580469901)) return 48;
                break;
            case 820511459:
                if (a == StringDecoder2.GetString(1580491245)) return 49;
                break;
            case 2401607263:
                if (a == StringDecoder2.GetString(1580469894)) return 50;
                break;
            case 2497737675:
                if (a == StringDecoder2.GetString(1580594954)) return 51;
                break;
            case 4183121059:
                if (a == StringDecoder2.GetString(1580469921)) return 52;
                break;
            case 89485191:
                if (a == StringDecoder2.GetString(1580594975)) return 53;
                break;
            case 3612180980:
                if (a == StringDecoder2.GetString(1580594960)) return 54;
                break;
            case 3644723704:
                if (a == StringDecoder2.GetString(1580594981)) return 55;
                break;
            case 1468040407:
                if (a == StringDecoder2.GetString(1580468559)) return 56;
                break;
            case 3340738510:
                if (a == StringDecoder2.GetString(1580468565)) return 57;
                break;
            case 2306113651:
                if (a == StringDecoder2.GetString(1580595154)) return 58;
                break;
            case 4186381755:
                if (a == StringDecoder2.GetString(1580594995)) return 59;
                break;
            case 3596899424:
                if (a == StringDecoder2.GetString(1580595140)) return 60;
                break;
            case 1265295105:
                if (a == StringDecoder2.GetString(1580595006)) return 61;
                break;
            case 2473889841:
                if (a == StringDecoder2.GetString(1580491238)) return 62;
                break;
        }
        // 63 is the catch-all for unknown names, one past the last listed index.
        return 63;
    }

    /// <summary>
    /// Write value as a variable-length number.
    /// </summary>
    /// <param name="a">value to write</param>
    /// <param name="b">writer</param>
    protected void WriteVarint32(uint a, FontWriter3 b)
    {
        // Encoding and writing are split: EncodeVarint packs the 7-bit groups into a ulong, and
        // WriteVarint64 emits its bytes and supplies a trailing zero that the packing cannot hold.
        ulong d = this.EncodeVarint(a);
        this.WriteVarint64(d, b, a);
    }

    /// <summary>
    /// Split the value into 7-bit groups, up to 35 bits.
    /// </summary>
    /// <param name="a">value to encode</param>
    /// <returns>value with all service bits set</returns>
    protected ulong EncodeVarint(uint a)
    {
        // The lowest 7-bit group goes in first and is shifted up by 8 for each further group, so
        // it ends in the top byte with its high bit clear, while every higher group sits below it.
        // Example: 300 has groups 44 and 2, packed as 0x2C82.
        ulong c = a & 127;
        while ((a = a >> 7) != 0)
        {
            c = c << 8;
            // Every group after the lowest gets 128 set to mark that more bytes follow.
            c |= (ulong)(a & 127) | 128;
        }
        return c;
    }

    /// <summary>
    /// Write encoded number byte by byte, lowest byte first. Up to 5 bytes can be written.
    /// </summary>
    /// <param name="a">encoded value to write</param>
    /// <param name="b">writer</param>
    /// <param name="c">original value</param>
    protected void WriteVarint64(ulong a, FontWriter3 b, uint c)
    {
        int d = 0;
        do
        {
            // Bytes go out lowest first, and the packing put the most significant group lowest, so
            // the most significant group is written first. Example: 0x2C82 is written as 0x82,
            // 0x2C.
            byte e = (byte)a;
            b.WriteByte(e);
            ++d;
            a >>= 8;
            // When nothing is left but the last byte still has 128 set, the lowest 7-bit group was
            // zero and was lost as a leading zero of the ulong, so a 0 byte is written in its
            // place. Example: 128 packs to 0x81 and is written as 0x81, 0x00.
            if (a == 0)
            {
                if ((e & 128) != 0)
                {
                    b.WriteByte(0);
                }
                return;
            }
        } while (d != 5);
        // Reached only when five bytes have been written and bits remain; the original value is
        // passed in just for this message.
        throw new Exception(string.Format(StringDecoder2.GetString(1580491169), c));
    }

    /// <summary>
    /// Write number in compact form.
    /// </summary>
    /// <param name="a">value to write</param>
    protected void WriteCompactInt(int a, FontWriter3 b)
    {
        // Values below 253 fit in one byte; the byte values 255, 254 and 253 act as prefixes for
        // the larger ranges. Example: 300 writes 255, 47; 600 writes 254, 94; 1000 writes 253,
        // 0x03, 0xE8.
        if (a < 253)
        {
            b.WriteUInt8((byte)a);
            return;
        }
        if (a < 506)
        {
            b.WriteUInt8(255);
            b.WriteUInt8((byte)(a - 253));
            return;
        }
        if (a < 762)
        {
            b.WriteUInt8(254);
            b.WriteUInt8((byte)(a - 506));
            return;
        }
        // From 762 up, the value goes out as two bytes, high byte first, so only its low 16 bits
        // survive. A negative input takes the first branch and is cast to a byte.
        b.WriteUInt8(253);
        b.WriteUInt8((byte)(a >> 8));
        b.WriteUInt8((byte)a);
    }

    /// <summary>
    /// Sends the one to four data bytes to c and the flag byte to b, so flag bytes and coordinate
    /// bytes end up in separate streams in the same point order. Bit 0 of the point flags decides
    /// whether the flag byte's high bit is set.
    /// </summary>
    protected void WriteCoordinates(GlyphTableWriter.PointDelta a, FontWriter3 b, FontWriter3 c)
    {
        this.EncodeTriplet(a.DeltaX, a.DeltaY, ((a.Flags & 1) == 1), out byte[] d, out byte e);
        c.WriteBytes(d);
        b.WriteByte(e);
    }

    /// <summary>
    /// Picks the first of six layouts that fits the magnitudes of the x and y deltas. The layout
    /// code, the upper magnitude bits and the signs go into e, and the remaining bits go into d.
    /// Every case keeps e below 128, leaving bit 7 free for the flag added at the end.
    /// </summary>
    private void EncodeTriplet(int a, int b, bool c, out byte[] d, out byte e)
    {
        byte f;
        // f is 0 when c is true and 128 otherwise; it is added to e only after the layout is
        // chosen.
        if(c)
            f = 0;
        else
            f = 128;

        int aa = System.Math.Abs(a);
        int ab = System.Math.Abs(b);
        // A sign bit is 1 only for a strictly positive delta, so zero and negative deltas both
        // give 0. ag packs the x sign in bit 0 and the y sign in bit 1.
        int ac = a > 0 ? 1 : 0;
        int ad = b > 0 ? 1 : 0;
        var ag = (byte) (ac + (ad << 1));
        int ae = 0;
        // A pure-y delta below 1280: d holds the low 8 bits of abs(y), and e (0 to 9) holds bits 8
        // to 10 times 2 plus the y sign. Example: y = -300 gives d = 0x2C and e = 2. A delta of
        // zero on both axes also lands here, as d = 0, e = 0.
        if(a == 0 && ab < 0x500)
        {
            d = new byte[1];
            d[0] = (byte) ab;
            e = (byte) (((ab & 0x700) >> 7) + ae + ad);
        }
        else if(b == 0 && aa < 0x500)
        {
            d = new byte[1];
            d[0] = (byte) aa;
            ae = 0xA;
            e = (byte) (((aa & 0x700) >> 7) + ae + ac);
        }
        else if(aa < 0x41 && ab < 0x41)
        {
            aa--;
            ab--;
            d = new byte[1];
            d[0] = (byte) ((aa & 0xF) << 4 | ab & 0xF);
            ae = 0x14;
            var ah = (byte) (ae + 0x10 * (aa >> 4));
            var ai = (byte) (0x4 * (ab >> 4));
            e = (byte) (ah + ai + ag);
        }
        else if(aa < 0x301 && ab < 0x301)
        {
            aa--;
            ab--;
            d = new byte[2];
            d[0] = (byte) aa;
            d[1] = (byte) ab;
            ae = 0x54;
            var ah = (byte) (ae + 0xC * (aa >> 8 & 0x3));
            var ai = (byte) (0x4 * (ab >> 8 & 0x3));
            e = (byte) (ah + ai + ag);
        }
        else if(aa < 0x1000 && ab < 0x1000)
        {
            ae = 0x78;
            d = new byte[3];
            d[0] = (byte) (aa >> 4);
            d[1] = (byte) ((aa & 0xF) << 4 | ab >> 8 & 0xFF);
            d[2] = (byte) ab;
            e = (byte) (ae + ag);
        }
        else
        {
            ae = 0x7C;
            d = new byte[4];
            d[0] = (byte) (aa >> 8);
            d[1] = (byte) aa;
            d[2] = (byte) (ab >> 8);
            d[3] = (byte) ab;
            e = (byte) (ae + ag);
        }

        e = (byte) (f + e);
    }

    /// <summary>
    /// Reset the header fields to their defaults.
    /// </summary>
    /// <param name="a"></param>
    protected void WriteDefaults(BitFlagsHolder a)
    {
        // Only eight fields are reset, alignment to 1 and the rest to 0. Base address, entry
        // point, code size, data size and both flag fields keep their current values.
        BitFlagsHolder rrrc1 = a;
        rrrc1.SetSubsystem(0);
        rrrc1.SetAlignment(1);
        rrrc1.SetMinimumSize(0);
        rrrc1.SetMaximumSize(0);
        rrrc1.SetChecksum(0);
        rrrc1.SetReserved(0);
        rrrc1.SetCount(0);
        rrrc1.SetVersion(0);
    }

    /// <summary>
    /// Wraps the shape's outline as a PackedGeometry when it is an OutlineData; otherwise builds
    /// point runs from the shape's geometry and wraps those. Callers see both through IGeometry.
    /// </summary>
    protected IGeometry CreateGeometry(ShapeContainer yf)
    {
        OutlineData outline = yf.GetOutline() as OutlineData;
        if(outline != null)
        {
            return new PackedGeometry(outline);
        }

        List<GlyphTableWriter.PointRun> lst = GlyphTableWriter.BuildRuns(yf.GetGeometry());
        return new MultiPartGeometry(lst);
    }

    /// <summary>
    /// IGeometry over runs of relative point deltas, one run per contour. It keeps the caller's
    /// list itself rather than a copy.
    /// </summary>
    private sealed class MultiPartGeometry : IGeometry
    {
        private List<GlyphTableWriter.PointRun> runs;
        public MultiPartGeometry(List<GlyphTableWriter.PointRun> a)
        {
            runs = a;
        }

        public BoundingBox2 GetBounds()
        {
            // Sums the deltas into a running position that starts at 0,0 and carries over from one
            // run to the next, tracking its extremes. Example: deltas (10,5) and (-4,3) visit
            // (10,5) and (6,8), giving x from 6 to 10 and y from 5 to 8. With no points, the box
            // keeps MaxValue minima and MinValue maxima.
            double fx, fy;
            double minx = double.MaxValue;
            double miny = double.MaxValue;
            double maxx = double.MinValue;
            double maxy = double.MinValue;
            fx = 0;
            fy = 0;
            foreach (GlyphTableWriter.PointRun a in runs)
            {
                foreach (GlyphTableWriter.PointDelta p in a)
                {
                    fx += p.DeltaX;
                    if (fx < minx)
                        minx = fx;
                    if (fx > maxx)
                        maxx = fx;

                    fy += p.DeltaY;
                    if (fy < miny)
                        miny = fy;
                    if (fy > maxy)
                        maxy = fy;
                }
            }

            return new BoundingBox2(minx, miny, maxx, maxy);
        }

        /// <summary>
        /// Empty means no points in any run, even when runs exist.
        /// </summary>
        public bool IsEmpty()
        {
            int count = 0;
            foreach (GlyphTableWriter.PointRun a in runs)
            {
                count += a.Count;
            }
            return count == 0;
        }

        public int GetCount()
        {
            return runs.Count;
        }

        /// <summary>
        /// Each run's size is its point count cast to ushort, so a run of more than 65535 points
        /// wraps.
        /// </summary>
        public ushort[] GetContourSizes()
        {
            int count = runs.Count;
            ushort[] ends = new ushort[count];
            for (int i = 0; i < count; ++i)
                ends[i] = (ushort) runs[i].Count;
            return ends;
        }

        /// <summary>
        /// Flattens the runs in order into one array, presizing the list with the total point
        /// count.
        /// </summary>
        public GlyphTableWriter.PointDelta[] GetPoints()
        {
            // count all points
            int count = 0;
            foreach (GlyphTableWriter.PointRun a in runs)
            {
                count += a.Count;
            }

            // collect all points
            List<GlyphTableWriter.PointDelta> points = new List<GlyphTableWriter.PointDelta>(count);
            foreach (GlyphTableWriter.PointRun a in runs)
            {
                foreach (GlyphTableWriter.PointDelta p in a)
                    points.Add(p);
            }

            return points.ToArray();
        }

        /// <summary>
        /// This geometry has no extra data, so an empty array is returned rather than null.
        /// </summary>
        public byte[] GetData()
        {
            return new byte[0];
        }
    }

    /// <summary>
    /// Header consumed by WriteRecord. The first and secondary values count as present only after
    /// their setters run, and nothing clears those flags again; the kind and the primary value are
    /// always written.
    /// </summary>
    protected sealed class RecordHeader
    {
        private byte kind;
        private uint firstValue;
        private bool hasFirstValue;
        private bool hasSecondaryValue;
        private uint primaryValue;
        private uint secondaryValue;

        public byte GetKind()
        {
            return this.kind;
        }

        public void SetKind(byte a)
        {
            this.kind = a;
        }

        public uint GetFirstValue()
        {
            return this.firstValue;
        }

        public void SetFirstValue(uint a)
        {
            this.firstValue = a;
            this.hasFirstValue = true;
        }

        public bool HasFirstValue()
        {
            return this.hasFirstValue;
        }

        public uint GetPrimaryValue()
        {
            return this.primaryValue;
        }

        public void SetPrimaryValue(uint a)
        {
            this.primaryValue = a;
        }

        public uint GetSecondaryValue()
        {
            return this.secondaryValue;
        }

        public void SetSecondaryValue(uint a)
        {
            this.secondaryValue = a;
            this.hasSecondaryValue = true;
        }

        public bool HasSecondaryValue()
        {
            return this.hasSecondaryValue;
        }
    }

    /// <summary>
    /// IGeometry over the absolute coordinates, per-point flags and inclusive contour end indices
    /// held in an OutlineData.
    /// </summary>
    private sealed class PackedGeometry : IGeometry
    {
        private OutlineData outline;

        public PackedGeometry(OutlineData a)
        {
            outline = a;
        }

        /// <summary>
        /// Scans every entry of each coordinate array independently; empty arrays give the same
        /// inverted box as MultiPartGeometry.
        /// </summary>
        public BoundingBox2 GetBounds()
        {
            double minx = double.MaxValue;
            double miny = double.MaxValue;
            double maxx = double.MinValue;
            double maxy = double.MinValue;

            foreach (double d in outline.XCoordinates)
            {
                if (d < minx)
                    minx = d;
                if (d > maxx)
                    maxx = d;
            }

            foreach (double d in outline.YCoordinates)
            {
                if (d < miny)
                    miny = d;
                if (d > maxy)
                    maxy = d;
            }

            return new BoundingBox2(minx, miny, maxx, maxy);
        }

        /// <summary>
        /// Empty when there are no contours, no points, or the last contour ends at index 0.
        /// </summary>
        public bool IsEmpty()
        {
            if (outline.ContourEnds.Length == 0)
                return true;
            if (outline.PointCount == 0)
                return true;
            if (outline.ContourEnds[outline.ContourEnds.Length - 1] == 0)
                return true;

            return false;
        }

        public int GetCount()
        {
            return outline.ContourCount;
        }

        /// <summary>
        /// Contour ends are inclusive point indices, so the first size is its end plus 1 and each
        /// later size is the gap to the previous end. Example: ends 3, 7, 8 give sizes 4, 4, 1.
        /// This needs a ContourCount of at least 1; at 0 the write to e[0] throws
        /// IndexOutOfRangeException.
        /// </summary>
        public ushort[] GetContourSizes()
        {
            var e = new ushort[outline.ContourCount];
            e[0] = (ushort) (outline.ContourEnds[0] + 1);
            for (int i = 1; i < outline.ContourCount; ++i)
            {
                e[i] = (ushort) (outline.ContourEnds[i] - outline.ContourEnds[i - 1]);
                continue;
            }
            return e;
        }

        /// <summary>
        /// Turns absolute coordinates into deltas from the previous point, the first one measured
        /// from 0,0. Each coordinate is truncated toward zero first, and the flag byte is copied.
        /// Example: points (10.7, 5) and (15, 2) give deltas (10, 5) and (5, -3).
        /// </summary>
        public GlyphTableWriter.PointDelta[] GetPoints()
        {
            byte[] d = outline.PointFlags;
            double[] d1 = outline.XCoordinates;
            double[] d2 = outline.YCoordinates;
            GlyphTableWriter.PointDelta[] g = new GlyphTableWriter.PointDelta[outline.PointCount];

            int xn = 0;
            int yn = 0;

            for (int sai = 0; sai < outline.PointCount; ++sai)
            {
                g[sai] = new GlyphTableWriter.PointDelta();

                int xc = (int) d1[sai];
                int yc = (int) d2[sai];
                g[sai].DeltaX = xc - xn;
                g[sai].DeltaY = yc - yn;
                g[sai].Flags = d[sai];

                xn = xc;
                yn = yc;
            }

            return g;
        }

        /// <summary>
        /// Returns the outline's extra data, or a fresh empty array when that is null or empty, so
        /// callers never get null.
        /// </summary>
        public byte[] GetData()
        {
            if (outline.ExtraData != null && outline.ExtraData.Length != 0)
                return outline.ExtraData;
            else
                return new byte[0];
        }
    }

    /// <summary>
    /// Lets encoders treat packed outlines and delta runs alike. GetPoints returns deltas, and
    /// GetContourSizes returns point counts per contour, not end indices.
    /// </summary>
    protected interface IGeometry
    {
        BoundingBox2 GetBounds();

        bool IsEmpty();

        int GetCount();

        ushort[] GetContourSizes();

        GlyphTableWriter.PointDelta[] GetPoints();

        byte[] GetData();
    }
};
