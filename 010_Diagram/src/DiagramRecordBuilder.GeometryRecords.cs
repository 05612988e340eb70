/*
 * Builds the binary records for a shape and its geometry rows. BuildShapeRecord produces a
 * fixed-layout shape record with an 8-byte trailer. Each geometry builder follows one pattern. It
 * sizes a byte array as a fixed part plus the lengths of two byte-array lists (adds, and
 * BuildRecordGroups over addt), passes cmdList a BinaryRecord8 header and then the body through
 * aclm, and closes with a 4-byte zero array through aclp. The ...Flags helpers start from a preset
 * bit mask and clear one bit per cell whose F text HasText accepts. The ...Formulas helpers turn
 * the same texts into numbered blocks through AddFormulaEntry and BuildFormulaBlock.
 */
using System.Collections;
using System;
using Aspose.Diagram;

/// <summary>
/// Providing methods generate all geometrical formulas in 
/// the .vsd binary output.
/// </summary>
internal sealed partial class DiagramRecordBuilder
{
/// <summary>
/// Generate the formulas in the original order.
/// </summary>
/// <param name="shape">shape object.</param>
/// <param name="seq">sequence of sections on the shape.</param>
/// <param name="firstId">Id of first section in the sequence.</param>
/// <param name="id">shape id.</param>
/// <param name="offset">the starting offset for Pointers content.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildShapeRecord(
                            Shape shape,
                            int[] seq,
                            int firstId,
                            int id,
                            short offset)
    {
        // cmdList receives, in this order, a BinaryRecord8 header and the body array through aclm,
        // then an 8-byte trailer through aclq, then a 4-byte zero array through aclp; the caller
        // gets the whole chunk back.
        BinaryChunk2 cmdList = new BinaryChunk2();
        // Body size is 68 bytes for an empty seq, 72 for one section, and 68 + 8 + 4 per section
        // beyond two otherwise. Example: 2 sections give 76 and 5 sections give 68 + 8 + 12 = 88.
        // The same value goes into the header below, so header and array length stay equal.
        int capacity = 68;
        // A single section needs room for the count at 64 and firstId at 68, which end at byte 72;
        // the extra 4 bytes cover exactly that.
        if (seq.Length == 1)
        {
            capacity += 4;
        }
        else if (seq.Length > 1)
        {
            capacity = capacity + 8 + (seq.Length - 2) * 4;
        }
        // These two values fill the last two header slots. id -1 sets both to zero; any other id
        // takes the caller's offset and the constant 84.
        short geomOffset;
        short count;
        if (id == -1)
        {
            // Chained assignment: count becomes 0, and that 0 is also stored in geomOffset.
            geomOffset = (count = 0);
        }
        else
        {
            geomOffset = offset;
            count = 84;
        }
        // Header slots in order are the shape id, the body length, the type code from
        // ConvertTypeValue, firstId, and then geomOffset and count as chosen above.
        cmdList.aclm(new BinaryRecord8(
            id,
            capacity,
            ConvertTypeValue(shape.Type),
            firstId,
            geomOffset,
            count));
        // A new byte array is zero-filled, so every offset that is not written below is emitted as
        // 0.
        byte[] bytes = new byte[capacity];
        // Offset 0 always holds 68 whatever the capacity. Offset 4 holds four bytes per section,
        // e.g. 3 sections give 12.
        Array.Copy(BitConverter.GetBytes(68), 0, bytes, 0, 4);
        Array.Copy(BitConverter.GetBytes(seq.Length * 4), 0, bytes, 4, 4);
        // The parent ID goes at offset 10, leaving bytes 8 and 9 zero. A shape without a parent
        // leaves 10..13 zero.
        if (shape.ParentShape != null)
        {
            Array.Copy(
                BitConverter.GetBytes(shape.ParentShape.ID),
                0,
                bytes,
                10,
                4);
        }
        // Ten 4-byte slots at 14, 18, …, 50 start as -1. Only the slots filled below change, so
        // 22, 30, 38 and 46 always stay -1.
        for (int index = 14; index < 54; index += 4)
        {
            Array.Copy(BitConverter.GetBytes(-1), 0, bytes, index, 4);
        }
        // Only shapes with a Master fill offsets 14, 18 and 26; otherwise those three slots keep
        // the -1 written above.
        if (shape.Master != null)
        {
            // Offset 14 takes the parent's ID when there is a parent, and the shape's own ID
            // otherwise. Example: shape 5 with a master inside group 2 writes 2; without the group
            // it writes 5.
            int parentShapeId = (int)shape.ID;
            if (shape.ParentShape != null)
            {
                parentShapeId = (int)shape.ParentShape.ID;
            }
            Array.Copy(BitConverter.GetBytes(parentShapeId), 0, bytes, 14, 4);
            Array.Copy(
                BitConverter.GetBytes(shape.Master.ID),
                0,
                bytes,
                18,
                4);
            // MasterShape is checked separately from Master; when it is null, offset 26 stays -1
            // even though 14 and 18 were filled.
            if (shape.MasterShape != null)
            {
                Array.Copy(
                    BitConverter.GetBytes(shape.MasterShape.ID),
                    0,
                    bytes,
                    26,
                    4);
            }
        }
        // The three style IDs go to 42 (line), 34 (fill) and 50 (text), and each stays -1 when its
        // style is null. Because the offsets do not overlap, the order of these writes does not
        // change the result.
        if (shape.LineStyle != null)
        {
            Array.Copy(
                BitConverter.GetBytes(shape.LineStyle.ID),
                0,
                bytes,
                42,
                4);
        }
        if (shape.FillStyle != null)
        {
            Array.Copy(
                BitConverter.GetBytes(shape.FillStyle.ID),
                0,
                bytes,
                34,
                4);
        }
        if (shape.TextStyle != null)
        {
            Array.Copy(
                BitConverter.GetBytes(shape.TextStyle.ID),
                0,
                bytes,
                50,
                4);
        }
        // Count and first section ID are written only when seq has entries. An empty seq leaves
        // 64..67 zero and never touches 68, which is why 68 bytes are enough in that case.
        if (seq.Length > 0)
        {
            Array.Copy(BitConverter.GetBytes(seq.Length), 0, bytes, 64, 4);
            Array.Copy(BitConverter.GetBytes(firstId), 0, bytes, 68, 4);
        }
        // Two or more sections are also written as an index array through WriteIndexArray,
        // starting at offset 76, just past the firstId slot.
        if (seq.Length > 1)
        {
            // seq list
            WriteIndexArray(bytes, 76, seq);
        }
        // The body is handed over only after every offset has been set, so any change to the
        // layout above must happen before this line.
        cmdList.aclm(bytes);
        // The trailer holds two 4-byte slots whose content depends on the number of sections; a
        // slot that is not filled stays 0.
        byte[] trailer = new byte[8];
        // An empty seq puts firstId in the first slot. One section puts seq[0] in the second slot.
        // More sections put the last two entries in order, e.g. seq {7, 9, 12} gives 9 then 12.
        if (seq.Length == 0)
        {
            Array.Copy(BitConverter.GetBytes(firstId), 0, trailer, 0, 4);
        }
        else if (seq.Length == 1)
        {
            Array.Copy(BitConverter.GetBytes(seq[0]), 0, trailer, 4, 4);
        }
        else if (seq.Length > 1)
        {
            Array.Copy(
                BitConverter.GetBytes(seq[seq.Length - 2]),
                0,
                trailer,
                0,
                4);
            Array.Copy(
                BitConverter.GetBytes(seq[seq.Length - 1]),
                0,
                trailer,
                4,
                4);
        }
        // The trailer goes through aclq rather than aclm, and the 4-byte zero array through aclp
        // then closes the chunk.
        cmdList.aclq(trailer);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Builds a geometry section record with header code 137 and the caller's type in the variant
    /// slot. The body is a 3-byte fixed part (the ComputeGeomFlags byte, a constant 1, and the
    /// GeometryFlags mask) followed by the group chunks and then the parameter chunks.
    /// </summary>
    internal static BinaryChunk2 BuildGeometryRecord(
                            Geom geom,
                            int geomDepth,
                            short type,
                            FormulaParser ole)
    {
        BinaryChunk2 cmdList = new BinaryChunk2();
        // @params comes from geom.adwa, and propertyList from BuildRecordGroups over geom.adwb.
        // Both are lists of byte arrays that are copied unchanged into the body.
        ArrayList @params = geom.adwa;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(geom.adwb);
        // The length is exact: 3 fixed bytes plus every chunk in both lists. Example: one 15-byte
        // group and one 10-byte parameter give 28. A null list counts as 0 bytes.
        int recordLength = 3 + SumChunkLengths(@params)
                                 + SumChunkLengths(propertyList);
        // Header slots: geomDepth, body length, code 137, 0, the caller's type and 85. Every
        // geometry row header in this file uses 85 in the last slot.
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordLength,
            137,
            0,
            type,
            85));
        // The fixed part occupies 0..2. CopyChunks then fills from offset 3 onward and ends
        // exactly at recordLength because the sizes were summed from the same lists.
        byte[] bytes = new byte[recordLength];
        // Byte 0 comes from ComputeGeomFlags; byte 1 is always 1.
        bytes[0] = ComputeGeomFlags(geom);
        bytes[1] = 1;
        bytes[2] = GeometryFlags(geom);
        int index = 3;
        // CopyChunks returns the position just after the last byte it copied, so the parameters
        // start immediately after the groups.
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        // A 4-byte zero array closes each geometry record chunk, the same as in every row builder
        // below.
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Starts from 47, which has bits 0, 1, 2, 3 and 5 set. It clears one bit for each of NoFill,
    /// NoLine, NoShow, NoSnap and NoQuickDrag whose F text HasText accepts. Example: text on NoLine
    /// only gives 47 &amp; 253 = 45. Bit 4 is never set.
    /// </summary>
    private static byte GeometryFlags(Geom geom)
    {
        byte flags = 47;
        bool b1 = HasText(geom.NoFill.Ufe.F);
        bool b2 = HasText(geom.NoLine.Ufe.F);
        bool b3 = HasText(geom.NoShow.Ufe.F);
        bool b4 = HasText(geom.NoSnap.Ufe.F);
        bool b5 = HasText(geom.NoQuickDrag.Ufe.F);
        // Each mask clears a single bit: 254 clears bit 0, 253 bit 1, 251 bit 2, 247 bit 3 and 223
        // bit 5. The checks are independent, so their order does not affect the result.
        if (b1)
        {
            flags &= 254;
        }
        if (b2)
        {
            flags &= 253;
        }
        if (b3)
        {
            flags &= 251;
        }
        if (b4)
        {
            flags &= 247;
        }
        if (b5)
        {
            flags &= 223;
        }
        return flags;
    }
    /// <summary>
    /// Turns the same five cells into formula blocks numbered 0, 1, 2, 3 and 5, matching the bits
    /// GeometryFlags clears. A cell with unusable text, or whose parse fails, adds nothing, so the
    /// list may hold fewer than five blocks.
    /// </summary>
    private static ArrayList GeometryFormulas(
                                    FormulaParser ole,
                                    Geom geom)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, geom.NoFill.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, geom.NoLine.Ufe.F, 1);
        AddFormulaEntry(ole, propertyList, geom.NoShow.Ufe.F, 2);
        AddFormulaEntry(ole, propertyList, geom.NoSnap.Ufe.F, 3);
        AddFormulaEntry(ole, propertyList, geom.NoQuickDrag.Ufe.F, 5);

        return propertyList;
    }
/// <summary>
/// Class to present <MoveTo>...</MoveTo> formula in geometry.
/// </summary>
/// <param name="moveToEle">MoveTo instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildMoveToRecord(
                            MoveTo moveToEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Body layout: byte 0 stays zero, X goes at 1 and Y at 10 (both with MeasureConst.DL),
        // byte 18 is 1, byte 19 is the MoveToFlags mask, and the groups and then the parameters
        // follow from 20. The header code is 138.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = moveToEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(moveToEle.addt);
        // The fixed part is 20 bytes, so with empty or null lists the body is exactly 20 bytes
        // long.
        int recordSize = 20 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            138,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            moveToEle.X.Ufe.Unit,
            moveToEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            moveToEle.Y.Ufe.Unit,
            moveToEle.Y.Value,
            MeasureConst.DL);
        // Byte 18 is always 1 and byte 19 holds the cell mask; this same pair closes the fixed
        // part of every row record in this file, just before the variable part.
        bytes[18] = 1;
        bytes[19] = MoveToFlags(moveToEle);
        int index = 20;
        // The groups are copied before the parameters. The record size was computed from both
        // lists, so adding data to either list without changing the size calculation would overrun
        // the array.
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Starts at 3 (bits 0 and 1) and clears bit 0 for X and bit 1 for Y when HasText accepts that
    /// cell's F text. Example: text on Y only gives 1.
    /// </summary>
    private static byte MoveToFlags(MoveTo moveTo)
    {
        byte flags = 3;
        bool xFormula = HasText(moveTo.X.Ufe.F);
        bool yFormula = HasText(moveTo.Y.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        return flags;
    }
    /// <summary>
    /// Block numbers 0 and 1 line up with the X and Y bits in MoveToFlags.
    /// </summary>
    private static ArrayList MoveToFormulas(
                                    FormulaParser ole,
                                    MoveTo moveToEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, moveToEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, moveToEle.Y.Ufe.F, 1);

        return propertyList;
    }
/// <summary>
/// Class to present <RelMoveTo>...</RelMoveTo> formula in geometry.
/// </summary>
/// <param name="moveToEle">RelMoveTo instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildRelMoveToRecord(
                            RelMoveTo moveToEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Same header code 138 and the same 20-byte layout as BuildMoveToRecord. The only
        // difference is that X and Y are written with MeasureConst.Undefined instead of
        // MeasureConst.DL.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = moveToEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(moveToEle.addt);
        int recordSize = 20 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            138,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            moveToEle.X.Ufe.Unit,
            moveToEle.X.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            10,
            moveToEle.Y.Ufe.Unit,
            moveToEle.Y.Value,
            MeasureConst.Undefined);
        bytes[18] = 1;
        bytes[19] = RelMoveToFlags(moveToEle);
        int index = 20;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Same rule as MoveToFlags: clear bit 0 for X text and bit 1 for Y text, so text on both cells
    /// gives 0.
    /// </summary>
    private static byte RelMoveToFlags(RelMoveTo moveTo)
    {
        byte flags = 3;
        bool xFormula = HasText(moveTo.X.Ufe.F);
        bool yFormula = HasText(moveTo.Y.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        return flags;
    }
    /// <summary>
    /// Numbers X as 0 and Y as 1, the same as the other two-coordinate rows.
    /// </summary>
    private static ArrayList RelMoveToFormulas(
                                    FormulaParser ole,
                                    RelMoveTo moveToEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, moveToEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, moveToEle.Y.Ufe.F, 1);

        return propertyList;
    }
    /// <summary>
    /// Adds one formula block for a cell when its text is non-null, non-empty, and equal to neither
    /// of two StringTable entries. The text goes through oleCache.Parse, and jti on the result
    /// supplies the argument arrays for BuildFormulaBlock, tagged with variant. Any exception
    /// during parsing or building is caught and ignored, so that cell contributes nothing and the
    /// caller keeps going.
    /// </summary>
    private static void AddFormulaEntry(
                                    FormulaParser oleCache,
                                    ArrayList propertyList,
                                    string formula,
                                    int variant)
    {
        // The null and length checks come first, so Equals is never called on a null string.
        if ((formula != null) && (formula.Length > 0) && !formula.Equals(StringTable.GetString2(-231421910)) && !formula.Equals(StringTable.GetString2(-231420791)))
        {
            try
            {
                ByteWriter result = oleCache.Parse(formula);
                propertyList.Add(BuildFormulaBlock(result.jti(), variant));
            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Block layout: a 4-byte total length, the byte 2, the property byte, the argument bytes back
    /// to back, and a closing 254. Example: arguments of 3 and 5 bytes give length 15, with the
    /// arguments at 6..13 and 254 at 14. With no arguments the block is 7 bytes and 254 sits at 6.
    /// </summary>
    private static byte[] BuildFormulaBlock(ArrayList argumentList, int property)
    {
        // The 7 fixed bytes are the 4-byte length, the marker byte, the property byte and the
        // terminator.
        int length = 7;
        foreach (byte[] bytes in argumentList)
        {
            length += bytes.Length;
        }
        byte[] buff = new byte[length];
        Array.Copy(BitConverter.GetBytes(length), 0, buff, 0, 4);
        buff[4] = 2;
        // property is cast to byte; the callers in this file pass 0 to 5.
        buff[5] = (byte)property;
        // The terminator is written before the arguments, but the last argument ends at length -
        // 2, so the terminator is never overwritten.
        buff[length - 1] = 254;

        int pos = 6;
        foreach (byte[] arg in argumentList)
        {
            Array.Copy(arg, 0, buff, pos, arg.Length);
            pos += arg.Length;
        }

        return buff;
    }
    /// <summary>
    /// Copies each byte array in list order starting at pos and returns the position just past the
    /// last one. A null list copies nothing and returns pos unchanged. The buffer must already be
    /// sized with SumChunkLengths over the same lists, or Array.Copy throws.
    /// </summary>
    private static int CopyChunks(byte[] buffer, int pos, ArrayList args)
    {
        if (args != null)
        {
            foreach (byte[] arg in args)
            {
                Array.Copy(arg, 0, buffer, pos, arg.Length);
                pos = pos + arg.Length;
            }
        }
        return pos;
    }

    /// <summary>
    /// Returns the total byte count of the list, or 0 for a null or empty list. Record bodies are
    /// sized with it, so it must see the same lists that are later passed to CopyChunks.
    /// </summary>
    private static int SumChunkLengths(ArrayList argumentList)
    {
        int length = 0;
        if (argumentList != null)
        {
            foreach (byte[] bytes in argumentList)
            {
                length += bytes.Length;
            }
        }
        return length;
    }

/// <summary>
/// Class to present <LineTo>...</LineTo> formula in geometry.
/// </summary>
/// <param name="moveToEle">LineTo instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildLineToRecord(
                            LineTo moveToEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 139. The layout matches BuildMoveToRecord: X and Y at 1 and 10 with
        // MeasureConst.DL, 1 at byte 18, the flags at 19, and the variable part from 20.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = moveToEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(moveToEle.addt);
        int recordSize = 20 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            139,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            moveToEle.X.Ufe.Unit,
            moveToEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            moveToEle.Y.Ufe.Unit,
            moveToEle.Y.Value,
            MeasureConst.DL);
        bytes[18] = 1;
        bytes[19] = LineToFlags(moveToEle);
        int index = 20;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Starts at 3 and clears bit 0 for X text and bit 1 for Y text; with no text on either cell
    /// the result stays 3.
    /// </summary>
    private static byte LineToFlags(LineTo lineTo)
    {
        byte flags = 3;
        bool xFormula = HasText(lineTo.X.Ufe.F);
        bool yFormula = HasText(lineTo.Y.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        return flags;
    }
    /// <summary>
    /// Block numbers 0 and 1 match the bits LineToFlags clears for X and Y.
    /// </summary>
    private static ArrayList LineToFormulas(
                                    FormulaParser ole,
                                    LineTo lineToEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, lineToEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, lineToEle.Y.Ufe.F, 1);

        return propertyList;
    }
/// <summary>
/// Class to present <RelLineTo>...</RelLineTo> formula in geometry.
/// </summary>
/// <param name="moveToEle">RelLineTo instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildRelLineToRecord(
                            RelLineTo moveToEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Uses code 139 and the LineTo layout, including MeasureConst.DL for both coordinates,
        // unlike the relative move record, which uses MeasureConst.Undefined.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = moveToEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(moveToEle.addt);
        int recordSize = 20 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            139,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            moveToEle.X.Ufe.Unit,
            moveToEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            moveToEle.Y.Ufe.Unit,
            moveToEle.Y.Value,
            MeasureConst.DL);
        bytes[18] = 1;
        bytes[19] = RelLineToFlags(moveToEle);
        int index = 20;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Same two-bit rule as LineToFlags.
    /// </summary>
    private static byte RelLineToFlags(RelLineTo lineTo)
    {
        byte flags = 3;
        bool xFormula = HasText(lineTo.X.Ufe.F);
        bool yFormula = HasText(lineTo.Y.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        return flags;
    }
    private static ArrayList RelLineToFormulas(
                                    FormulaParser ole,
                                    RelLineTo moveToEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, moveToEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, moveToEle.Y.Ufe.F, 1);

        return propertyList;
    }
/// <summary>
/// Class to present <ArcTo>...</ArcTo> formula in geometry.
/// </summary>
/// <param name="arcToEle">ArcTo instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildArcToRecord(
                            ArcTo arcToEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 140. The fixed part is 29 bytes: X at 1 and Y at 10 with MeasureConst.DL, A
        // at 19 with MeasureConst.Undefined, 1 at byte 27, the flags at 28, and the groups and
        // parameters from 29.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = arcToEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(arcToEle.addt);
        int recordSize = 29 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            140,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            arcToEle.X.Ufe.Unit,
            arcToEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            arcToEle.Y.Ufe.Unit,
            arcToEle.Y.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            19,
            arcToEle.A.Ufe.Unit,
            arcToEle.A.Value,
            MeasureConst.Undefined);
        bytes[27] = 1;
        bytes[28] = ArcToFlags(arcToEle);
        int index = 29;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Starts at 7 (bits 0..2) and clears bit 0, 1 or 2 for X, Y or A text. Example: text on X and
    /// A gives 7 &amp; 254 &amp; 251 = 2.
    /// </summary>
    private static byte ArcToFlags(ArcTo moveTo)
    {
        byte flags = 7;
        bool xFormula = HasText(moveTo.X.Ufe.F);
        bool yFormula = HasText(moveTo.Y.Ufe.F);
        bool aFormula = HasText(moveTo.A.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        return flags;
    }
    /// <summary>
    /// Block numbers 0, 1 and 2 follow the bit order of ArcToFlags.
    /// </summary>
    private static ArrayList ArcToFormulas(
                                    FormulaParser ole,
                                    ArcTo arcToEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, arcToEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, arcToEle.Y.Ufe.F, 1);
        AddFormulaEntry(ole, propertyList, arcToEle.A.Ufe.F, 2);

        return propertyList;
    }
/// <summary>
/// Class to present <InfiniteLine>...</InfiniteLine> formula in geometry.
/// </summary>
/// <param name="arcToEle">InfiniteLine instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildInfiniteLineRecord(
                            InfiniteLine arcToEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 141 with a 38-byte fixed part. X, Y and A are placed as in BuildArcToRecord,
        // followed by 1 at byte 36, the flags at 37 and the variable part from 38.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = arcToEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(arcToEle.addt);
        int recordSize = 38 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            141,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            arcToEle.X.Ufe.Unit,
            arcToEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            arcToEle.Y.Ufe.Unit,
            arcToEle.Y.Value,
            MeasureConst.DL);
        // As in the arc record, A is written at offset 19, after the Y measure at 10; the fixed
        // part is 38 bytes, so bytes 27..35 stay zero.
        WriteMeasure(
            bytes,
            19,
            arcToEle.A.Ufe.Unit,
            arcToEle.A.Value,
            MeasureConst.Undefined);
        bytes[36] = 1;
        bytes[37] = InfiniteLineFlags(arcToEle);
        int index = 38;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Same masks as ArcToFlags, applied to X, Y and A.
    /// </summary>
    private static byte InfiniteLineFlags(InfiniteLine moveTo)
    {
        byte flags = 7;
        bool xFormula = HasText(moveTo.X.Ufe.F);
        bool yFormula = HasText(moveTo.Y.Ufe.F);
        bool aFormula = HasText(moveTo.A.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        return flags;
    }
    /// <summary>
    /// Numbers X, Y and A as 0, 1 and 2, the same as the arc record.
    /// </summary>
    private static ArrayList InfiniteLineFormulas(
                                    FormulaParser ole,
                                    InfiniteLine arcToEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, arcToEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, arcToEle.Y.Ufe.F, 1);
        AddFormulaEntry(ole, propertyList, arcToEle.A.Ufe.F, 2);

        return propertyList;
    }
/// <summary>
/// Class to present <Ellipse>...</Ellipse> formula in geometry.
/// </summary>
/// <param name="ellipseEle">Ellipse instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildEllipseRecord(
                            Ellipse ellipseEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 143. Six measures start 9 bytes apart at 1, 10, 19, 28, 37 and 46. X and Y
        // use MeasureConst.DL; A to D use MeasureConst.Undefined. Byte 54 is 1, the flags are at
        // 55 and the variable part starts at 56.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = ellipseEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(ellipseEle.addt);
        int recordSize = 56 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            143,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            ellipseEle.X.Ufe.Unit,
            ellipseEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            ellipseEle.Y.Ufe.Unit,
            ellipseEle.Y.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            19,
            ellipseEle.A.Ufe.Unit,
            ellipseEle.A.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            28,
            ellipseEle.B.Ufe.Unit,
            ellipseEle.B.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            37,
            ellipseEle.C.Ufe.Unit,
            ellipseEle.C.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            46,
            ellipseEle.D.Ufe.Unit,
            ellipseEle.D.Value,
            MeasureConst.Undefined);
        bytes[54] = 1;
        bytes[55] = EllipseFlags(ellipseEle);
        int index = 56;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Starts at 63 (bits 0..5) and clears bit n for the n-th cell of X, Y, A, B, C, D that has
    /// text. Example: text on C and D only gives 63 &amp; 239 &amp; 223 = 15.
    /// </summary>
    private static byte EllipseFlags(Ellipse ellipse)
    {
        byte flags = 63;
        bool xFormula = HasText(ellipse.X.Ufe.F);
        bool yFormula = HasText(ellipse.Y.Ufe.F);
        bool aFormula = HasText(ellipse.A.Ufe.F);
        bool bFormula = HasText(ellipse.B.Ufe.F);
        bool cFormula = HasText(ellipse.C.Ufe.F);
        bool dFormula = HasText(ellipse.D.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        if (bFormula)
        {
            flags &= 247;
        }
        if (cFormula)
        {
            flags &= 239;
        }
        if (dFormula)
        {
            flags &= 223;
        }
        return flags;
    }
    /// <summary>
    /// Block numbers 0 to 5 match the bits EllipseFlags clears, in the same cell order.
    /// </summary>
    private static ArrayList EllipseFormulas(
                                    FormulaParser ole,
                                    Ellipse ellipseEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, ellipseEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, ellipseEle.Y.Ufe.F, 1);
        AddFormulaEntry(ole, propertyList, ellipseEle.A.Ufe.F, 2);
        AddFormulaEntry(ole, propertyList, ellipseEle.B.Ufe.F, 3);
        AddFormulaEntry(ole, propertyList, ellipseEle.C.Ufe.F, 4);
        AddFormulaEntry(ole, propertyList, ellipseEle.D.Ufe.F, 5);

        return propertyList;
    }
/// <summary>
/// Class to present <EllipticalArcTo>...</EllipticalArcTo> formula in geometry.
/// </summary>
/// <param name="arcEle">EllipticalArc instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildEllipticalArcToRecord(
                            EllipticalArcTo arcEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 144. The body layout is the same as BuildEllipseRecord: six measures, 1 at
        // byte 54, the flags at 55 and the variable part from 56.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = arcEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(arcEle.addt);
        int recordSize = 56 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            144,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            arcEle.X.Ufe.Unit,
            arcEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            arcEle.Y.Ufe.Unit,
            arcEle.Y.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            19,
            arcEle.A.Ufe.Unit,
            arcEle.A.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            28,
            arcEle.B.Ufe.Unit,
            arcEle.B.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            37,
            arcEle.C.Ufe.Unit,
            arcEle.C.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            46,
            arcEle.D.Ufe.Unit,
            arcEle.D.Value,
            MeasureConst.Undefined);
        bytes[54] = 1;
        bytes[55] = EllipticalArcToFlags(arcEle);
        int index = 56;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Same six-bit rule as EllipseFlags, applied to the same six cells.
    /// </summary>
    private static byte EllipticalArcToFlags(EllipticalArcTo ellipse)
    {
        byte flags = 63;
        bool xFormula = HasText(ellipse.X.Ufe.F);
        bool yFormula = HasText(ellipse.Y.Ufe.F);
        bool aFormula = HasText(ellipse.A.Ufe.F);
        bool bFormula = HasText(ellipse.B.Ufe.F);
        bool cFormula = HasText(ellipse.C.Ufe.F);
        bool dFormula = HasText(ellipse.D.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        if (bFormula)
        {
            flags &= 247;
        }
        if (cFormula)
        {
            flags &= 239;
        }
        if (dFormula)
        {
            flags &= 223;
        }
        return flags;
    }
    /// <summary>
    /// Six blocks numbered 0 to 5, in X, Y, A, B, C, D order.
    /// </summary>
    private static ArrayList EllipticalArcToFormulas(
                                    FormulaParser ole,
                                    EllipticalArcTo ellipseEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, ellipseEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, ellipseEle.Y.Ufe.F, 1);
        AddFormulaEntry(ole, propertyList, ellipseEle.A.Ufe.F, 2);
        AddFormulaEntry(ole, propertyList, ellipseEle.B.Ufe.F, 3);
        AddFormulaEntry(ole, propertyList, ellipseEle.C.Ufe.F, 4);
        AddFormulaEntry(ole, propertyList, ellipseEle.D.Ufe.F, 5);

        return propertyList;
    }
/// <summary>
/// Represents <RelEllipticalArcTo>...</RelEllipticalArcTo> formula in the geometry.
/// </summary>
/// <param name="arcEle">EllipticalArc instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildRelEllipticalArcToRecord(
                            RelEllipticalArcTo arcEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Uses code 144 and the same 56-byte fixed layout as BuildEllipticalArcToRecord, with X
        // and Y written under MeasureConst.DL.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = arcEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(arcEle.addt);
        int recordSize = 56 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            144,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            arcEle.X.Ufe.Unit,
            arcEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            arcEle.Y.Ufe.Unit,
            arcEle.Y.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            19,
            arcEle.A.Ufe.Unit,
            arcEle.A.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            28,
            arcEle.B.Ufe.Unit,
            arcEle.B.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            37,
            arcEle.C.Ufe.Unit,
            arcEle.C.Value,
            MeasureConst.Undefined);
        WriteMeasure(
            bytes,
            46,
            arcEle.D.Ufe.Unit,
            arcEle.D.Value,
            MeasureConst.Undefined);
        bytes[54] = 1;
        bytes[55] = RelEllipticalArcToFlags(arcEle);
        int index = 56;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Same six-bit rule as EllipseFlags.
    /// </summary>
    private static byte RelEllipticalArcToFlags(RelEllipticalArcTo ellipse)
    {
        byte flags = 63;
        bool xFormula = HasText(ellipse.X.Ufe.F);
        bool yFormula = HasText(ellipse.Y.Ufe.F);
        bool aFormula = HasText(ellipse.A.Ufe.F);
        bool bFormula = HasText(ellipse.B.Ufe.F);
        bool cFormula = HasText(ellipse.C.Ufe.F);
        bool dFormula = HasText(ellipse.D.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        if (bFormula)
        {
            flags &= 247;
        }
        if (cFormula)
        {
            flags &= 239;
        }
        if (dFormula)
        {
            flags &= 223;
        }
        return flags;
    }
    private static ArrayList RelEllipticalArcToFormulas(
                                 FormulaParser ole,
                                 RelEllipticalArcTo ellipseEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, ellipseEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, ellipseEle.Y.Ufe.F, 1);
        AddFormulaEntry(ole, propertyList, ellipseEle.A.Ufe.F, 2);
        AddFormulaEntry(ole, propertyList, ellipseEle.B.Ufe.F, 3);
        AddFormulaEntry(ole, propertyList, ellipseEle.C.Ufe.F, 4);
        AddFormulaEntry(ole, propertyList, ellipseEle.D.Ufe.F, 5);

        return propertyList;
    }
/// <summary>
/// Class to present <SplineStart>...</SplineStart> formula in geometry.
/// </summary>
/// <param name="knotEle">SplineStart instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildSplineStartRecord(
                            SplineStart knotEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 165 with a 46-byte fixed part. X and Y are measures at 1 and 10, A, B and C
        // are plain doubles at 18, 26 and 34, D is a 16-bit value at 42, byte 44 is 1 and the
        // flags are at 45.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = knotEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(knotEle.addt);
        int recordSize = 46 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            165,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            knotEle.X.Ufe.Unit,
            knotEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            knotEle.Y.Ufe.Unit,
            knotEle.Y.Value,
            MeasureConst.DL);
        // A, B and C skip the unit handling of WriteMeasure and are stored as raw doubles 8 bytes
        // apart.
        WriteDouble(bytes, 18, knotEle.A.Value);
        WriteDouble(bytes, 26, knotEle.B.Value);
        WriteDouble(bytes, 34, knotEle.C.Value);
        // D is cast to short before conversion, so any fraction is dropped toward zero (3.9
        // becomes 3), and only its two bytes are kept.
        Array.Copy(
            BitConverter.GetBytes((short)knotEle.D.Value),
            0,
            bytes,
            42,
            2);
        bytes[44] = 1;
        bytes[45] = SplineStartFlags(knotEle);
        int index = 46;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Six-bit mask starting at 63, as in EllipseFlags, over X, Y, A, B, C and D, even though D is
    /// stored as a 16-bit value.
    /// </summary>
    private static byte SplineStartFlags(SplineStart knot)
    {
        byte flags = 63;
        bool xFormula = HasText(knot.X.Ufe.F);
        bool yFormula = HasText(knot.Y.Ufe.F);
        bool aFormula = HasText(knot.A.Ufe.F);
        bool bFormula = HasText(knot.B.Ufe.F);
        bool cFormula = HasText(knot.C.Ufe.F);
        bool dFormula = HasText(knot.D.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        if (bFormula)
        {
            flags &= 247;
        }
        if (cFormula)
        {
            flags &= 239;
        }
        if (dFormula)
        {
            flags &= 223;
        }
        return flags;
    }
    private static ArrayList SplineStartFormulas(
                                 FormulaParser ole,
                                 SplineStart knotEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, knotEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, knotEle.Y.Ufe.F, 1);
        AddFormulaEntry(ole, propertyList, knotEle.A.Ufe.F, 2);
        AddFormulaEntry(ole, propertyList, knotEle.B.Ufe.F, 3);
        AddFormulaEntry(ole, propertyList, knotEle.C.Ufe.F, 4);
        AddFormulaEntry(ole, propertyList, knotEle.D.Ufe.F, 5);

        return propertyList;
    }
/// <summary>
/// Class to present <SplineKnot>...</SplineKnot> formula in geometry.
/// </summary>
/// <param name="knotEle">SplineKnot instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildSplineKnotRecord(
                            SplineKnot knotEle,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 166 with a 28-byte fixed part: X and Y measures at 1 and 10, A as a plain
        // double at 18, 1 at byte 26 and the flags at 27.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = knotEle.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(knotEle.addt);
        int recordSize = 28 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            166,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            knotEle.X.Ufe.Unit,
            knotEle.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            knotEle.Y.Ufe.Unit,
            knotEle.Y.Value,
            MeasureConst.DL);
        WriteDouble(bytes, 18, knotEle.A.Value);
        bytes[26] = 1;
        bytes[27] = SplineKnotFlags(knotEle);
        int index = 28;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Three-bit mask starting at 7 for X, Y and A. Example: text on Y only gives 5.
    /// </summary>
    private static byte SplineKnotFlags(SplineKnot knot)
    {
        byte flags = 7;
        bool xFormula = HasText(knot.X.Ufe.F);
        bool yFormula = HasText(knot.Y.Ufe.F);
        bool aFormula = HasText(knot.A.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        return flags;
    }
    private static ArrayList SplineKnotFormulas(
                                 FormulaParser ole,
                                 SplineKnot knotEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, knotEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, knotEle.Y.Ufe.F, 1);
        AddFormulaEntry(ole, propertyList, knotEle.A.Ufe.F, 2);

        return propertyList;
    }
/// <summary>
/// Class to present <PolyLineTo>...</PolyLineTo> formula in geometry.
/// </summary>
/// <param name="polyLine">PolylineTo instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildPolylineToRecord(
                            PolylineTo polyLine,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 193 with a 29-byte fixed part: X and Y measures, the constants 233, 139 and
        // 2 at 18..20, an optional 4-byte value at 23, 1 at byte 27 and the flags at 28. Bytes 21
        // and 22 stay zero.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = polyLine.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(polyLine.addt);
        int recordSize = 29 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            193,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            polyLine.X.Ufe.Unit,
            polyLine.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            polyLine.Y.Ufe.Unit,
            polyLine.Y.Value,
            MeasureConst.DL);
        bytes[18] = 233;
        bytes[19] = 139;
        bytes[20] = 2;
        // aeuo is copied only when it is not -1. Otherwise bytes 23..26 stay zero, so -1 is
        // written as 0.
        if (polyLine.aeuo != -1)
        {
            Array.Copy(BitConverter.GetBytes(polyLine.aeuo), 0, bytes, 23, 4);
        }
        bytes[27] = 1;
        bytes[28] = PolylineToFlags(polyLine);
        int index = 29;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Starts at 7 and clears bits 0, 1 and 2 for X, Y and A text.
    /// </summary>
    private static byte PolylineToFlags(PolylineTo polyLine)
    {
        byte flags = 7;
        bool xFormula = HasText(polyLine.X.Ufe.F);
        bool yFormula = HasText(polyLine.Y.Ufe.F);
        bool aFormula = HasText(polyLine.A.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        return flags;
    }
    /// <summary>
    /// Builds blocks for X and Y only, numbered 0 and 1.
    /// </summary>
    private static ArrayList PolylineToFormulas(
                                    FormulaParser ole,
                                    PolylineTo polyLineEle)
    {
        ArrayList propertyList = new ArrayList();

        AddFormulaEntry(ole, propertyList, polyLineEle.X.Ufe.F, 0);
        AddFormulaEntry(ole, propertyList, polyLineEle.Y.Ufe.F, 1);

        return propertyList;
    }
/// <summary>
/// Class to present <NURBSTo>...</NURBSTo> formula in geometry.
/// </summary>
/// <param name="nurbsTo">NURBSTo instance.</param>
/// <param name="geomDepth">ObjDepth attribute's value.</param>
/// <param name="variant">Variant attribute's value.</param>
/// <param name="ole">Formula parser.</param>
/// <returns>Record chunk.</returns>
    internal static BinaryChunk2 BuildNurbsToRecord(
                            NURBSTo nurbsTo,
                            int geomDepth,
                            short variant,
                            FormulaParser ole)
    {
        // Header code 195 with a 61-byte fixed part: X and Y measures at 1 and 10, A to D as plain
        // doubles at 18, 26, 34 and 42, the constants 233, 138 and 2 at 50..52, an optional aelz
        // at 55, 1 at byte 59 and the flags at 60.
        BinaryChunk2 cmdList = new BinaryChunk2();
        ArrayList @params = nurbsTo.adds;
        ArrayList propertyList = ShapeRecordFactory.BuildRecordGroups(nurbsTo.addt);
        int recordSize = 61 + SumChunkLengths(@params)
                             + SumChunkLengths(propertyList);
        cmdList.aclm(new BinaryRecord8(
            geomDepth,
            recordSize,
            195,
            0,
            variant,
            85));
        byte[] bytes = new byte[recordSize];
        WriteMeasure(
            bytes,
            1,
            nurbsTo.X.Ufe.Unit,
            nurbsTo.X.Value,
            MeasureConst.DL);
        WriteMeasure(
            bytes,
            10,
            nurbsTo.Y.Ufe.Unit,
            nurbsTo.Y.Value,
            MeasureConst.DL);
        WriteDouble(bytes, 18, nurbsTo.A.Value);
        WriteDouble(bytes, 26, nurbsTo.B.Value);
        WriteDouble(bytes, 34, nurbsTo.C.Value);
        WriteDouble(bytes, 42, nurbsTo.D.Value);
        bytes[50] = 233;
        bytes[51] = 138;
        bytes[52] = 2;
        // As with aeuo in the polyline record, a value of -1 leaves bytes 55..58 zero.
        if (nurbsTo.aelz != -1)
        {
            Array.Copy(BitConverter.GetBytes(nurbsTo.aelz), 0, bytes, 55, 4);
        }
        bytes[59] = 1;
        bytes[60] = NurbsToFlags(nurbsTo);
        int index = 61;
        index = CopyChunks(bytes, index, propertyList);
        CopyChunks(bytes, index, @params);
        cmdList.aclm(bytes);
        cmdList.aclp(new byte[4]);
        return cmdList;
    }
    /// <summary>
    /// Seven-bit mask starting at 127; E adds bit 6, cleared by 191. Example: text on Y and E gives
    /// 127 &amp; 253 &amp; 191 = 61.
    /// </summary>
    private static byte NurbsToFlags(NURBSTo nurbs)
    {
        byte flags = 127;
        bool xFormula = HasText(nurbs.X.Ufe.F);
        bool yFormula = HasText(nurbs.Y.Ufe.F);
        bool aFormula = HasText(nurbs.A.Ufe.F);
        bool bFormula = HasText(nurbs.B.Ufe.F);
        bool cFormula = HasText(nurbs.C.Ufe.F);
        bool dFormula = HasText(nurbs.D.Ufe.F);
        bool eFormula = HasText(nurbs.E.Ufe.F);
        if (xFormula)
        {
            flags &= 254;
        }
        if (yFormula)
        {
            flags &= 253;
        }
        if (aFormula)
        {
            flags &= 251;
        }
        if (bFormula)
        {
            flags &= 247;
        }
        if (cFormula)
        {
            flags &= 239;
        }
        if (dFormula)
        {
            flags &= 223;
        }
        if (eFormula)
        {
            flags &= 191;
        }
        return flags;
    }
}
