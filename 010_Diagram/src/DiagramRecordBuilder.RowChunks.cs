/*
 * Serializes diagram row objects (fields, actions, hyperlinks, reviewers, annotations, connection
 * points, scratch rows, shape references, strings and blobs) into binary chunks. Each public
 * Create method follows the same pattern: it computes the payload size from a fixed header plus
 * any formula record groups, rule chunks and trailing string bytes. It then appends a
 * BinaryRecord8 pointer carrying that size and fills a zeroed buffer of exactly that length at
 * fixed offsets. Variable data is copied after the fixed part, and most methods end with four
 * bytes of padding. The private Compute methods pack a row's formula presence or boolean values
 * into single mask bytes, and the Write methods at the end place typed values at given buffer
 * offsets.
 */
using System;
using System.Collections;
using System.Text;
using Aspose.Diagram;

internal sealed partial class DiagramRecordBuilder
{
    #region private methods

    /// <summary>
    /// Collects the formula records of a NURBS row in cell order, X through E at indices 0 to 6.
    /// Each formula text goes to AddFormulaEntry with its cell index.
    /// </summary>
    private static ArrayList BuildNurbsFormulas(FormulaParser pkg, NURBSTo nURBSTo)
    {
        ArrayList cells = new ArrayList();

        AddFormulaEntry(pkg, cells, nURBSTo.X.Ufe.F, (int)0);
        AddFormulaEntry(pkg, cells, nURBSTo.Y.Ufe.F, (int)1);
        AddFormulaEntry(pkg, cells, nURBSTo.A.Ufe.F, (int)2);
        AddFormulaEntry(pkg, cells, nURBSTo.B.Ufe.F, (int)3);
        AddFormulaEntry(pkg, cells, nURBSTo.C.Ufe.F, (int)4);
        AddFormulaEntry(pkg, cells, nURBSTo.D.Ufe.F, (int)5);
        AddFormulaEntry(pkg, cells, nURBSTo.E.Ufe.F, (int)6);

        return cells;
    }

    #endregion

    #region internal methods

    /// <summary>
    /// Produces a pointer record declaring a 16-byte payload, followed by the GUID bytes. Unlike
    /// most chunks here, it appends no trailing padding.
    /// </summary>
    internal static BinaryChunk2 CreateGuidChunk(Guid guid, int id, short index)
    {
        BinaryChunk2 bw = new BinaryChunk2();

        // guid ptr
        bw.Append(new BinaryRecord8(id, 16, 66, 0, index, 84));

        // guid
        byte[] buffer = guid.ToByteArray();
        // Guid.ToByteArray yields 16 bytes with its first three fields little-endian, which fills
        // the declared size exactly.
        bw.Append(buffer);

        return bw;
    }

    /// <summary>
    /// Builds a field row: 54 fixed bytes, then the flag record groups, the rule chunks, and
    /// finally the encoded Value and Format strings. The pkg argument is not read here.
    /// </summary>
    internal static BinaryChunk2 CreateFieldChunk(Field field, int id, short index, FormulaParser pkg)
    {
        BinaryChunk2 bw = new BinaryChunk2();

        ArrayList rules = field.Rules;
        ArrayList flag = ShapeRecordFactory.BuildRecordGroups(field.Flags);

        // The size is computed before anything is written, because the pointer record carries it.
        // Every list summed here must also be copied below, so adding a part means updating both
        // places.
        int size = 54 + SumChunkLengths(rules) + SumChunkLengths(flag);

        // ToBytes may return null. In that case no space is reserved and nothing is copied for
        // that string. The second argument is the slot number passed through with the string.
        byte[] b1 = ToBytes(field.Value, 0);
        if (b1 != null)
            size += b1.Length;

        byte[] b2 = ToBytes(field.Format, 2);
        if (b2 != null)
            size += b2.Length;

        // Field ptr
        bw.Append(new BinaryRecord8(id, size, 161, 0, index, 85));

        // The buffer starts zeroed, so every byte not written below stays 0.
        byte[] buffer = new byte[size];

        // Writes a 4-byte string index or sentinel into slot 8. The EditMode byte sits right after
        // it at 16.
        WriteStr2Value(buffer, 8, field.Value);

        // The single-byte enum casts below keep only the low byte of each Value.
        buffer[16] = (byte)field.EditMode.Value;

        WriteStr2Value(buffer, 18, field.Format);

        buffer[26] = (byte)field.Type.Value;
        buffer[28] = (byte)field.UICat.Value;
        buffer[29] = (byte)field.UICod.Value;
        buffer[30] = (byte)field.UIFmt.Value;
        buffer[31] = (byte)field.Calendar.Value;

        buffer[46] = (byte)field.ObjectKind.Value;

        buffer[51] = 0x01;

        // cell mask 1
        buffer[52] = ComputeFieldFlags(field);

        // cell mask 2
        buffer[53] = ComputeFieldObjectKindFlags(field);

        // Variable data starts at offset 54, just past the two mask bytes at 52 and 53. Offset 54
        // is the same fixed length used in the size computation.
        int offset = 54;

        // Flag groups are copied before rules. Each CopyChunks call returns the offset just past
        // what it wrote, which then feeds the next copy.
        offset = CopyChunks(buffer, offset, flag);
        offset = CopyChunks(buffer, offset, rules);

        // Strings are appended last, Value before Format, in the same order their lengths were
        // added to the size.
        if (b1 != null)
        {
            Array.Copy(b1, 0, buffer, offset, b1.Length);
            offset += b1.Length;
        }
        if (b2 != null)
        {
            Array.Copy(b2, 0, buffer, offset, b2.Length);
            offset += b2.Length;
        }

        // The buffer is appended only after every offset is filled, so its length equals the size
        // already written into the pointer.
        bw.Append(buffer);

        bw.AppendPadding(new byte[4]);		// empty bytes

        return bw;
    }

    /// <summary>
    /// Starts with all eight bits set and clears one bit for each cell that has formula text. For
    /// example, formulas on Value (0x01) and Format (0x04) give 0xFF &amp; ~0x01 &amp; ~0x04 =
    /// 0xFA.
    /// </summary>
    private static byte ComputeFieldFlags(Field field)
    {
        byte mask = 0xFF;

        bool isValue = HasText(field.Value.Ufev.F);
        bool isEditMode = HasText(field.EditMode.Ufe.F);
        bool isFormat = HasText(field.Format.Ufev.F);
        bool isType = HasText(field.Type.Ufe.F);
        bool isUICat = HasText(field.UICat.Ufe.F);
        bool isUICod = HasText(field.UICod.Ufe.F);
        bool isUIFmt = HasText(field.UIFmt.Ufe.F);
        bool isCalendar = HasText(field.Calendar.Ufe.F);

        // The ~ operates on int, so unchecked narrows it back to a byte. For example, ~0x01
        // becomes 0xFE.
        if (isValue)
            mask &= unchecked((byte)(~(int)0x01));
        if (isEditMode)
            mask &= unchecked((byte)(~(int)0x02));
        if (isFormat)
            mask &= unchecked((byte)(~(int)0x04));
        if (isType)
            mask &= unchecked((byte)(~(int)0x08));
        if (isUICat)
            mask &= unchecked((byte)(~(int)0x10));
        if (isUICod)
            mask &= unchecked((byte)(~(int)0x20));
        if (isUIFmt)
            mask &= unchecked((byte)(~(int)0x40));
        if (isCalendar)
            mask &= unchecked((byte)(~(int)0x80));

        return mask;
    }

    /// <summary>
    /// Uses the single bit 0x04: the result is 0x04 when ObjectKind has no formula and 0x00 when it
    /// does.
    /// </summary>
    private static byte ComputeFieldObjectKindFlags(Field field)
    {
        byte mask = 0x04;

        bool isObjKind = HasText(field.ObjectKind.Ufe.F);

        if (isObjKind)
            mask &= unchecked((byte)(~(int)0x04));

        return mask;
    }

    /// <summary>
    /// Gathers field formulas with these cell indices: Value 0, EditMode 1, Format 2, Type 3, UICat
    /// 4, UICod 5, Calendar 7, ObjectKind 10.
    /// </summary>
    private static ArrayList BuildFieldFormulas(FormulaParser pkg, Field field)
    {
        ArrayList cells = new ArrayList();

        AddFormulaEntry(pkg, cells, field.Value.Ufev.F, (int)0);
        AddFormulaEntry(pkg, cells, field.EditMode.Ufe.F, (int)1);
        AddFormulaEntry(pkg, cells, field.Format.Ufev.F, (int)2);
        AddFormulaEntry(pkg, cells, field.Type.Ufe.F, (int)3);
        AddFormulaEntry(pkg, cells, field.UICat.Ufe.F, (int)4);
        AddFormulaEntry(pkg, cells, field.UICod.Ufe.F, (int)5);
        AddFormulaEntry(pkg, cells, field.Calendar.Ufe.F, (int)7);
        AddFormulaEntry(pkg, cells, field.ObjectKind.Ufe.F, (int)10);

        return cells;
    }

    /// <summary>
    /// Builds an action row: 57 fixed bytes followed by flag groups and rules. It appends no
    /// trailing string bytes.
    /// </summary>
    internal static BinaryChunk2 CreateActChunk(Act act, int id, short index)
    {
        BinaryChunk2 bw = new BinaryChunk2();

        ArrayList rules = act.Rules;
        ArrayList flags = ShapeRecordFactory.BuildRecordGroups(act.Flags);

        // The size covers only the fixed part plus the two chunk lists, which are the same lists
        // copied at offset 57.
        int size = 57 + SumChunkLengths(rules) + SumChunkLengths(flags);

        // row ptr
        bw.Append(new BinaryRecord8(id, size, 169, 0, index, 84));

        byte[] buffer = new byte[size];

        // Slots 0, 24, 28 and 32 each take a 4-byte string sentinel from WriteStrValue.
        WriteStrValue(buffer, 0, act.Menu);

        // WriteMeasure also writes the unit byte at offset 12, just before the 8-byte value at 13.
        // When Action has no unit, the Undefined constant is passed as the default.
        WriteMeasure(buffer, 13, act.Action.Ufe.Unit, act.Action.Value, MeasureConst.Undefined);
        // WriteBool writes only when the value is true, so the zeroed buffer already encodes
        // false.
        WriteBool(buffer, 21, act.Checked.Value);
        WriteBool(buffer, 22, act.Disabled.Value);

        // Byte 23 packs the ReadOnly, Invisible, BeginGroup and FlyoutChild values, while bytes 53
        // and 54 record which of the cells have formulas.
        buffer[23] = ComputeActOptionFlags(act);

        WriteStrValue(buffer, 24, act.TagName);
        WriteStrValue(buffer, 28, act.ButtonFace);

        WriteStrValue(buffer, 32, act.SortKey);

        buffer[52] = 0x01;

        buffer[53] = ComputeActFlags(act);
        buffer[54] = ComputeActGroupFlags(act);

        // Bytes 55 and 56 stay zero, and variable data begins at 57.
        int offset = 57;

        offset = CopyChunks(buffer, offset, flags);
        offset = CopyChunks(buffer, offset, rules);

        bw.Append(buffer);
        bw.AppendPadding(new byte[4]);		// empty bytes

        return bw;
    }

    /// <summary>
    /// Only the top five bits are used, starting set and cleared per formula present. For example,
    /// formulas on Action (0x08) and Invisible (0x80) give 0xF8 &amp; ~0x08 &amp; ~0x80 = 0x70.
    /// </summary>
    private static byte ComputeActFlags(Act act)
    {
        byte mask = 0xF8; // 11111000

        bool isAction = HasText(act.Action.Ufe.F);
        bool isChecked = HasText(act.Checked.Ufe.F);
        bool isDisabled = HasText(act.Disabled.Ufe.F);
        bool isReadOnly = HasText(act.ReadOnly.Ufe.F);
        bool isInvisible = HasText(act.Invisible.Ufe.F);

        if (isAction)
            mask &= unchecked((byte)(~(int)0x08));
        if (isChecked)
            mask &= unchecked((byte)(~(int)0x10));
        if (isDisabled)
            mask &= unchecked((byte)(~(int)0x20));
        if (isReadOnly)
            mask &= unchecked((byte)(~(int)0x40));
        if (isInvisible)
            mask &= unchecked((byte)(~(int)0x80));

        return mask;
    }

    /// <summary>
    /// Uses the low two bits. With only a BeginGroup formula the result is 0x03 &amp; ~0x01 = 0x02.
    /// </summary>
    private static byte ComputeActGroupFlags(Act act)
    {
        // 00000011
        byte mask = 0x03;

        bool isBeginGroup = HasText(act.BeginGroup.Ufe.F);
        bool isFlyoutChild = HasText(act.FlyoutChild.Ufe.F);

        if (isBeginGroup)
            mask &= unchecked((byte)(~(int)0x01));
        if (isFlyoutChild)
            mask &= unchecked((byte)(~(int)0x02));

        return mask;
    }

    /// <summary>
    /// Builds a hyperlink row: 46 fixed bytes, then flags, rules and up to six encoded strings. The
    /// strings are Description, Address, SubAddress, ExtraInfo, Frame and SortKey, passed to
    /// ToBytes as slots 0 to 4 and 15.
    /// </summary>
    internal static BinaryChunk2 CreateHyperlinkChunk(Hyperlink hyperlink, int id, short index)
    {
        BinaryChunk2 bw = new BinaryChunk2();

        ArrayList rules = hyperlink.Rules;
        ArrayList flags = ShapeRecordFactory.BuildRecordGroups(hyperlink.Flags);

        // The six optional string lengths are added below. The final size is 46 plus chunk lengths
        // plus the byte counts of the strings that returned non-null.
        int size = 46 + SumChunkLengths(rules) + SumChunkLengths(flags);

        byte[] b1 = ToBytes(hyperlink.Description, 0);
        if (b1 != null)
            size += b1.Length;

        byte[] b2 = ToBytes(hyperlink.Address, 1);
        if (b2 != null)
            size += b2.Length;

        byte[] b3 = ToBytes(hyperlink.SubAddress, 2);
        if (b3 != null)
            size += b3.Length;

        byte[] b4 = ToBytes(hyperlink.ExtraInfo, 3);
        if (b4 != null)
            size += b4.Length;

        byte[] b5 = ToBytes(hyperlink.Frame, 4);
        if (b5 != null)
            size += b5.Length;

        byte[] b6 = ToBytes(hyperlink.SortKey, 15);
        if (b6 != null)
            size += b6.Length;

        // row ptr
        bw.Append(new BinaryRecord8(id, size, 196, 0, index, 84));

        // row
        byte[] buffer = new byte[size];

        // Five consecutive 4-byte string slots fill offsets 0 through 19. SortKey's slot sits
        // separately at 34.
        WriteStr2Value(buffer, 0, hyperlink.Description);
        WriteStr2Value(buffer, 4, hyperlink.Address);
        WriteStr2Value(buffer, 8, hyperlink.SubAddress);
        WriteStr2Value(buffer, 12, hyperlink.ExtraInfo);
        WriteStr2Value(buffer, 16, hyperlink.Frame);

        // Byte 20 carries the NewWindow, Default and Invisible values. Bytes 43 and 44 carry their
        // formula-presence bits.
        buffer[20] = ComputeHyperlinkOptionFlags(hyperlink);
        WriteStr2Value(buffer, 34, hyperlink.SortKey);

        buffer[42] = 0x01;

        // cell mask 1
        buffer[43] = ComputeHyperlinkFlags(hyperlink);

        // cell mask 2
        buffer[44] = ComputeHyperlinkVisibilityFlags(hyperlink);

        // Offset 45 stays zero, and variable data starts at 46.
        int offset = 46;

        offset = CopyChunks(buffer, offset, flags);
        offset = CopyChunks(buffer, offset, rules);

        // The strings follow in the same order their lengths were summed, so the final offset
        // lands exactly on the buffer length.
        if (b1 != null)
        {
            Array.Copy(b1, 0, buffer, offset, b1.Length);
            offset += b1.Length;
        }
        if (b2 != null)
        {
            Array.Copy(b2, 0, buffer, offset, b2.Length);
            offset += b2.Length;
        }
        if (b3 != null)
        {
            Array.Copy(b3, 0, buffer, offset, b3.Length);
            offset += b3.Length;
        }
        if (b4 != null)
        {
            Array.Copy(b4, 0, buffer, offset, b4.Length);
            offset += b4.Length;
        }
        if (b5 != null)
        {
            Array.Copy(b5, 0, buffer, offset, b5.Length);
            offset += b5.Length;
        }
        if (b6 != null)
        {
            Array.Copy(b6, 0, buffer, offset, b6.Length);
            offset += b6.Length;
        }

        bw.Append(buffer);

        bw.AppendPadding(new byte[4]);		// empty bytes

        return bw;
    }

    /// <summary>
    /// Uses bits 0x20 (NewWindow) and 0x80 (Default). For example, a NewWindow formula alone gives
    /// 0xA0 &amp; ~0x20 = 0x80.
    /// </summary>
    private static byte ComputeHyperlinkFlags(Hyperlink hyperlink)
    {
        byte mask = 0xA0;

        bool isNewWin = HasText(hyperlink.NewWindow.Ufe.F);
        bool isDefault = HasText(hyperlink.Default.Ufe.F);

        if (isNewWin)
            mask &= unchecked((byte)(~(int)0x20));
        if (isDefault)
            mask &= unchecked((byte)(~(int)0x80));

        return mask;
    }

    /// <summary>
    /// Sets bit 0x01 when Invisible has no formula and clears it when it does.
    /// </summary>
    private static byte ComputeHyperlinkVisibilityFlags(Hyperlink hyperlink)
    {
        byte mask = 0x01;

        bool isInvisible = HasText(hyperlink.Invisible.Ufe.F);

        if (isInvisible)
            mask &= unchecked((byte)(~(int)0x01));

        return mask;
    }

    /// <summary>
    /// Builds a reviewer row of 38 fixed bytes plus the encoded Name and Initials. It has no
    /// formula or rule chunks. The diagram supplies the color table used to resolve the color
    /// index.
    /// </summary>
    internal static BinaryChunk2 CreateReviewerChunk(Reviewer reviewer, int id, short index, Diagram diagram)
    {
        BinaryChunk2 bw = new BinaryChunk2();

        // 38 is both the fixed header length and the offset where string bytes begin.
        int size = 38;

        byte[] b1 = ToBytes(reviewer.Name, 0);
        if (b1 != null)
            size += b1.Length;

        byte[] b2 = ToBytes(reviewer.Initials, 1);
        if (b2 != null)
            size += b2.Length;

        // reviewer ptr
        bw.Append(new BinaryRecord8(id, size, 197, 0, index, 84));

        // reviewer
        byte[] buffer = new byte[size];

        WriteStr2Value(buffer, 0, reviewer.Name);
        WriteStr2Value(buffer, 4, reviewer.Initials);

        // The color is resolved to a string first, so the same text drives both the palette index
        // and the raw color bytes.
        String color = ResolveColorString(reviewer.Color.Value, diagram);
        int colorId = diagram.Colors.GetColorIndex(color);
        byte[] bColor = BinaryConverter.ColorToBytes(color);

        // The color bytes start at 9, right after the palette index byte at 8. The two do not
        // overlap as long as ColorToBytes returns at most 3 bytes before offset 12.
        Array.Copy(bColor, 0, buffer, 9, bColor.Length);
        buffer[8] = (byte)colorId;
        // Both IDs are narrowed to 16-bit little-endian values, so values outside the short range
        // wrap.
        Array.Copy(BitConverter.GetBytes((short)reviewer.ReviewerID.Value), 0, buffer, 12, 2);
        Array.Copy(BitConverter.GetBytes((short)reviewer.CurrentIndex.Value), 0, buffer, 16, 2);

        buffer[34] = 0x01;
        buffer[35] = 0x18;

        // Name bytes come before Initials, matching the order in which they were added to the
        // size.
        int offset = 38;

        if (b1 != null)
        {
            Array.Copy(b1, 0, buffer, offset, b1.Length);
            offset += b1.Length;
        }
        if (b2 != null)
        {
            Array.Copy(b2, 0, buffer, offset, b2.Length);
            offset += b2.Length;
        }

        bw.Append(buffer);

        bw.AppendPadding(new byte[4]);		// empty bytes

        return bw;
    }

    /// <summary>
    /// Builds an annotation row: 61 fixed bytes, then exactly one date formula block, then the
    /// encoded comment. It does not use rule or flag lists from the annotation.
    /// </summary>
    internal static BinaryChunk2 CreateAnnotationChunk(Annotation annotation, int id, short index, FormulaParser pkg)
    {
        BinaryChunk2 bw = new BinaryChunk2();

        // This list always holds one entry: either the parsed Date formula or a constant block
        // built from the date value.
        ArrayList flags = BuildAnnotationFormulas(pkg, annotation);

        // The comment, encoded as slot 5, is the only optional tail string.
        int size = 61 + SumChunkLengths(flags);

        byte[] b2 = ToBytes(annotation.Comment, 5);
        if (b2 != null)
            size += b2.Length;

        // annotation ptr
        bw.Append(new BinaryRecord8(id, size, 198, 0, index, 84));

        byte[] buffer = new byte[size];

        // X and Y use DL as their fallback unit. The unit bytes land at 0 and 9, and the values at
        // 1 and 10.
        WriteMeasure(buffer, 1, annotation.X.Ufe.Unit, annotation.X.Value, MeasureConst.DL);
        WriteMeasure(buffer, 10, annotation.Y.Ufe.Unit, annotation.Y.Value, MeasureConst.DL);

        // ReviewerID and MarkerIndex are stored as 2-byte values at 18 and 22.
        Array.Copy(BitConverter.GetBytes((short)annotation.ReviewerID.Value), 0, buffer, 18, 2);
        Array.Copy(BitConverter.GetBytes((short)annotation.MarkerIndex.Value), 0, buffer, 22, 2);

        // The date's unit byte goes to 24, and its value, an OLE Automation date, goes to 25.
        WriteDateMeasure(buffer, 25, annotation.Date.Ufe.Unit, annotation.Date.Value, MeasureConst.DATE);

        WriteStr2Value(buffer, 33, annotation.Comment);
        Array.Copy(BitConverter.GetBytes((short)annotation.LangID.Value), 0, buffer, 37, 2);
        // ShapeID is written as a full 4-byte value at 39.
        Array.Copy(BitConverter.GetBytes(annotation.ShapeID), 0, buffer, 39, 4);

        buffer[57] = 0x01;
        buffer[58] = 0xCF;

        // Variable data starts at 61, after the fixed bytes including the constants at 57 and 58.
        int offset = 61;

        offset = CopyChunks(buffer, offset, flags);

        if (b2 != null)
        {
            Array.Copy(b2, 0, buffer, offset, b2.Length);
            offset += b2.Length;
        }

        bw.Append(buffer);

        bw.AppendPadding(new byte[4]);		// empty bytes

        return bw;
    }

    /// <summary>
    /// Prefers the user's Date formula. Otherwise it encodes the literal date, so cell index 4
    /// always has a formula block.
    /// </summary>
    private static ArrayList BuildAnnotationFormulas(FormulaParser pkg, Annotation annotation)
    {
        ArrayList cells = new ArrayList();

        // A null or empty formula both fall through to the literal-date branch.
        if (annotation.Date.Ufe.F != null && annotation.Date.Ufe.F.Length > 0)
            AddFormulaEntry(pkg, cells, annotation.Date.Ufe.F, (int)4);
        else
            cells.Add(ConvertDateToBytes(annotation.Date.Value, (int)4));

        return cells;
    }

    /// <summary>
    /// Builds a one-node formula tree with the date as an OLE Automation day count, then wraps it
    /// in a formula block for cell idx.
    /// </summary>
    private static byte[] ConvertDateToBytes(DateTime date, int idx)
    {
        ByteWriter v = new ByteWriter();
        v.SetRecord(new BinaryResource());
        v.GetRecord().SetCode(1);
        ByteWriter valueNode = new ByteWriter();
        // ToOADate counts days from 1899-12-30, so noon on 1900-01-01 becomes 2.5.
        valueNode.SetRecord(new NumericRecord(date.ToOADate()));
        v.GetChildren().Add(valueNode);

        // The tree is flattened into tokens before the formula block is built.
        return BuildFormulaBlock(v.ToTokenList(), idx);
    }

    /// <summary>
    /// Builds a connection-point row of 48 fixed bytes followed by flags and rules.
    /// </summary>
    internal static BinaryChunk2 CreateConnectionChunk(Connection connection, int id, short index, FormulaParser pkg)
    {
        BinaryChunk2 bw = new BinaryChunk2();

        ArrayList rules = connection.Rules;
        ArrayList flags = ShapeRecordFactory.BuildRecordGroups(connection.Flags);

        // The fixed part has no trailing strings, so only the two chunk lists add to 48.
        int size = 48 + SumChunkLengths(rules) + SumChunkLengths(flags);

        // connection ptr
        bw.Append(new BinaryRecord8(id, size, 153, 0, index, 85));

        // row
        byte[] buffer = new byte[size];

        // The four measures are spaced 9 bytes apart, one unit byte followed by the value. Their
        // units land at 0, 9, 18 and 27.
        WriteMeasure(buffer, 1, connection.X.Ufe.Unit, connection.X.Value, MeasureConst.DL);
        WriteMeasure(buffer, 10, connection.Y.Ufe.Unit, connection.Y.Value, MeasureConst.DL);
        WriteMeasure(buffer, 19, connection.DirX.Ufe.Unit, connection.DirX.Value, MeasureConst.DL);
        WriteMeasure(buffer, 28, connection.DirY.Ufe.Unit, connection.DirY.Value, MeasureConst.DL);

        // Type takes byte 36, AutoGen byte 37, and the Prompt sentinel the 4 bytes at 38 through
        // 41.
        buffer[36] = (byte)connection.Type.Value;

        WriteBool(buffer, 37, connection.AutoGen.Value);

        WriteStrValue(buffer, 38, connection.Prompt);

        buffer[44] = 0x01;

        buffer[45] = ComputeConnectionFlags(connection);

        // Bytes 46 and 47 stay zero before the variable data.
        int offset = 48;

        offset = CopyChunks(buffer, offset, flags);
        // The returned offset is not needed because rules are the last thing written.
        CopyChunks(buffer, offset, rules);

        bw.Append(buffer);

        bw.AppendPadding(new byte[4]);		// empty bytes

        return bw;
    }

    /// <summary>
    /// Uses seven bits, one per cell, cleared when that cell has a formula. For example, formulas
    /// on X and Y give 0x7F &amp; ~0x01 &amp; ~0x02 = 0x7C.
    /// </summary>
    private static byte ComputeConnectionFlags(Connection connection)
    {
        byte mask = 0x7F;

        bool isX = HasText(connection.X.Ufe.F);
        bool isY = HasText(connection.Y.Ufe.F);
        bool isDirx = HasText(connection.DirX.Ufe.F);
        bool isDiry = HasText(connection.DirY.Ufe.F);
        bool isType = HasText(connection.Type.Ufe.F);
        bool isAuto = HasText(connection.AutoGen.Ufe.F);
        bool isPrompt = HasText(connection.Prompt.Ufe.F);

        if (isX)
            mask &= unchecked((byte)(~(int)0x01));
        if (isY)
            mask &= unchecked((byte)(~(int)0x02));
        if (isDirx)
            mask &= unchecked((byte)(~(int)0x04));
        if (isDiry)
            mask &= unchecked((byte)(~(int)0x08));
        if (isType)
            mask &= unchecked((byte)(~(int)0x10));
        if (isAuto)
            mask &= unchecked((byte)(~(int)0x20));
        if (isPrompt)
            mask &= unchecked((byte)(~(int)0x40));

        return mask;
    }

    /// <summary>
    /// Gathers connection formulas in cell order, X through Prompt at indices 0 to 6.
    /// </summary>
    private static ArrayList BuildConnectionFormulas(FormulaParser pkg, Connection connection)
    {
        ArrayList cells = new ArrayList();

        AddFormulaEntry(pkg, cells, connection.X.Ufe.F, (int)0);
        AddFormulaEntry(pkg, cells, connection.Y.Ufe.F, (int)1);
        AddFormulaEntry(pkg, cells, connection.DirX.Ufe.F, (int)2);
        AddFormulaEntry(pkg, cells, connection.DirY.Ufe.F, (int)3);
        AddFormulaEntry(pkg, cells, connection.Type.Ufe.F, (int)4);
        AddFormulaEntry(pkg, cells, connection.AutoGen.Ufe.F, (int)5);
        AddFormulaEntry(pkg, cells, connection.Prompt.Ufe.F, (int)6);

        return cells;
    }

    /// <summary>
    /// Builds a scratch row: 56 fixed bytes, flags, rules, then the encoded A to D strings as slots
    /// 2 to 5.
    /// </summary>
    internal static BinaryChunk2 CreateScratchChunk(Scratch scratch, int id, short index, FormulaParser pkg)
    {
        BinaryChunk2 bw = new BinaryChunk2();

        ArrayList rules = scratch.Rules;
        ArrayList flags = ShapeRecordFactory.BuildRecordGroups(scratch.Flags);

        // Each non-null string from A through D adds its length to the size and is copied in that
        // order at the end.
        int size = 56 + SumChunkLengths(rules) + SumChunkLengths(flags);

        byte[] b1 = ToBytes(scratch.A, 2);
        if (b1 != null)
            size += b1.Length;

        byte[] b2 = ToBytes(scratch.B, 3);
        if (b2 != null)
            size += b2.Length;

        byte[] b3 = ToBytes(scratch.C, 4);
        if (b3 != null)
            size += b3.Length;

        byte[] b4 = ToBytes(scratch.D, 5);
        if (b4 != null)
            size += b4.Length;

        // scratch ptr
        bw.Append(new BinaryRecord8(id, size, 158, 0, index, 85));

        // row
        byte[] buffer = new byte[size];

        // X and Y fall back to the DL unit when their unit is undefined.
        WriteMeasure(buffer, 1, scratch.X.Ufe.Unit, scratch.X.Value, MeasureConst.DL);
        WriteMeasure(buffer, 10, scratch.Y.Ufe.Unit, scratch.Y.Value, MeasureConst.DL);

        // A to D are written 9 bytes apart, at 19, 28, 37 and 46.
        WriteValue(buffer, 19, scratch.A);
        WriteValue(buffer, 28, scratch.B);
        WriteValue(buffer, 37, scratch.C);
        WriteValue(buffer, 46, scratch.D);

        int offset = 56;

        offset = CopyChunks(buffer, offset, flags);
        offset = CopyChunks(buffer, offset, rules);

        if (b1 != null)
        {
            Array.Copy(b1, 0, buffer, offset, b1.Length);
            offset += b1.Length;
        }
        if (b2 != null)
        {
            Array.Copy(b2, 0, buffer, offset, b2.Length);
            offset += b2.Length;
        }
        if (b3 != null)
        {
            Array.Copy(b3, 0, buffer, offset, b3.Length);
            offset += b3.Length;
        }
        if (b4 != null)
        {
            Array.Copy(b4, 0, buffer, offset, b4.Length);
            offset += b4.Length;
        }
        bw.Append(buffer);

        bw.AppendPadding(new byte[4]);		// empty bytes

        return bw;
    }

    /// <summary>
    /// Emits a reference from a shape to its master. It returns null for a shape without a master,
    /// so callers must handle a null chunk. The payload is the shape ID, the master's size, a run
    /// of -1 placeholders and then the shape and child IDs.
    /// </summary>
    internal static BinaryChunk2 CreateShapeChunk(Shape shape, int id, short index)
    {
        if (shape.MasterShape == null)
        {
            return null;
        }

        BinaryChunk2 bw = new BinaryChunk2();

        // A null child collection counts as zero children.
        int cnt = shape.Shapes == null ? 0 : shape.Shapes.Count;

        // 36 fixed bytes, one 4-byte slot per unit of the master's ID, plus one slot for this
        // shape and one per child. For example, master ID 2 with 3 children gives 36 + 8 + 16 =
        // 60.
        int size = 36 + ((int)shape.MasterShape.ID * 4) + ((cnt + 1) * 4);

        // ptr
        bw.Append(new BinaryRecord8(id, size, 40, 0, index, 84));

        byte[] buffer = new byte[size];

        // Bytes 4 to 19 stay zero.
        Array.Copy(BitConverter.GetBytes((int)shape.ID), 0, buffer, 0, 4);

        // size
        int offset = 20;
        // Width goes to 20 and height to 28, leaving offset at 36 where the ID list begins.
        WriteDouble(buffer, offset, shape.MasterShape.XForm.Width.Value);
        offset += 8;
        WriteDouble(buffer, offset, shape.MasterShape.XForm.Height.Value);
        offset += 8;

        // Writes one -1 per index below the master's ID, so the shape's own ID lands at position
        // MasterShape.ID in the list.
        for (int i = 0; i < shape.MasterShape.ID; i++)
        {
            // empty id
            Array.Copy(BitConverter.GetBytes((int)(-1)), 0, buffer, offset, 4);
            offset += 4;
        }

        // With master ID 2, the placeholders fill bytes 36 to 43 and the shape ID lands at 44.
        Array.Copy(BitConverter.GetBytes((int)shape.ID), 0, buffer, offset, 4);
        offset += 4;

        // Children follow in collection order. Their count must equal cnt, or the offset no longer
        // matches the size.
        if (shape.Shapes != null)
        {
            foreach (Shape shape1 in shape.Shapes)
            {
                Array.Copy(BitConverter.GetBytes((int)shape1.ID), 0, buffer, offset, 4);
                offset += 4;
            }
        }

        bw.Append(buffer);

        return bw;
    }

    /// <summary>
    /// Writes a string as UTF-16 text after 8 zero bytes.
    /// </summary>
    internal static BinaryChunk2 CreateStringChunk(string value, int id, short index)
    {
        // Encoding.Unicode is little-endian UTF-16, so "ab" becomes 4 bytes.
        byte[] b = Encoding.Unicode.GetBytes(value);

        // For "ab", the size is 4 + 8 = 12. No terminator is added.
        int size = b.Length + 8;

        BinaryChunk2 bw = new BinaryChunk2();

        // ptr
        bw.Append(new BinaryRecord8(id, size, 14, 0, index, 84));

        // row
        byte[] buffer = new byte[size];

        // The text fills the buffer from offset 8 to its end.
        Array.Copy(b, 0, buffer, 8, b.Length);

        bw.Append(buffer);

        return bw;
    }

    /// <summary>
    /// Writes a name as UTF-16 text from offset 0.
    /// </summary>
    internal static BinaryChunk2 CreateUnicodeNameChunk(string value, int id, short index)
    {
        byte[] b = Encoding.Unicode.GetBytes(value);

        // The two extra bytes stay zero after the text, so "ab" produces 6 bytes ending in 00 00.
        int size = b.Length + 2;

        BinaryChunk2 bw = new BinaryChunk2();

        // ptr
        bw.Append(new BinaryRecord8(id, size, 45, 0, index, 84));

        // row
        byte[] buffer = new byte[size];

        Array.Copy(b, 0, buffer, 0, b.Length);

        bw.Append(buffer);

        return bw;
    }

    /// <summary>
    /// Wraps raw bytes behind a 16-byte header with fixed values. The payload size is the blob
    /// length plus 16.
    /// </summary>
    internal static BinaryChunk2 CreateBlobChunk(byte[] value, int id, short index)
    {
        // A null value throws here, before anything is appended.
        int size = value.Length + 16;

        BinaryChunk2 bw = new BinaryChunk2();

        // ptr
        bw.Append(new BinaryRecord8(id, size, 209, 0, index, 84));

        // row
        byte[] buffer = new byte[size];

        // These header constants are the only nonzero header bytes. This header differs from
        // CreateAltBlobChunk's only in its first byte.
        buffer[0] = 130;
        buffer[1] = 1;
        buffer[2] = 208;
        buffer[8] = 192;
        buffer[15] = 70;

        Array.Copy(value, 0, buffer, 16, value.Length);

        bw.Append(buffer);

        return bw;
    }

    /// <summary>
    /// Same layout as CreateBlobChunk, except the first header byte is 128 instead of 130.
    /// </summary>
    internal static BinaryChunk2 CreateAltBlobChunk(byte[] value, int id, short index)
    {
        int size = value.Length + 16;

        BinaryChunk2 bw = new BinaryChunk2();

        // ptr
        bw.Append(new BinaryRecord8(id, size, 209, 0, index, 84));

        // row
        byte[] buffer = new byte[size];

        // Other header bytes match CreateBlobChunk, including 208 at 2, 192 at 8 and 70 at 15.
        buffer[0] = 128;
        buffer[1] = 1;
        buffer[2] = 208;
        buffer[8] = 192;
        buffer[15] = 70;

        Array.Copy(value, 0, buffer, 16, value.Length);

        bw.Append(buffer);

        return bw;
    }

    /// <summary>
    /// Records the count one past the largest entry in clsId, or 0 for an empty array. That count
    /// appears both in the pointer and in an 8-byte raw block after a 20-byte body.
    /// </summary>
    internal static BinaryChunk2 CreateIndexListChunk(int id, short index, int[] clsId)
    {
        // Because cnt starts at 0, negative entries never lower it. For example, {3, 0, 7} gives 8
        // and {-5} gives 1.
        int cnt = 0;

        if (clsId.Length > 0)
        {
            foreach (int cid in clsId)
            {
                if (cid > cnt)
                    cnt = cid;
            }

            cnt++;
        }

        BinaryChunk2 bw = new BinaryChunk2();

        // ptr
        bw.Append(new BinaryRecord8(id, 20, 44, cnt, index, 84));

        // The 20-byte body is zero except its first byte, which holds 20, the same length given in
        // the pointer.
        byte[] buf1 = new byte[20];

        buf1[0] = 20;

        bw.Append(buf1);

        // The count is written as a 4-byte little-endian value, leaving the other 4 bytes zero. It
        // goes through AppendRaw rather than Append.
        byte[] buf2 = new byte[8];
        Array.Copy(BitConverter.GetBytes((int)cnt), 0, buf2, 0, 4);
        bw.AppendRaw(buf2);

        bw.AppendPadding(new byte[4]);		// empty bytes

        return bw;
    }

    /// <summary>
    /// Packs document property booleans into bits 0x01, 0x04 and 0x08. Bit 0x02 is never set here.
    /// </summary>
    private static byte ComputeDocPropsFlags(DocProps docProp)
    {
        byte b = 0;

        if (docProp.LockPreview.Value == BOOL.True)
            b |= (byte)0x01;

        if (docProp.AddMarkup.Value == BOOL.True)
            b |= (byte)0x04;

        if (docProp.ViewMarkup.Value == BOOL.True)
            b |= (byte)0x08;

        return b;
    }

    /// <summary>
    /// Sets one bit per true value. For example, ReadOnly and FlyoutChild true give 0x01 | 0x08 =
    /// 0x09.
    /// </summary>
    private static byte ComputeActOptionFlags(Act act)
    {
        byte b = 0;

        if (act.ReadOnly.Value == BOOL.True)
            b |= (byte)0x01;

        if (act.Invisible.Value == BOOL.True)
            b |= (byte)0x02;

        if (act.BeginGroup.Value == BOOL.True)
            b |= (byte)0x04;

        if (act.FlyoutChild.Value == BOOL.True)
            b |= (byte)0x08;

        return b;
    }

    /// <summary>
    /// NewWindow maps to 0x01, Default to 0x04 and Invisible to 0x08. Bit 0x02 is not used.
    /// </summary>
    private static byte ComputeHyperlinkOptionFlags(Hyperlink hyperlink)
    {
        byte b = 0;

        if (hyperlink.NewWindow.Value == BOOL.True)
            b |= (byte)0x01;

        if (hyperlink.Default.Value == BOOL.True)
            b |= (byte)0x04;

        if (hyperlink.Invisible.Value == BOOL.True)
            b |= (byte)0x08;

        return b;
    }

    /// <summary>
    /// Packs geometry booleans. Bit 0x10 is skipped, so NoQuickDrag maps to 0x20.
    /// </summary>
    private static byte ComputeGeomFlags(Geom geom)
    {
        byte mask = 0x00;

        if (geom.NoFill.Value == BOOL.True)
            mask |= 0x01;
        if (geom.NoLine.Value == BOOL.True)
            mask |= 0x02;
        if (geom.NoShow.Value == BOOL.True)
            mask |= 0x04;
        if (geom.NoSnap.Value == BOOL.True)
            mask |= 0x08;
        if (geom.NoQuickDrag.Value == BOOL.True)
            mask |= 0x20;

        return mask;
    }

    /// <summary>
    /// Maps the four listed shape types to fixed byte codes. Any other TypeValue yields 0.
    /// </summary>
    private static int ConvertTypeValue(TypeValue type)
    {
        int tp = 0x00;

        if (type == TypeValue.Shape)
            tp = 0x48;
        else if (type == TypeValue.Group)
            tp = 0x47;
        else if (type == TypeValue.Foreign)
            tp = 0x4e;
        else if (type == TypeValue.Guide)
            tp = 0x4d;

        return tp;
    }

    /// <summary>
    /// Sets the low four bits from the print booleans, in order from CenterX to PrintGrid.
    /// </summary>
    private static byte ComputePrintFlags(PrintProps printProps)
    {
        byte mask = 0x00;

        if (printProps.CenterX.Value == BOOL.True)
            mask |= 0x01;
        if (printProps.CenterY.Value == BOOL.True)
            mask |= 0x02;
        if (printProps.OnPage.Value == BOOL.True)
            mask |= 0x04;
        if (printProps.PrintGrid.Value == BOOL.True)
            mask |= 0x08;

        return mask;
    }

    /// <summary>
    /// Packs character booleans. Bit 0x10 is not used, and UseVertical takes the top bit 0x80.
    /// </summary>
    private static byte ComputeCharFlags(Aspose.Diagram.Char ch)
    {
        byte mask = 0x00;

        if (ch.DblUnderline.Value == BOOL.True)
            mask |= 0x01;
        if (ch.Overline.Value == BOOL.True)
            mask |= 0x02;
        if (ch.Strikethru.Value == BOOL.True)
            mask |= 0x04;
        if (ch.Highlight.Value == BOOL.True)
            mask |= 0x08;
        if (ch.DoubleStrikethrough.Value == BOOL.True)
            mask |= 0x20;
        if (ch.RTLText.Value == BOOL.True)
            mask |= 0x40;
        if (ch.UseVertical.Value == BOOL.True)
            mask |= 0x80;

        return mask;
    }

    /// <summary>
    /// Sets bits 0x01 through 0x10 from the five layout booleans.
    /// </summary>
    private static byte ComputePageLayoutFlags(PageLayout pageLayout)
    {
        byte mask = 0x00;

        if (pageLayout.ResizePage.Value == BOOL.True)
            mask |= 0x01;
        if (pageLayout.EnableGrid.Value == BOOL.True)
            mask |= 0x02;
        if (pageLayout.DynamicsOff.Value == BOOL.True)
            mask |= 0x04;
        if (pageLayout.CtrlAsInput.Value == BOOL.True)
            mask |= 0x08;
        if (pageLayout.AvoidPageBreaks.Value == BOOL.True)
            mask |= 0x10;

        return mask;
    }

    /// <summary>
    /// Sets the low four bits from the group booleans. All true gives 0x0F.
    /// </summary>
    private static byte ComputeGroupFlags(Group group)
    {
        byte mask = 0x00;

        if (group.IsDropTarget.Value == BOOL.True)
            mask |= 0x01;
        if (group.IsSnapTarget.Value == BOOL.True)
            mask |= 0x02;
        if (group.IsTextEditTarget.Value == BOOL.True)
            mask |= 0x04;
        if (group.DontMoveChildren.Value == BOOL.True)
            mask |= 0x08;

        return mask;
    }

    /// <summary>
    /// Sets bits 0x01 through 0x20 from six miscellaneous booleans.
    /// </summary>
    private static byte ComputeMiscFlags(Misc misc)
    {
        byte mask = 0x00;

        if (misc.NoObjHandles.Value == BOOL.True)
            mask |= 0x01;
        if (misc.NonPrinting.Value == BOOL.True)
            mask |= 0x02;
        if (misc.NoCtlHandles.Value == BOOL.True)
            mask |= 0x04;
        if (misc.NoAlignBox.Value == BOOL.True)
            mask |= 0x08;
        if (misc.UpdateAlignBox.Value == BOOL.True)
            mask |= 0x10;
        if (misc.HideText.Value == BOOL.True)
            mask |= 0x20;

        return mask;
    }

    /// <summary>
    /// Covers the remaining miscellaneous booleans in the low three bits.
    /// </summary>
    private static byte ComputeMiscSourceFlags(Misc misc)
    {
        byte mask = 0x00;

        if (misc.IsDropSource.Value == BOOL.True)
            mask |= 0x01;
        if (misc.NoLiveDynamics.Value == BOOL.True)
            mask |= 0x02;
        if (misc.LocalizeMerge.Value == BOOL.True)
            mask |= 0x04;

        return mask;
    }

    /// <summary>
    /// Sets the low four bits from the layout booleans.
    /// </summary>
    private static byte ComputeLayoutFlags(Layout layout)
    {
        byte mask = 0x00;

        if (layout.ShapePermeableX.Value == BOOL.True)
            mask |= 0x01;
        if (layout.ShapePermeableY.Value == BOOL.True)
            mask |= 0x02;
        if (layout.ShapePermeablePlace.Value == BOOL.True)
            mask |= 0x04;
        if (layout.Relationships.Value == BOOL.True)
            mask |= 0x08;

        return mask;
    }

    #endregion

    #region type write methods

    /// <summary>
    /// Like WriteMeasure, but converts the date to an OLE Automation number first. The unit byte
    /// goes one position before offset, so offset must be at least 1.
    /// </summary>
    internal static void WriteDateMeasure(byte[] buffer, int offset, MeasureConst unitPrefix, DateTime value, MeasureConst defaultUnit)
    {
        // unit
        if (unitPrefix != MeasureConst.Undefined)
            buffer[offset - 1] = (byte)unitPrefix;
        else
            buffer[offset - 1] = (byte)defaultUnit;

        // value
        byte[] b = BinaryConverter.CreateDoubleBytes(value.ToOADate());
        Array.Copy(b, 0, buffer, offset, b.Length);
    }

    /// <summary>
    /// Writes only the encoded double, with no unit byte.
    /// </summary>
    internal static void WriteDouble(byte[] buffer, int offset, double value)
    {
        byte[] b = BinaryConverter.CreateDoubleBytes(value);
        Array.Copy(b, 0, buffer, offset, b.Length);
    }

    /// <summary>
    /// Writes the unit byte at offset - 1, using defaultUnit when unitPrefix is Undefined, then the
    /// encoded value at offset. Callers therefore place measures after a free byte.
    /// </summary>
    internal static void WriteMeasure(byte[] buffer, int offset, MeasureConst unitPrefix, double value, MeasureConst defaultUnit)
    {
        // unit
        if (unitPrefix != MeasureConst.Undefined)
            buffer[offset - 1] = (byte)unitPrefix;
        else
            buffer[offset - 1] = (byte)defaultUnit;

        // value
        byte[] b = BinaryConverter.CreateDoubleBytes(value);
        Array.Copy(b, 0, buffer, offset, b.Length);
    }

    /// <summary>
    /// Only true writes anything, and it writes 0x01. Any other value leaves the byte as it was,
    /// normally zero in a fresh buffer.
    /// </summary>
    internal static void WriteBool(byte[] buffer, int offset, BOOL value)
    {
        // BOOL
        if (value == BOOL.True)
            buffer[offset] = (byte)0x01;
    }

    /// <summary>
    /// Writes a 4-byte sentinel chosen by comparing the formula text with two string-table entries:
    /// -2 for the first, -4 for the second and -3 otherwise. Ufe.F must be non-null because Equals
    /// is called on it.
    /// </summary>
    internal static void WriteStrValue(byte[] buffer, int offset, StrValue value)
    {
        if (value.Ufe.F.Equals(StringTable.GetString2(-231420791)))
            Array.Copy(BitConverter.GetBytes(-2), 0, buffer, offset, 4);
        else if (value.Ufe.F.Equals(StringTable.GetString2(-231421910)))
            Array.Copy(BitConverter.GetBytes(-4), 0, buffer, offset, 4);
        else
            Array.Copy(BitConverter.GetBytes(-3), 0, buffer, offset, 4);
    }

    /// <summary>
    /// An explicit StringIndex other than -1 takes precedence and is written as is. Otherwise, a
    /// value that IsPlainString accepts gets -3, and the remaining cases use the same -2, -4 or -3
    /// checks as WriteStrValue, applied to Ufev.F.
    /// </summary>
    internal static void WriteStr2Value(byte[] buffer, int offset, Str2Value value)
    {
        if (value.StringIndex != -1)
            Array.Copy(BitConverter.GetBytes(value.StringIndex), 0, buffer, offset, 4);
        else if (IsPlainString(value))
            Array.Copy(BitConverter.GetBytes(-3), 0, buffer, offset, 4);
        else if (value.Ufev.F.Equals(StringTable.GetString2(-231420791)))
            Array.Copy(BitConverter.GetBytes(-2), 0, buffer, offset, 4);
        else if (value.Ufev.F.Equals(StringTable.GetString2(-231421910)))
            Array.Copy(BitConverter.GetBytes(-4), 0, buffer, offset, 4);
        else
            Array.Copy(BitConverter.GetBytes(-3), 0, buffer, offset, 4);
    }
    #endregion
}
