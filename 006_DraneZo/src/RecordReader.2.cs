/*
 * Turns a stream of length-prefixed records into a RecordList of NameBase3 objects. Read clears
 * startSet and calls ReadRecord until it gets null. ReadRecord reads a 16-bit header through
 * BinaryDataReader2.ReadUInt16BE, splits it into a class, a coding and a body length, requires the
 * first record of a Read to be class 0 coding 1, and passes the rest to ReadRecordBody.
 * ReadRecordBody picks one body reader per class; each one wraps the body in a BinaryDataReader2
 * built with this reader, switches on the coding to build one object, then pads and disposes the
 * sub-reader before returning.
 */
using System.IO;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;

internal sealed class RecordReader : IStreamReader2
{
    /// <summary>
    /// The _cache
    /// </summary>
    private ByteSource2 cache;
    /// <summary>
    /// The _start_set
    /// </summary>
    private bool startSet;
    /// <summary>
    /// Initializes a new instance of the <see cref="RecordReader"/> class.
    /// </summary>
    public RecordReader()
    {
        // Created once per RecordReader and not replaced anywhere in this class, so GetTagTable
        // returns the same ByteSource2 before, during and after every Read.
        cache = new ByteSource2();
    }
    /// <summary>
    /// Reads the specified stream.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    public RecordList Read(Stream stream)
    {
        // Clearing the flag makes every call require its own start record; without it, a second
        // Read would skip the class 0 coding 1 check and accept whatever header comes first.
        startSet = false; // reset
        RecordList list = new RecordList();
        while (true)
        {
            // A null ends the list. It comes from the end of the stream, from a first header that
            // is not the start record, or from a body reader whose coding built nothing, so
            // records after such a body are left unread.
            NameBase3 obj = ReadRecord(stream);
            if (obj == null)
                break;
            else
                list.Add(obj);
        }
        return list;
    }
    /// <summary>
    /// Gets the cache.
    /// </summary>
    /// <returns></returns>
    public ByteSource2 GetTagTable()
    {
        // Returns the field made in the constructor; Read neither resets nor replaces it.
        return cache;
    }
    /// <summary>
    /// Reads the next record.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <returns></returns>
    internal NameBase3 ReadRecord(Stream stream)
    {
        // Only exact equality with Length counts as the end, which needs a stream that supports
        // both Length and Position.
        if (stream.Position == stream.Length)
        {
            return null;
        }
        // The header is traced here for 0x3A45: bits 12 to 15 give class 3, bits 5 to 11 give
        // coding 0x52 = 82, and bits 0 to 4 give a body length of 5. With five length bits, a body
        // length is always between 0 and 31.
        int header = BinaryDataReader2.ReadUInt16BE(stream);
        int ofType = header >> 12 & 15;
        int number = header >> 5 & 127;
        int length = header & 31;
        // The first header of each Read must decode to class 0, coding 1. For example, 0x0021
        // decodes to class 0, coding 33 >> 5 = 1 and length 1. Once such a header is seen, the
        // gate stays open for the rest of this Read.
        if (!startSet)
        {
            if (ofType == 0 && number == 1)
            {
                startSet = true;
            }
            else
            {
                // Returning null here stops Read with an empty list; the two header bytes are
                // consumed but the body is not.
                return null;
            }
        }
        // The start record also goes through ReadRecordBody, so it is built and added to the list
        // like any other record.
        return ReadRecordBody(stream, ofType, number, length);
    }
    /// <summary>
    /// Reads the inner.
    /// </summary>
    /// <param name="stream">The stream.</param>
    /// <param name="type">The type.</param>
    /// <param name="coding">The coding.</param>
    /// <param name="length">The length.</param>
    /// <returns></returns>
    internal NameBase3 ReadRecordBody(Stream stream, int type, int coding, int length)
    {
        // Each class has its own coding enumeration, so the same coding number means different
        // things in different cases; the casts happen inside the body readers. The last four
        // readers are not given the class, while the first six pass it to vd for codings they keep
        // undecoded.
        switch (type)
        {
            case (int)cfc.Standard:
                return ReadBasic(stream, type, coding, length);
            case (int)cfc.Stitched:
                return ReadStitched(stream, type, coding, length);
            case (int)cfc.Blend:
                return ReadBlend(stream, type, coding, length);
            case (int)cfc.Type1:
                return ReadType1(stream, type, coding, length);
            case (int)cfc.Type2:
                return ReadType2(stream, type, coding, length);
            case (int)cfc.Type3:
                return ReadType3(stream, type, coding, length);
            case (int)cfc.Resource:
                return ReadResource(stream, coding, length);
            case (int)cfc.Stream:
                return ReadStream(stream, coding, length);
            case (int)cfc.Annotation:
                return ReadAnnotation(stream, coding, length);
            case (int)cfc.Operator:
                return ReadOperator(stream, coding, length);
        }
        // For an unknown class the result holds only the class and id. The body is skipped
        // through a BinaryDataReader2 so the next header starts after it.
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        reader.Pad();
        reader.Dispose();
        // Unlike a body reader that builds nothing, this path returns a non-null object, so an
        // unknown class does not end Read's loop.
        return new NameBase3(type, coding);
    }
    /// <summary>
    /// _01_basic
    /// </summary>
    private NameBase3 ReadBasic(Stream stream, int type, int coding, int length)
    {
        // The sub-reader gets this RecordReader, the stream and the body length from the header;
        // every case below reads its fields through it in a fixed order, and changing that order
        // would misread every field after the change.
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        // The coding is cast without a range check; a value that matches no case leaves obj null,
        // which Read then takes as the end of the list.
        sgw coding0 = (sgw)coding;
        switch (coding0)
        {
            case sgw.BOOLEAN:
                obj = new cyx();
                break;
            // DATE and STRING each read one ReadString and differ only in the type built.
            case sgw.DATE:
                obj = new eoi(reader.ReadString());
                break;
            case sgw.DICTIONARY:
                obj = new pyw();
                break;
            case sgw.STRING:
                obj = new yww(reader.ReadString());
                break;
            case sgw.INTEGER:
                obj = new knx();
                break;
            case sgw.MARK:
                obj = new iqa();
                break;
            // NAME uses ReadFixedString rather than ReadString, as do the annotation codings that
            // carry a name.
            case sgw.NAME:
                obj = new NameHolder(reader.ReadFixedString());
                break;
            case sgw.NULL:
                obj = new rpp();
                break;
            case sgw.NUMBER:
                obj = new zfc();
                break;
            case sgw.OFFSET:
                obj = new ynb();
                break;
            // OUT_OF_LINE, PLACE_HOLDER and PLACE_HOLDER_CHANGED build nothing, so a record with
            // one of these codings returns null and ends Read's list there.
            case sgw.OUT_OF_LINE:
                break;
            case sgw.PLACE_HOLDER:
                break;
            case sgw.PLACE_HOLDER_CHANGED:
                break;
            case sgw.TEXT_STRING:
                obj = new oko(reader.ReadMetricsTable().bnfl());
                break;
            case sgw.UNDEF:
                obj = new dxp();
                break;
            case sgw.VECTOR:
                obj = new ton();
                break;
            case sgw.WORD:
                obj = new cyw();
                break;
            case sgw.VOID:
                obj = new luu();
                break;
            case sgw.LOCK:
                obj = new qsq();
                break;
            // POSITION passes the class, the coding and the sub-reader to vd, the same constructor
            // the other classes use for the codings they group together.
            case sgw.POSITION:
                obj = new vd(type, coding, reader);
                break;
            // OPEN_DICT leaves all reading to wxq.fvgb, which gets the sub-reader and consumes
            // what it needs before Pad runs.
            case sgw.OPEN_DICT:
                obj = wxq.fvgb(reader);
                break;
            // BINARY reads two strings and then one header-table value, in that order.
            case sgw.BINARY:
                string firstName = reader.ReadString();
                string secondName = reader.ReadString();
                int sema = reader.ReadHeaderTable().gabb();
                obj = new ehf(firstName, secondName, sema);
                break;
            case sgw.OBJ_ARR:
                obj = new uas();
                break;
            case sgw.DSC:
                obj = new bmf();
                break;
        }
        // Pad runs before Dispose here and in every other body reader, so the next header is taken
        // after this body whatever the case consumed, including nothing.
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _02_stitched
    /// </summary>
    private NameBase3 ReadStitched(Stream stream, int type, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        jfs coding0 = (jfs)coding;
        switch (coding0)
        {
            // Same structure as ReadBasic, with codings cast to jfs.
            case jfs.F_STITCHED:
                obj = new wko(reader.ReadHeadTable().cpmm());
                break;
            case jfs.CREATE_F:
                obj = new jeu(reader.ReadString());
                break;
            // F_STORE, REFERENCE, ARRAY_1, F_STITCHED_ADJUST, F_STITCHED_1, F_CONST and
            // F_STITCHED_2 first write a value into the sub-reader's context and then build the
            // object from a context getter; the write must come first because the getter is read
            // right after it.
            case jfs.F_STORE:
                reader.GetContext().fojn().diax(reader.ReadHeaderTable().gabb());
                obj = new bpn(reader.GetContext().foju());
                break;
            case jfs.REFERENCE:
                reader.GetContext().fojp(reader.ReadHeadTable().cpmm());
                obj = new led(reader.GetContext().fojo());
                break;
            case jfs.ARRAY:
                // ARRAY records the platform id in the context and also passes the same value
                // straight to abay.
                fjd platformId = reader.ReadPlatformId();
                reader.GetContext().fojx(platformId);
                obj = new abay(platformId);
                break;
            case jfs.ARRAY_1:
                reader.GetContext().fojr(reader.ReadHeadTable().cpmm());
                obj = new CountLimit(reader.GetContext().fojq());
                break;
            case jfs.F_STITCHED_ADJUST:
                reader.GetContext().fokh(reader.ReadHeadTable().cpmm());
                obj = new wpq(reader.GetContext().fokg());
                break;
            case jfs.F_STITCHED_1:
                reader.GetContext().fojt(reader.ReadHeadTable().cpmm());
                obj = new aacn(reader.GetContext().fojs());
                break;
            case jfs.F_CONST:
                reader.GetContext().foks(reader.ReadGlyphTable().bjrr());
                obj = new IntHolder(reader.GetContext().fokr());
                break;
            case jfs.BIT_STITCHED_RANED:
                obj = coi.awog(reader);
                break;
            case jfs.BIT_SAMPLE:
                obj = TokenTable.FromReader(reader);
                break;
            // BIT_ARRAY reads nested records through the sub-reader until its body is used up and
            // keeps them in order; an empty body gives an empty array.
            case jfs.BIT_ARRAY:
                List<NameBase3> temp = new List<NameBase3>();
                while (!reader.IsAtEnd())
                {
                    temp.Add(reader.ReadRecord());
                }
                obj = new hyn(temp.ToArray());
                break;
            case jfs.SMART_HANDLES:
                obj = StringArrayCommand.ReadStringArray(reader);
                break;
            case jfs.CREATE_DICT:
                obj = ody.dtbu(reader);
                break;
            case jfs.POSITION:
                obj = new yyd(reader.ReadHeaderTable().gabb());
                break;
            case jfs.F_STITCHED_2:
                reader.GetContext().foky(reader.ReadHeadTable().cpmm());
                obj = new DepthSpec(reader.GetContext().fokx());
                break;
            // PR_EXTEND_BITS reads the begin point before the end point, matching the argument
            // order of aazu.
            case jfs.PR_EXTEND_BITS:
                PointF begin = reader.ReadPoint().eiie();
                PointF end = reader.ReadPoint().eiie();
                obj = new aazu(begin, end);
                break;
            // BIT_ARRAY_CONST reads two head-table integers, the first as cnt and the second as
            // cst.
            case jfs.BIT_ARRAY_CONST:
                int cnt = reader.ReadHeadTable().cpmm();
                int cst = reader.ReadHeadTable().cpmm();
                obj = new VersionPair(cnt, cst);
                break;
            case jfs.BIT_SAMPLE_SERIE:
                obj = new cgp((xla)reader.ReadHeaderTable().gabb());
                break;
            // These five codings are kept through vd with the class and coding instead of being
            // decoded here.
            case jfs.OPEN_DICT:
            case jfs.BINARY:
            case jfs.DSC_1:
            case jfs.F_COMP:
            case jfs.FPA_TEXT:
                obj = new vd(type, coding, reader);
                break;
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _03_blend
    /// </summary>
    private NameBase3 ReadBlend(Stream stream, int type, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        sab coding0 = (sab)coding;
        switch (coding0)
        {
            case sab.BLACK:
                // BLACK reads its kind from the header table and then a float through
                // BinaryDataReader2.ReadFloat on the sub-reader's buffer, with the argument 32.
                csz kind = (csz)reader.ReadHeaderTable().gabb();
                obj = new kxe(kind, BinaryDataReader2.ReadFloat(reader.GetBuffer(), 32));
                break;
            // The four PR_ACC_CMD_BITMAP codings each write a header-table value through fojn()
            // and build from a different context getter, with the same write-then-read order as in
            // ReadStitched.
            case sab.PR_ACC_CMD_BITMAP_1:
                reader.GetContext().fojn().dibb(reader.ReadHeaderTable().gabb());
                obj = new uhs(reader.GetContext().fokp());
                break;
            case sab.PR_ACC_CMD_BITMAP_8:
                reader.GetContext().fojn().diaz(reader.ReadHeaderTable().gabb());
                obj = new dmr(reader.GetContext().foke());
                break;
            case sab.PR_ACC_CMD_BITMAP_COLOR:
                reader.GetContext().fojn().dibc(reader.ReadHeaderTable().gabb());
                obj = new SourceHolder2(reader.GetContext().fokt());
                break;
            case sab.PR_ACC_CMD_BITMAP_COLOR_1:
                reader.GetContext().fojn().dibd(reader.ReadHeaderTable().gabb());
                obj = new FontHolder(reader.GetContext().fokv());
                break;
            // ALPHABET reads two points, ltb and then rtb.
            case sab.ALPHABET:
                PointF ltb = reader.ReadPoint().eiie();
                PointF rtb = reader.ReadPoint().eiie();
                obj = new fde(ltb, rtb);
                break;
            case sab.COMPOUND:
                obj = new SolidColorSource(reader.ReadNameTable().bnfq());
                break;
            // These nine codings and the three further below all go to vd; they sit in two groups
            // but are built the same way.
            case sab.F_BLEND_BAR:
            case sab.CREATE_F:
            case sab.COLOR:
            case sab.IMAGE:
            case sab.IMAGE_1:
            case sab.IMAGE_COLOR:
            case sab.IMAGE_COLOR_1:
            case sab.IMAGE_COLOR_2:
            case sab.IMAGE_RE:
                obj = new vd(type, coding, reader);
                break;
            // F_BLEND sits between the two vd groups and is read by SampleSeries.ReadSeries
            // instead.
            case sab.F_BLEND:
                obj = SampleSeries.ReadSeries(reader);
                break;
            case sab.F_TRV_MASK:
            case sab.F_CRE_EX:
            case sab.PR_GRB_1:
                obj = new vd(type, coding, reader);
                break;
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _04_type1
    /// </summary>
    private NameBase3 ReadType1(Stream stream, int type, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        rhh coding0 = (rhh)coding;
        switch (coding0)
        {
            // F_OPERATOR_VECTOR_1 and TEXT store a value in the context before building from it;
            // the value for TEXT is an encoding id rather than a head-table integer.
            case rhh.F_OPERATOR_VECTOR_1:
                reader.GetContext().fokb(reader.ReadHeadTable().cpmm());
                obj = new hao(reader.GetContext().foka());
                break;
            case rhh.TEXT:
                reader.GetContext().fokd(reader.ReadEncodingId());
                obj = new dob(reader.GetContext().fokc());
                break;
            case rhh.STEM:
                obj = abji.hadl(reader);
                break;
            case rhh.FLOAT:
                obj = new FlagState(reader.ReadHeaderTable().gabb());
                break;
            case rhh.F_FLOAT:
                PointF firstPoint = reader.ReadPoint().eiie();
                PointF secondPoint = reader.ReadPoint().eiie();
                obj = new jig(firstPoint, secondPoint);
                break;
            // F_FONT, F_FONT_36, F_FONT_37 and F_FONT_38 each read one header-table value and cast
            // it to the enumeration their constructor takes, without checking it against that
            // enumeration.
            case rhh.F_FONT:
                obj = new DataCommand((CommandData)reader.ReadHeaderTable().gabb());
                break;
            case rhh.F_FONT_36:
                obj = new abje((aeo)reader.ReadHeaderTable().gabb());
                break;
            case rhh.F_FONT_37:
                obj = new ResultWrapper((aeo)reader.ReadHeaderTable().gabb());
                break;
            case rhh.F_FONT_38:
                obj = new wso((aeo)reader.ReadHeaderTable().gabb());
                break;
            case rhh.OPB:
                obj = new emb();
                break;
            case rhh.MODE_FLOAT_BITS:
            case rhh.ZFILL_MODE_BITS:
                obj = new vd(type, coding, reader);
                break;
            // RANGE reads two metrics-table integers and casts only the second one, to fml.
            case rhh.RANGE:
                int rangeFirst = reader.ReadMetricsTable().bnfl();
                int rangeSecond = reader.ReadMetricsTable().bnfl();
                obj = new oeh(rangeFirst, (fml)rangeSecond);
                break;
            case rhh.F_HMTX:
                obj = new vd(type, coding, reader);
                break;
            case rhh.F_T1f_Diff:
                obj = new rin(reader.ReadTaggedTable().arsi());
                break;
            // These five codings build nothing, so obj stays null and the record ends Read's list,
            // as an unmatched coding would.
            case rhh.F_VHCURVE:
            case rhh.F_TAPPED_LINE:
            case rhh.F_NRLM_HTBL_13:
            case rhh.HF_MM_BF1:
            case rhh.F_FONT_38_1:
                break;
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _05_type2
    /// </summary>
    private NameBase3 ReadType2(Stream stream, int type, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        ndl coding0 = (ndl)coding;
        switch (coding0)
        {
            case ndl.CMD_RLINE:
                obj = aabj.grqc(reader);
                break;
            case ndl.CMD_PR_1:
                obj = PathState.eixl(reader);
                break;
            // F_REG_ARR reads a whole point list with one ReadPoints call.
            case ndl.F_REG_ARR:
                obj = new PointSeries(reader.ReadPoints());
                break;
            // The fields are read as point, value, text, while qzh takes text first; the read
            // order, not the constructor order, follows the body.
            case ndl.F_GRUOP_HEADER:
                PointF headerPoint = reader.ReadPoint().eiie();
                int headerValue = reader.ReadHeaderTable().gabb();
                string headerText = reader.ReadString();
                obj = new qzh(headerText, headerPoint, headerValue);
                break;
            // Two coordinates come before the point here, so this layout differs from
            // F_GRUOP_HEADER in more than the added values.
            case ndl.F_GROUP_HEADER_42:
                double groupFirst = reader.ReadCoordinate().cnfl();
                double groupSecond = reader.ReadCoordinate().cnfl();
                PointF groupPoint = reader.ReadPoint().eiie();
                int groupValue = reader.ReadHeaderTable().gabb();
                string groupText = reader.ReadString();
                obj = new ybr(groupText, groupPoint, groupValue, groupFirst, groupSecond);
                break;
            case ndl.F_CMDEXEC:
                int execValue = reader.ReadHeaderTable().gabb();
                string execText = reader.ReadString();
                obj = new llz(execText, execValue);
                break;
            case ndl.F_UNROLL_BRUSH:
                obj = syd.ezsn(reader);
                break;
            case ndl.F_FND_STRO_PEN:
                obj = nix.diao(reader);
                break;
            case ndl.F_CALI_PHIS:
                obj = lhk.csun(reader);
                break;
            case ndl.F_PR_TRF_CMD:
                obj = xnf.fyvz(reader);
                break;
            case ndl.F_GROUP_HEADER_43:
                PointF rectFirst = reader.ReadPoint().eiie();
                PointF rectSecond = reader.ReadPoint().eiie();
                obj = new NormalizedRect(rectFirst, rectSecond);
                break;
            case ndl.AND:
                PointF andPoint = reader.ReadPoint().eiie();
                double andValue = reader.ReadCoordinate().cnfl();
                obj = new jbn(andPoint, andValue);
                break;
            // F_GROUP_HEADER_46 and F_GROUP_HEADER_47 read the same three points, and 47 adds a
            // trailing header-table value cast to StyleData; the pairs 48 and 49 and 51 and 52
            // follow the same rule.
            case ndl.F_GROUP_HEADER_46:
                PointF pointA1 = reader.ReadPoint().eiie();
                PointF pointA2 = reader.ReadPoint().eiie();
                PointF pointA3 = reader.ReadPoint().eiie();
                obj = new CurveSegment(pointA1, pointA2, pointA3);
                break;
            case ndl.F_GROUP_HEADER_47:
                PointF pointB1 = reader.ReadPoint().eiie();
                PointF pointB2 = reader.ReadPoint().eiie();
                PointF pointB3 = reader.ReadPoint().eiie();
                int styleB = reader.ReadHeaderTable().gabb();
                obj = new CurveSegment5(pointB1, pointB2, pointB3, (StyleData)styleB);
                break;
            case ndl.F_GROUP_HEADER_48:
                PointF pointC = reader.ReadPoint().eiie();
                double valueC1 = reader.ReadCoordinate().cnfl();
                double valueC2 = reader.ReadCoordinate().cnfl();
                double valueC3 = reader.ReadCoordinate().cnfl();
                double valueC4 = reader.ReadCoordinate().cnfl();
                double valueC5 = reader.ReadCoordinate().cnfl();
                obj = new qmu(pointC, valueC1, valueC2, valueC3, valueC4, valueC5);
                break;
            case ndl.F_GROUP_HEADER_49:
                PointF pointD = reader.ReadPoint().eiie();
                double valueD1 = reader.ReadCoordinate().cnfl();
                double valueD2 = reader.ReadCoordinate().cnfl();
                double valueD3 = reader.ReadCoordinate().cnfl();
                double valueD4 = reader.ReadCoordinate().cnfl();
                double valueD5 = reader.ReadCoordinate().cnfl();
                int styleD = reader.ReadHeaderTable().gabb();
                obj = new isj(pointD, valueD1, valueD2, valueD3, valueD4, valueD5, (StyleData)styleD);
                break;
            case ndl.F_GROUP_HEADER_50:
                PointF pointE1 = reader.ReadPoint().eiie();
                PointF pointE2 = reader.ReadPoint().eiie();
                PointF pointE3 = reader.ReadPoint().eiie();
                obj = new llc(pointE1, pointE2, pointE3);
                break;
            case ndl.F_GROUP_HEADER_51:
                PointF pointF1 = reader.ReadPoint().eiie();
                PointF pointF2 = reader.ReadPoint().eiie();
                PointF pointF3 = reader.ReadPoint().eiie();
                double valueF1 = reader.ReadCoordinate().cnfl();
                double valueF2 = reader.ReadCoordinate().cnfl();
                double valueF3 = reader.ReadCoordinate().cnfl();
                double valueF4 = reader.ReadCoordinate().cnfl();
                obj = new abpd(pointF1, pointF2, pointF3, valueF1, valueF2, valueF3, valueF4);
                break;
            case ndl.F_GROUP_HEADER_52:
                PointF pointG1 = reader.ReadPoint().eiie();
                PointF pointG2 = reader.ReadPoint().eiie();
                PointF pointG3 = reader.ReadPoint().eiie();
                double valueG1 = reader.ReadCoordinate().cnfl();
                double valueG2 = reader.ReadCoordinate().cnfl();
                double valueG3 = reader.ReadCoordinate().cnfl();
                double valueG4 = reader.ReadCoordinate().cnfl();
                int styleG = reader.ReadHeaderTable().gabb();
                obj = new rop(pointG1, pointG2, pointG3, valueG1, valueG2, valueG3, valueG4, (StyleData)styleG);
                break;
            // F_EXT_BB passes the fixed numbers 4 and 20 to vd instead of this record's class and
            // coding.
            case ndl.F_EXT_BB:
                obj = new vd(4, 20, reader);
                break;
            case ndl.F_RAIS_ID:
                obj = new qyd();
                break;
            case ndl.F_RAISE_VBK:
                obj = zwu.gqrv(reader);
                break;
            case ndl.F_RESTORE_1:
                obj = vdc.fmem(reader);
                break;
            // Like several cases above, F_RESTORE hands all reading to a static method that takes
            // the sub-reader.
            case ndl.F_RESTORE:
                obj = ContentReader.Read(reader);
                break;
            case ndl.F_SAVE_RST_STK:
                obj = new vd(type, coding, reader);
                break;
            case ndl.PR_FRG_EX:
                obj = zks.Read(reader);
                break;
            case ndl.PR_PGT_ID:
            case ndl.ACC_IMAGE:
                obj = new vd(type, coding, reader);
                break;
            case ndl.F_TRV_CONFIG:
                obj = jum.ckuy(reader);
                break;
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _06_type3
    /// </summary>
    private NameBase3 ReadType3(Stream stream, int type, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        dsh coding0 = (dsh)coding;
        switch (coding0)
        {
            case dsh.F_SAMPLE:
                obj = new qjc(reader.ReadHeadTable().cpmm());
                break;
            case dsh.F_RANGE:
                obj = new ajv(reader.ReadMetricsTable().bnfl());
                break;
            // F_HUFFMAN_TABLE reads a subset whose argument is taken from foke(), the same context
            // getter PR_ACC_CMD_BITMAP_8 builds from.
            case dsh.F_HUFFMAN_TABLE:
                obj = new fpf(reader.ReadSubset(reader.GetContext().foke()).gtsi());
                break;
            case dsh.COLORMAP:
                obj = OptionalValue2.dhgf(reader);
                break;
            case dsh.F_SIF:
                obj = new tvu(reader.ReadHeadTable().cpmm());
                break;
            case dsh.F_UNI_SET:
                obj = new nkm((MarkerShape2)reader.ReadMetricsTable().bnfl());
                break;
            case dsh.F_10E_ATAB:
                // F_10E_ATAB and PR_INT_REG_MODE_1 do the same with fokt() and fokv(), the getters
                // used by the two PR_ACC_CMD_BITMAP_COLOR codings.
                obj = new NumericValue3(reader.ReadSubset(reader.GetContext().fokt()).gtsi());
                break;
            case dsh.F_PNLST:
                obj = ekz.bifv(reader);
                break;
            case dsh.F_WIDENCOUNT:
                obj = new IndexedItem3(reader.ReadHeadTable().cpmm());
                break;
            case dsh.F_ATRAN:
                obj = new CodeHolder(reader.ReadMetricsTable().bnfl());
                break;
            // F_PR_STRUCT_INFO stores a header-table value through fojn() and then builds from
            // fojy(), in that order.
            case dsh.F_PR_STRUCT_INFO:
                reader.GetContext().fojn().diay(reader.ReadHeaderTable().gabb());
                obj = new qbi(reader.GetContext().fojy());
                break;
            case dsh.F_SRETURN:
                obj = new loc(reader.ReadTaggedTable().arsi());
                break;
            case dsh.F_CONTINUE_RETURN:
                obj = new wxa(reader.ReadTaggedTable().arsi());
                break;
            case dsh.F_MP:
                obj = Condition.eiuv(reader);
                break;
            case dsh.F_SW:
                obj = new DoubleValueNode(reader.ReadCoordinate().cnfl());
                break;
            // F_RFG reads y, x, height and width in that order and passes them to TransformBase in
            // the same order.
            case dsh.F_RFG:
                double y = reader.ReadCoordinate().cnfl();
                double x = reader.ReadCoordinate().cnfl();
                double height = reader.ReadCoordinate().cnfl();
                double width = reader.ReadCoordinate().cnfl();
                obj = new TransformBase(y, x, height, width);
                break;
            case dsh.F_EAPA:
                obj = new Selection2((Direction2)reader.ReadHeaderTable().gabb());
                break;
            // F_REP_LOCP2 reads two header-table values, casting one to each alignment
            // enumeration, and then two tagged-table values.
            case dsh.F_REP_LOCP2:
                TextAlignment2 adjust0 = (TextAlignment2)reader.ReadHeaderTable().gabb();
                TextVerticalAlignment adjust = (TextVerticalAlignment)reader.ReadHeaderTable().gabb();
                double grayL = reader.ReadTaggedTable().arsi();
                double grayH = reader.ReadTaggedTable().arsi();
                obj = new bci(adjust0, adjust, grayL, grayH);
                break;
            case dsh.F_LP:
                obj = new xpp(reader.ReadMetricsTable().bnfl());
                break;
            case dsh.F_10P_RM_CM:
                obj = new quc(reader.ReadMetricsTable().bnfl());
                break;
            case dsh.F_RR_MAP:
                obj = new ItemState(reader.ReadHeadTable().cpmm());
                break;
            case dsh.F_RV_LM:
                obj = new eso((FillPattern)reader.ReadHeaderTable().gabb());
                break;
            case dsh.TRANSFER:
                obj = wpy.ftzt(reader);
                break;
            case dsh.F_FEE_REJ_LH_1:
                obj = new znw((opb)reader.ReadMetricsTable().bnfl());
                break;
            case dsh.F_SVM:
                obj = new ydu(reader.ReadMetricsTable().bnfl());
                break;
            case dsh.F_LMPP:
                obj = new LevelSetting(reader.ReadHeadTable().cpmm());
                break;
            case dsh.F_ADVR_CONBAR:
                obj = new kvm(reader.ReadHeadTable().cpmm());
                break;
            case dsh.PR_INT_REG_MODE_1:
                obj = new jhy(reader.ReadSubset(reader.GetContext().fokv()).gtsi());
                break;
            case dsh.PR_GRB:
                obj = PlatformInfo.Create(reader);
                break;
            case dsh.F_SQRT:
                obj = new ElementNode6(reader.ReadHeaderTable().gabb());
                break;
            case dsh.F_ST_ROT_ANGLE:
                obj = new ehq(reader.ReadPoint().eiie());
                break;
            case dsh.F_BUFFWRITE:
                obj = PaletteImage.ReadImage(reader);
                break;
            case dsh.F_SPATT:
                obj = xrg.fzvw(reader);
                break;
            case dsh.F_SPAPT:
                obj = rjt.eloe(reader);
                break;
            case dsh.TRANSFER_1:
                obj = EntryList3.Read(reader);
                break;
            // F_RF_LH_14 and F_RM_LH pass the fixed pairs 5, 36 and 5, 43 to vd rather than this
            // record's class and coding.
            case dsh.F_RF_LH_14:
                obj = new vd(5, 36, reader);
                break;
            // CM and F_EQU read the same two metrics-table values and cast them the same way; only
            // the type built differs.
            case dsh.CM:
                int capValue = reader.ReadMetricsTable().bnfl();
                int formatValue = reader.ReadMetricsTable().bnfl();
                obj = new TextRun5((LineCapKind)capValue, (CharacterFormat)formatValue);
                break;
            // WR_BITMAPID_1 and SETLEVEL build identical OwnerBinding objects from one
            // header-table value.
            case dsh.WR_BITMAPID_1:
                obj = new OwnerBinding((Container2)reader.ReadHeaderTable().gabb());
                break;
            case dsh.F_CALF_REF:
            case dsh.SWAPCOLOR:
            case dsh.MIXVALUE:
                obj = new vd(type, coding, reader);
                break;
            case dsh.PR_MP_1:
                obj = new ResourceAccessor((fuh)reader.ReadHeaderTable().gabb());
                break;
            case dsh.F_RM_LH:
                obj = new vd(5, 43, reader);
                break;
            case dsh.F_EQU:
                int equCap = reader.ReadMetricsTable().bnfl();
                int equFormat = reader.ReadMetricsTable().bnfl();
                obj = new tdz((LineCapKind)equCap, (CharacterFormat)equFormat);
                break;
            case dsh.SETLEVEL:
                obj = new OwnerBinding((Container2)reader.ReadHeaderTable().gabb());
                break;
            case dsh.LP_REP:
            case dsh.F_REP_LOCP4:
            case dsh.F_SPA:
            case dsh.F_SC2:
            case dsh.F_RF_LH_14_1:
            case dsh.WR_GROUPID_2:
                obj = new vd(type, coding, reader);
                break;
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _08_resource
    /// </summary>
    private NameBase3 ReadResource(Stream stream, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        txm coding0 = (txm)coding;
        // Only RR_RESOURCEENUM_1 is decoded. Any other coding in this class returns null after the
        // body is padded, which ends Read's list.
        if (coding0 == txm.RR_RESOURCEENUM_1)
        {
            obj = tph.fdqf(reader);
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _09_stream
    /// </summary>
    private NameBase3 ReadStream(Stream stream, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        xke coding0 = (xke)coding;
        switch (coding0)
        {
            // Both stream codings read a number and then a string, but from different tables: the
            // header table for STM_BIRTHDAY_5 and the head table for STM_COPYRIGHT.
            case xke.STM_BIRTHDAY_5:
                int kind = reader.ReadHeaderTable().gabb();
                string text = reader.ReadString();
                obj = new KindedItem(kind, text);
                break;
            case xke.STM_COPYRIGHT:
                int number = reader.ReadHeadTable().cpmm();
                string numberText = reader.ReadString();
                obj = new iwd(number, numberText);
                break;
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _ff_annotation
    /// </summary>
    private NameBase3 ReadAnnotation(Stream stream, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        yqb coding0 = (yqb)coding;
        switch (coding0)
        {
            case yqb.LOCKED:
                obj = wqd.fuaw(reader);
                break;
            case yqb.JBIG2:
                obj = hqy.caav(reader);
                break;
            case yqb.REXPAND:
                obj = new PartWrapper((SourceHandle)reader.ReadHeaderTable().gabb());
                break;
            // XSTRING and XSTRING_EX_1 read the same fields and build the same type; XSTRING_EX
            // differs only in taking its number from the header table, and XSTRING_EX_2 only in
            // the type built.
            case yqb.XSTRING:
                string xName = reader.ReadFixedString();
                int xValue = reader.ReadHeadTable().cpmm();
                obj = new avz(xName, xValue);
                break;
            case yqb.XSTRING_EX:
                string exName = reader.ReadFixedString();
                int exValue = reader.ReadHeaderTable().gabb();
                obj = new ssq(exName, exValue);
                break;
            case yqb.XSTRING_EX_1:
                string ex1Name = reader.ReadFixedString();
                int ex1Value = reader.ReadHeadTable().cpmm();
                obj = new avz(ex1Name, ex1Value);
                break;
            case yqb.XSTRING_EX_2:
                string ex2Name = reader.ReadFixedString();
                int ex2Value = reader.ReadHeadTable().cpmm();
                obj = new NamedSlot(ex2Name, ex2Value);
                break;
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
    /// <summary>
    /// _ffffffffff_operator
    /// </summary>
    private NameBase3 ReadOperator(Stream stream, int coding, int length)
    {
        BinaryDataReader2 reader = new BinaryDataReader2(this, stream, length, true);
        NameBase3 obj = null;
        wmj coding0 = (wmj)coding;
        // Only PR_OPU_A is decoded here, reading two strings in order; other codings return null
        // and end Read's list.
        if (coding0 == wmj.PR_OPU_A)
        {
            string first = reader.ReadString();
            string second = reader.ReadString();
            obj = new NamePair3(first, second);
        }
        reader.Pad();
        reader.Dispose();
        return obj;
    }
}
