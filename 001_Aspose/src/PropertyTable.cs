/*
 * Stores numbered properties, each a CellRecord3 holding an id, a value kind and a payload, keyed
 * by ushort in a Hashtable, and serializes them into a binary block. Typed getters read payloads
 * back and sometimes convert them on first read: GetColor turns encoded integers into Color values
 * and GetHyperlink turns binary data into a Hyperlink, each writing the converted form back into
 * the record. WriteTo calls ComputeSize before walking the sorted entries, because ComputeSize
 * turns Hyperlink payloads into Binary ones and WriteTo has no Hyperlink case. The owner, a
 * ShapeDrawing or FillFormat, supplies the workbook palette for indexed colors and a secondary
 * table that carries a hyperlink's screen tip between writing and reading.
 */
using Aspose.Cells;
using Aspose.Cells.Drawing;
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;

internal sealed class PropertyTable
{
    /// <summary>
    /// Maps a boxed ushort id to its CellRecord3. Keys must be boxed as ushort, since a boxed int
    /// with the same value does not compare equal; every accessor here takes ushort for that
    /// reason.
    /// </summary>
    private Hashtable properties;

    [FieldFlag]
    internal object owner;

    internal PropertyTable(object owner)
    {
        this.owner = owner;
        this.properties = new Hashtable();
    }

    internal void Clear()
    {
        this.properties.Clear();
    }

    internal bool Contains(ushort id)
    {
        return this.properties.ContainsKey(id);
    }

    /// <summary>
    /// Removes every id from first to last inclusive. Ids absent from the table are ignored, and
    /// when first is greater than last nothing is removed.
    /// </summary>
    internal void RemoveRange(ushort first, ushort last)
    {
        for (ushort i = first; i <= last; i = (ushort)(i + 1))
        {
            this.properties.Remove(i);
        }
    }

    internal void Remove(ushort id)
    {
        this.properties.Remove(id);
    }

    /// <summary>
    /// Also removes the id with bit 0x4000 cleared (mask 0xBFFF), so 0xc382 removes both 0xc382 and
    /// 0x8382. GetBinary looks up the same cleared form when the full id is missing.
    /// </summary>
    internal void RemoveWithAlias(ushort id)
    {
        this.properties.Remove(id);
        this.properties.Remove((ushort)(id & 49151));
    }

    /// <summary>
    /// Replaces this table with a copy of source. Hyperlink payloads are rebuilt through
    /// Hyperlink.CopyFrom and Binary byte arrays are cloned, so in-place changes to those payloads
    /// in one table are not seen in the other. Other payloads go to the new record unchanged.
    /// </summary>
    internal void CopyFrom(PropertyTable source)
    {
        this.properties = new Hashtable();
        IEnumerator enumerator = source.properties.Values.GetEnumerator();
        while (enumerator.MoveNext())
        {
            CellRecord3 record = (CellRecord3)enumerator.Current;
            object payload = record.GetPayload();
            ColorSpace kind = record.GetOwner();
            switch (kind)
            {
                case ColorSpace.Hyperlink:
                    Hyperlink hyperlink = new Hyperlink();
                    hyperlink.CopyFrom((Hyperlink)payload, null);
                    payload = hyperlink;
                    break;
                case ColorSpace.Binary:
                    payload = (byte[])((byte[])payload).Clone();
                    break;
                default:
                    break;
            }
            // The new record keeps the source's id and kind, and its id also serves as the
            // Hashtable key.
            CellRecord3 copy = new CellRecord3(record.GetFlags(), record.GetOwner(), payload);
            this.properties.Add(copy.GetFlags(), copy);
        }
    }

    internal int Count()
    {
        return this.properties.Count;
    }

    /// <summary>
    /// Returns a new list of the records ordered by RecordComparer. WriteTo emits both the entries
    /// and their data in this order.
    /// </summary>
    internal ArrayList GetSorted()
    {
        ArrayList list = new ArrayList();
        foreach (CellRecord3 record in this.properties.Values)
        {
            list.Add(record);
        }
        list.Sort(new RecordComparer());
        return list;
    }

    /// <summary>
    /// Counts only the records whose kind is ColorSpace.Complex.
    /// </summary>
    internal int CountBinaryEntries()
    {
        int count = 0;
        foreach (object value in this.properties.Values)
        {
            if (((CellRecord3)value).GetOwner() == ColorSpace.Complex)
            {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Returns the size of the body that WriteTo writes after its 8-byte header: 6 bytes per entry
    /// plus variable-length data for each record whose IsFlagSet returns true. For example, two
    /// entries where one is the string "ab" give 2*6 + (2*2+2) = 18. As a side effect, each
    /// Hyperlink payload is replaced by its Binary encoding. For a ShapeDrawing owner, the
    /// non-empty screen tip of the last hyperlink visited is stored in the shape's secondary table
    /// under 0xc38d.
    /// </summary>
    internal int ComputeSize()
    {
        Hyperlink hyperlink = null;
        int size = this.properties.Count * 6;
        foreach (CellRecord3 record in this.properties.Values)
        {
            if (record.IsFlagSet())
            {
                ColorSpace kind = record.GetOwner();
                switch (kind)
                {
                    case ColorSpace.Complex:
                        size += ((byte[])record.GetPayload()).Length;
                        break;
                    case ColorSpace.Binary:
                        size += ((byte[])record.GetPayload()).Length;
                        break;
                    case ColorSpace.String:
                        {
                            string text = (string)record.GetPayload();
                            // UTF-16 takes two bytes per character, plus the two extra bytes that
                            // WriteTo reserves after the text; "ab" counts 6.
                            size += (text.Length * 2) + 2;
                            break;
                        }
                    case ColorSpace.Hyperlink:
                        {
                            hyperlink = (Hyperlink)record.GetPayload();
                            // Encodes the hyperlink as a record and keeps its data without the
                            // first 8 bytes. GetHyperlink puts 8 bytes back in front before
                            // parsing it again.
                            HyperlinkRecord hyperlinkRecord = new HyperlinkRecord(hyperlink.Area, string.Empty, hyperlink.Address, hyperlink);
                            int length = hyperlinkRecord.GetLength() - 8;
                            byte[] dst = new byte[length];
                            Array.Copy(hyperlinkRecord.GetData(), 8, dst, 0, length);
                            record.SetPayload(dst);
                            // Switching the kind to Binary lets WriteTo write these bytes.
                            // GetHyperlink converts the record back on its next read.
                            record.SetOwner(ColorSpace.Binary);
                            size += length;
                            break;
                        }
                    default:
                        break;
                }
            }
        }
        // Only the last Hyperlink record visited in the loop is considered here.
        if ((this.owner is ShapeDrawing) && (hyperlink != null))
        {
            string screenTip = hyperlink.ScreenTip;
            if (!string.IsNullOrEmpty(screenTip))
            {
                ShapeDrawing shape = (ShapeDrawing)this.owner;
                shape.GetOrCreateSecondaryProperties().Set(0xc38d, ColorSpace.String, screenTip);
            }
        }
        return size;
    }

    /// <summary>
    /// Returns null when the id is absent, which each getter below checks before reading the
    /// payload.
    /// </summary>
    internal CellRecord3 this[ushort id]
    {
        get
        {
            return (CellRecord3)this.properties[id];
        }
    }

    /// <summary>
    /// Ignores the top two bits of the id (mask 0x3fff), so 0xc145 and 0x0145 both match the listed
    /// option 0x145. A zero value always returns false, whatever the id.
    /// </summary>
    internal static bool IsSpecialOptionId(ushort id, int value)
    {
        if (value == 0)
        {
            return false;
        }
        int optionId = id & 0x3fff;
        if ((((optionId == 0x145) || (optionId == 0x146)) || ((optionId == 0x151) || (optionId == 0x155))) || ((optionId == 0x156) || (optionId == 0x157)))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Stores value under id with the given kind, or removes the id when value is null. An existing
    /// record is updated in place, so references to it held elsewhere see the new kind and payload.
    /// </summary>
    internal void Set(ushort id, ColorSpace kind, object value)
    {
        if (value == null)
        {
            this.Remove(id);
        }
        else
        {
            // A boxed uint cannot be unboxed as int, so Integer values are stored as int for the
            // (int) unboxing in GetInt, GetFlag and GetFloat; 0xFFFFFFFFu becomes -1.
            if ((kind == ColorSpace.Integer) && (value is uint))
            {
                value = (int)((uint)value);
            }
            CellRecord3 record = this[id];
            if (record != null)
            {
                record.SetOwner(kind);
                record.SetPayload(value);
            }
            else
            {
                this.properties.Add(id, new CellRecord3(id, kind, value));
            }
        }
    }

    /// <summary>
    /// Returns the hyperlink stored under 0xc382, decoding it on first access while the record
    /// still holds Binary data. Returns null when the id is missing or the kind is neither Binary
    /// nor Hyperlink.
    /// </summary>
    internal Hyperlink GetHyperlink()
    {
        CellRecord3 record = this[0xc382];
        if (record == null)
        {
            return null;
        }
        if (record.GetOwner() == ColorSpace.Binary)
        {
            HyperlinkCollection hyperlinks;
            byte[] data = (byte[])record.GetPayload();
            hyperlinks = new HyperlinkCollection(null);
            // Restores the 8 leading bytes that ComputeSize strips, giving the layout
            // ReadHyperlinks expects. The new array starts zeroed, so those 8 bytes stay zero.
            byte[] dataRef = new byte[data.Length + 8];
            Buffer.BlockCopy(data, 0, dataRef, 8, data.Length);
            SheetRecordLoader2.ReadHyperlinks(hyperlinks, dataRef);
            // The record now holds the decoded Hyperlink, so later calls return the same object
            // without parsing again.
            record.SetOwner(ColorSpace.Hyperlink);
            record.SetPayload(hyperlinks[0]);
            // Moves a screen tip saved under 0xc38d in the shape's secondary table back onto the
            // hyperlink and removes it there, reversing what ComputeSize stored.
            if (((this.owner != null) && (this.owner is ShapeDrawing)) && ((((ShapeDrawing)this.owner).GetSecondaryProperties() != null) && !string.IsNullOrEmpty(((ShapeDrawing)this.owner).GetOrCreateSecondaryProperties().GetString(0xc38d))))
            {
                hyperlinks[0].ScreenTip = ((ShapeDrawing)this.owner).GetOrCreateSecondaryProperties().GetString(0xc38d);
                ((ShapeDrawing)this.owner).GetOrCreateSecondaryProperties().Remove(0xc38d);
            }
            return hyperlinks[0];
        }
        if (record.GetOwner() == ColorSpace.Hyperlink)
        {
            return (Hyperlink)record.GetPayload();
        }
        return null;
    }

    /// <summary>
    /// Returns the Binary payload for id, or null when the record has another kind. When id is
    /// missing, the id with bit 0x4000 cleared is tried instead, and its data is returned only if
    /// ExtractEmbeddedPackage accepts it.
    /// </summary>
    internal byte[] GetBinary(ushort id)
    {
        CellRecord3 record = this[id];
        if (record == null)
        {
            record = this[(ushort)(id & 49151)];
            return this.ExtractEmbeddedPackage(record);
        }
        if (record.GetOwner() == ColorSpace.Binary)
        {
            return (byte[])record.GetPayload();
        }
        return null;
    }

    /// <summary>
    /// Tries 0xc186 first and then 0x8186, the same id with bit 0x4000 cleared. Returns null if
    /// neither exists or the record found is not Binary.
    /// </summary>
    internal byte[] GetImageData()
    {
        CellRecord3 record = this[0xc186];
        if (record == null)
        {
            record = this[0x8186];
            if (record == null)
            {
                return null;
            }
        }
        if (record.GetOwner() == ColorSpace.Binary)
        {
            return (byte[])record.GetPayload();
        }
        return null;
    }

    /// <summary>
    /// A missing id yields an empty string, while a record of any kind other than String or Binary
    /// yields null, so callers must handle both results.
    /// </summary>
    internal string GetString(ushort id)
    {
        CellRecord3 record = this[id];
        if (record == null)
        {
            return string.Empty;
        }
        ColorSpace kind = record.GetOwner();
        switch (kind)
        {
            case ColorSpace.String:
                return (string)record.GetPayload();
            case ColorSpace.Binary:
                {
                    byte[] buffer = (byte[])record.GetPayload();
                    // Binary text is decoded as UTF-16 without its final two bytes, matching the
                    // two extra bytes that ComputeSize and WriteTo count for strings.
                    return Encoding.Unicode.GetString(buffer, 0, buffer.Length - 2);
                }
            default:
                return null;
        }
    }

    /// <summary>
    /// A Color payload, as cached by GetColor, is returned as its RGB value without alpha; opaque
    /// red gives 0xFF0000. Any other payload must be a boxed int.
    /// </summary>
    internal int GetInt(ushort id, int defaultValue)
    {
        CellRecord3 record = this[id];
        if (record == null)
        {
            return defaultValue;
        }
        object value = record.GetPayload();
        if (value is Color)
        {
            return (((Color)value).ToArgb() & 0xffffff);
        }
        return (int)record.GetPayload();
    }

    /// <summary>
    /// The payload must be a boxed long, since unboxing requires the exact type.
    /// </summary>
    internal long GetLong(ushort id, long defaultValue)
    {
        CellRecord3 record = this[id];
        if (record == null)
        {
            return defaultValue;
        }
        return (long)record.GetPayload();
    }

    /// <summary>
    /// Reads one bit of a flag word whose high 16 bits mark which low bits were set explicitly. If
    /// the marker bit (bit + 16) is clear, defaultValue is returned even when the low bit is set.
    /// For bit 2, 0x00040004 reads true, 0x00040000 reads false and 0x00000004 reads the default.
    /// </summary>
    internal bool GetFlag(ushort id, int bit, bool defaultValue)
    {
        CellRecord3 record = this[id];
        if (record == null)
        {
            return defaultValue;
        }
        uint value = (uint)((int)record.GetPayload());
        int mask = 1 << bit;
        if (((value >> 16) & mask) == 0)
        {
            return defaultValue;
        }
        return ((value & mask) != 0);
    }

    /// <summary>
    /// Writes one bit of the flag word described at GetFlag, first creating an Integer record
    /// holding 0 if the id is missing. The marker and value bits are cleared, then the marker is
    /// always set and the value bit only for true. For bit 2, true yields 0x40004 and false yields
    /// 0x40000, and other bits are left untouched.
    /// </summary>
    internal void SetFlag(ushort id, int bit, bool value)
    {
        uint mask = (uint)(1 << bit);
        CellRecord3 record = this[id];
        if (record == null)
        {
            record = new CellRecord3(id, ColorSpace.Integer, 0);
            this.properties.Add(id, record);
        }
        uint flags = (uint)((int)record.GetPayload());
        uint usedMask = mask << 0x10;
        flags &= ~(usedMask + mask);
        flags |= value ? (usedMask + mask) : (mask << 0x10);
        record.SetPayload((int)flags);
    }

    /// <summary>
    /// Decodes a 16.16 fixed-point payload as FromFixed does: the high 16 bits are the signed whole
    /// part and the low 16 bits the fraction in 1/65536 steps, so 0x18000 reads 1.5.
    /// </summary>
    internal float GetFloat(ushort id, float defaultValue)
    {
        CellRecord3 record = this[id];
        if (record == null)
        {
            return defaultValue;
        }
        int value = (int)record.GetPayload();
        return (((float)(value >> 0x10)) + (((float)(value & 0xffff)) / 65536f));
    }

    internal void SetFloat(ushort id, float value)
    {
        // Encodes the value as 16.16 fixed point, the same way ToFixed does, and stores it as
        // Integer so GetFloat can unbox it.
        int whole = (int)value;
        int fixedValue = (whole << 0x10) + ((int)((value - whole) * 65536f));
        this.Set(id, ColorSpace.Integer, fixedValue);
    }

    /// <summary>
    /// Truncates toward zero for the whole part and adds the remaining fraction scaled by 65536. So
    /// 1.5 gives 65536 + 32768 = 98304, and -1.5 gives -65536 - 32768 = -98304, which FromFixed
    /// reads back as -2 + 0.5. Fractions finer than 1/65536 are dropped.
    /// </summary>
    internal static int ToFixed(float value)
    {
        int whole = (int)value;
        return ((whole << 0x10) + ((int)((value - whole) * 65536f)));
    }

    /// <summary>
    /// The arithmetic shift keeps the sign of the whole part, while the fraction is always added as
    /// non-negative. So -98304 (0xFFFE8000) gives -2 + 32768/65536 = -1.5.
    /// </summary>
    internal static float FromFixed(int value)
    {
        return (((float)(value >> 0x10)) + (((float)(value & 0xffff)) / 65536f));
    }

    /// <summary>
    /// Reaches the workbook's worksheets through the owner for palette lookups. Returns null when
    /// the owner is neither type, which makes indexed colors in GetColor fall back to the default.
    /// </summary>
    internal WorksheetCollection GetWorksheets()
    {
        if (this.owner is ShapeDrawing)
        {
            return ((ShapeDrawing)this.owner).GetAnchor().GetWorksheets();
        }
        if (this.owner is FillFormat)
        {
            return ((FillFormat)this.owner).Owner.Workbook.Worksheets;
        }
        return null;
    }

    /// <summary>
    /// Decodes the color stored under id, using its top byte as a selector. Selectors 0, 2 and 4
    /// hold the color directly with red in the lowest byte, so 0x000000FF is pure red. Selectors 1
    /// and 8 hold a palette index in the low 24 bits, resolved through the owner's workbook. 0x10
    /// and any other selector return defaultColor. A decoded color replaces the integer payload and
    /// the kind becomes Color, so later reads return it directly.
    /// </summary>
    internal Color GetColor(ushort id, Color defaultColor)
    {
        CellRecord3 record = this[id];
        if (record == null)
        {
            return defaultColor;
        }
        if (record.GetOwner() == ColorSpace.Color)
        {
            return (Color)record.GetPayload();
        }
        int value = (int)record.GetPayload();
        Color color = defaultColor;
        switch ((value >> 0x18) & 0xff)
        {
            case 0:
            case 2:
            case 4:
                {
                    color = Color.FromArgb(value & 0xff, (value >> 8) & 0xff, (value >> 16) & 0xff);
                    record.SetPayload(color);
                    record.SetOwner(ColorSpace.Color);
                    return color;
                }
            case 1:
            case 8:
                {
                    WorksheetCollection worksheets = this.GetWorksheets();
                    // Without worksheets, or when the palette gives an empty color for the index,
                    // the record keeps its integer form and defaultColor is returned.
                    if (worksheets == null)
                    {
                        return defaultColor;
                    }
                    color = worksheets.GetPalette().GetColorByIndex(value & 0xffffff);
                    if (color.IsEmpty)
                    {
                        return defaultColor;
                    }
                    record.SetPayload(color);
                    record.SetOwner(ColorSpace.Color);
                    return color;
                }
            case 0x10:
                {
                    return defaultColor;
                }
        }
        return defaultColor;
    }

    /// <summary>
    /// Returns true when the id is missing, when a cached Color is empty by
    /// ColorHelper2.IsEmptyColor, when a selector 1 or 8 value has an index of 0x40 or more, or
    /// when the selector is 0x10. Other selectors, including the direct ones 0, 2 and 4, return
    /// false.
    /// </summary>
    internal bool IsLightColor(ushort id)
    {
        CellRecord3 record = this[id];
        if (record == null)
        {
            return true;
        }
        if (record.GetOwner() == ColorSpace.Color)
        {
            return ColorHelper2.IsEmptyColor((Color)record.GetPayload());
        }
        int value = (int)record.GetPayload();
        switch ((value >> 0x18) & 0xff)
        {
            case 1:
            case 8:
                return ((value & 0xffffff) >= 0x40);

            case 0x10:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Writes the table into buffer at offset as an 8-byte header, then 6-byte entries in GetSorted
    /// order, then their variable-length data. Returns the total bytes written, ComputeSize plus 8,
    /// and buffer must have room for that many bytes from offset.
    /// </summary>
    internal int WriteTo(Shape shape, byte[] buffer, int offset, bool isSecondary)
    {
        // The first header word packs 3 into the low four bits and the entry count above them, so
        // 5 entries give 0x53.
        Array.Copy(BitConverter.GetBytes((ushort)(3 | this.Count() << 4)), 0, buffer, offset, 2);
        if (isSecondary)
        {
            // The two type bytes differ between a secondary and a primary table.
            buffer[offset + 2] = 0x22;
            buffer[offset + 3] = 0xf1;
        }
        else
        {
            buffer[offset + 2] = 11;
            buffer[offset + 3] = 240;
        }
        // ComputeSize has to run before GetSorted and the loop. It turns Hyperlink payloads into
        // the Binary form the switch below handles, and it may add the screen tip entry to the
        // shape's secondary table.
        int size = this.ComputeSize();
        Array.Copy(BitConverter.GetBytes(size), 0, buffer, offset + 4, 4);
        offset += 8;
        ArrayList list = this.GetSorted();
        // Variable data starts right after the last fixed entry, and each entry's data is placed
        // in the same order as the entries.
        int dataOffset = offset + (list.Count * 6);
        foreach (CellRecord3 record in list)
        {
            // Each entry is the 2-byte id followed by a 4-byte value at offset + 2 through offset
            // + 5.
            Array.Copy(BitConverter.GetBytes(record.GetFlags()), 0, buffer, offset, 2);
            switch (record.GetOwner())
            {
                case ColorSpace.Color:
                    {
                        Color color = (Color)record.GetPayload();
                        // An empty color is written with selector 8 in the top byte. For id 0x1c0
                        // it also gets index 0x40, which IsLightColor reports as true.
                        if (ColorHelper2.IsEmptyColor(color))
                        {
                            if (record.GetFlags() == 0x1c0)
                            {
                                buffer[offset + 2] = 0x40;
                            }
                            buffer[offset + 5] = 8;
                        }
                        else
                        {
                            // Puts red, green and blue in the three low bytes, the layout GetColor
                            // decodes for selector 0.
                            buffer[offset + 2] = color.R;
                            buffer[offset + 3] = color.G;
                            buffer[offset + 4] = color.B;
                        }
                        break;
                    }
                case ColorSpace.Integer:
                    {
                        // Id 4 is read as a 16.16 rotation and adjusted for flipping before
                        // writing; every other Integer value is written as it is.
                        if (record.GetFlags() != 4)
                        {
                            ValueConverter.WriteInt32(buffer, offset + 2, ValueConverter.ObjectToInt32(record.GetPayload()));
                        }
                        else
                        {
                            double rotation = FromFixed((int)record.GetPayload());
                            // When exactly one axis is flipped, the angle is mirrored and kept
                            // non-negative: 30 becomes -30 and then 330.
                            if ((shape != null) && (shape.IsFlippedHorizontally ^ shape.IsFlippedVertically))
                            {
                                rotation = -rotation;
                                if (rotation < 0.0)
                                {
                                    rotation += 360.0;
                                }
                            }
                            int fixedRotation = ToFixed((float)rotation);
                            ValueConverter.WriteInt32(buffer, offset + 2, fixedRotation);
                        }
                        break;
                    }
                case ColorSpace.Binary:
                    {
                        byte[] src = (byte[])record.GetPayload();
                        // The value field holds the data length, and the bytes go to the data
                        // area.
                        Array.Copy(BitConverter.GetBytes(src.Length), 0, buffer, offset + 2, 4);
                        Array.Copy(src, 0, buffer, dataOffset, src.Length);
                        dataOffset += src.Length;
                        break;
                    }
                case ColorSpace.String:
                    {
                        byte[] bytes = Encoding.Unicode.GetBytes((string)record.GetPayload());
                        // The length field counts two bytes beyond the UTF-16 text, and dataOffset
                        // skips those two bytes without writing them, matching the +2 in
                        // ComputeSize.
                        Array.Copy(BitConverter.GetBytes(bytes.Length + 2), 0, buffer, offset + 2, 4);
                        Array.Copy(bytes, 0, buffer, dataOffset, bytes.Length);
                        dataOffset += bytes.Length + 2;
                        break;
                    }
                case ColorSpace.Complex:
                    {
                        byte[] complexData = (byte[])record.GetPayload();
                        // A six-byte Complex payload under 0xc145 puts 6 in the low byte of its
                        // value field; otherwise the field holds the payload length minus 6. The
                        // full payload is copied in either case, as ComputeSize counts it.
                        if ((record.GetFlags() == 0xc145) && (complexData.Length == 6))
                        {
                            buffer[offset + 2] = 6;
                        }
                        else
                        {
                            int length = complexData.Length - 6;
                            Array.Copy(BitConverter.GetBytes(length), 0, buffer, offset + 2, 4);
                        }
                        Array.Copy(complexData, 0, buffer, dataOffset, complexData.Length);
                        dataOffset += complexData.Length;
                        break;
                    }
                default:
                    break;
            }
            offset += 6;
        }
        return (size + 8);
    }

    /// <summary>
    /// Returns the data of a Binary record only if it opens as a zip archive containing the
    /// looked-up entry and that entry's UTF-8 text contains a second looked-up string. A null
    /// record, another kind, a missing entry, text without the string, or any exception while
    /// opening or reading gives null.
    /// </summary>
    [BoolFlag(false)]
    internal byte[] ExtractEmbeddedPackage(CellRecord3 record)
    {
        if ((record != null) && (record.GetOwner() == ColorSpace.Binary))
        {
            try
            {
                byte[] data = (byte[])record.GetPayload();
                ZipArchive archive = ZipArchive.Open(new MemoryStream(data));
                ArchiveEntry entry = archive.GetEntry(StringTable.Get(-301285336));
                if ((entry != null) && (new StreamReader(archive.OpenEntryStream(entry), Encoding.UTF8).ReadToEnd().IndexOf(StringTable.Get(-301285359)) > -1))
                {
                    return data;
                }
            }
            catch (Exception)
            {
            }
        }
        return null;
    }
}
