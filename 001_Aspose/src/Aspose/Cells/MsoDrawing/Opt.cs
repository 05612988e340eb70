/*
 * Keeps a table of shape properties keyed by 16-bit id, reads them back as typed values, and
 * writes them out as one binary block. Values are stored loosely and converted lazily: packed
 * color numbers become Color objects in GetColor, and hyperlink bytes become Hyperlink objects in
 * HLink, with each conversion cached in the ShapeProperty itself. Writing goes through SetOptData,
 * which reads Length first. Length turns hyperlinks back into byte arrays and pushes any screen
 * tip into the parent SpContainer's TertiaryOPT, which HLink later pulls back out and removes. The
 * parent, an SpContainer or a FillFormat, supplies the worksheet collection whose palette resolves
 * indexed colors.
 */
using System;
using System.Collections;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Record;
using Aspose.Cells.Xls;
using Aspose.Cells.Drawing;

namespace Aspose.Cells.MsoDrawing
{
    internal class Opt
    {
        /// <summary>
        /// Maps each id, boxed as ushort, to its ShapeProperty. Lookups must pass a ushort, because
        /// a boxed int with the same value is not an equal key in a Hashtable.
        /// </summary>
        Hashtable m_opts;

        /// <summary>
        /// Owner of this table; its runtime type decides where Sheets finds the worksheet
        /// collection and whether screen tips are moved to and from an SpContainer's TertiaryOPT.
        /// </summary>
        [CXXRawPointerMember]
        internal object parent;

        internal Opt(object parent)
        {
            this.parent = parent;
            m_opts = new Hashtable();
        }
        internal void Clear()
        {
            m_opts.Clear();
        }
        internal bool Contains(ushort shapeId)
        {
            return m_opts.ContainsKey(shapeId);
        }
        /// <summary>
        /// Removes every id from startId through endId, both ends included; ids with no entry are
        /// skipped, since Hashtable.Remove ignores missing keys.
        /// </summary>
        internal void Remove(ushort startId, ushort endId)
        {
            for (ushort i = startId; i <= endId; i++)
            {
                m_opts.Remove(i);
            }
        }
        internal void Remove(ushort properId)
        {
            m_opts.Remove(properId);
        }
        /// <summary>
        /// Removes the id as given and the same id with bit 0x4000 cleared, so both forms go; for
        /// example 0xC145 also removes 0x8145.
        /// </summary>
        internal void RemoveArray(ushort properId)
        {
            m_opts.Remove(properId);
            m_opts.Remove((ushort)((int)properId & 0XBFFF));
        }
        /// <summary>
        /// Replaces this table with a copy of source. Hyperlink and ByteArray values get new
        /// objects; every other value, including IMsoArray byte arrays, is placed in the new
        /// ShapeProperty as the same object reference.
        /// </summary>
        internal void Copy(Opt source)
        {
            m_opts = new Hashtable();
            IEnumerator etor = source.m_opts.Values.GetEnumerator();
            while (etor.MoveNext())
            {
                ShapeProperty property = (ShapeProperty)etor.Current;
                object value = property.PropertyValue;
                switch (property.ValueType)
                {
                    case ShapePropertyValueType.Hyperlink:
                        Hyperlink link = new Hyperlink();
                        link.Copy((Hyperlink)value, null);
                        value = link;
                        break;
                    case ShapePropertyValueType.ByteArray:
                        value = ((byte[])value).Clone();
                        break;
                }
                ShapeProperty cache = new ShapeProperty(property.Id, property.ValueType, value);
                m_opts.Add(cache.Id, cache);
            }
        }
        internal int Count
        {
            get 
            {
                return m_opts.Count;
            }
        }
        /// <summary>
        /// Builds a fresh list of all properties on each call, ordered by CptrShapeProperty;
        /// SetOptData writes its entries in this order.
        /// </summary>
        internal ArrayList SortList
        {
            get
            {
                ArrayList list = new ArrayList();
                foreach (ShapeProperty property in m_opts.Values)
                {
                    list.Add(property);
                }
                list.Sort(new CptrShapeProperty());
                return list;
            }
        }
        /// <summary>
        /// Counts the properties whose value type is IMsoArray.
        /// </summary>
        internal int IMsoCount
        {
            get
            {
                int count = 0;
                foreach (ShapeProperty property in m_opts.Values)
                {
                    if (property.ValueType == ShapePropertyValueType.IMsoArray)
                    {
                        count++;
                    }
                }
                return count;
            }
        }
        /// <summary>
        /// Size in bytes of the block body: 6 per property for the fixed entry, plus payload bytes
        /// for each property whose IsComplex flag is set. Reading it has side effects: hyperlink
        /// values are converted in place to byte arrays, and a screen tip may be added to the
        /// parent's TertiaryOPT. Example: one plain number and one complex string "ab" give 2 * 6 +
        /// (2 * 2 + 2) = 18.
        /// </summary>
        internal int Length
        {
            get 
            {
                // Holds the last hyperlink met in the loop, which the screen-tip step after the
                // loop uses.
                Hyperlink hyper = null;
                int length = m_opts.Count * 6;
                foreach (ShapeProperty property in m_opts.Values)
                {
                    if (property.IsComplex)
                    {
                        switch (property.ValueType)
                        {
                            case ShapePropertyValueType.IMsoArray:
                            case ShapePropertyValueType.ByteArray:
                                length += ((byte[])property.PropertyValue).Length;
                                break;
                            case ShapePropertyValueType.String:
                                string val = (string)property.PropertyValue;
                                // UTF-16 takes two bytes per char, plus two for the terminator
                                // slot that SetOptData leaves after the text.
                                length += val.Length * 2 + 2;
                                break;
                            case  ShapePropertyValueType.Hyperlink:
                                hyper = (Hyperlink)property.PropertyValue;
                                // Serializes the hyperlink as a record and keeps its data without
                                // the first 8 bytes; HLink puts 8 bytes back in front before
                                // parsing, so the two must stay in step.
                                HLinkRecord link = new HLinkRecord(hyper.Area, "", hyper.Address, hyper);
                                int linkLen = link.Length - 8;
                                byte[] data = new byte[linkLen];
                                Array.Copy(link.Data, 8, data, 0, linkLen);
                                // Storing the bytes and switching the type lets SetOptData write
                                // the value through its ByteArray case, as its switch has no
                                // Hyperlink case.
                                property.PropertyValue = data;
                                property.ValueType = ShapePropertyValueType.ByteArray;
                                length += linkLen;
                                break;
                        }
                    }
                }
                //if hyperlink has screentip, we must write tooltip to SpContainer's tertiaryopt
                if (parent is SpContainer && hyper != null && !string.IsNullOrEmpty(hyper.ScreenTip))
                {
                    ((SpContainer)parent).TertiaryOPT.AddShapeProperty(0XC38D, ShapePropertyValueType.String, hyper.ScreenTip);
                }
                return length;
            }
        }
        /// <summary>
        /// Returns null when no property has this id, since the Hashtable indexer gives null for a
        /// missing key.
        /// </summary>
        internal ShapeProperty this[ushort propertyId]
        {
            get
            {
                return (ShapeProperty)m_opts[propertyId];
            }
        }
        /// <summary>
        /// Masks off the top two bits before comparing, so an id matches with or without them; for
        /// example 0xC145 &amp; 0x3FFF = 0x145 = 325, which is in the list. A zero length always
        /// gives false.
        /// </summary>
        internal static bool IsImageArray(ushort propertyId, int length)
        {
            if (length == 0)
            {
                return false;
            }
            int type = 0;
            switch (type = propertyId & 0X3FFF)
            {
                case 325:
                case 326:
                case 337:
                case 341:
                case 342:
                case 343:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Inserts or updates a property. A null value deletes the id instead. An existing
        /// ShapeProperty is updated in place, so references already handed out see the new value.
        /// </summary>
        internal void AddShapeProperty(ushort propertyId, ShapePropertyValueType type, object value)
        {
            if (value == null)
            {
                Remove(propertyId);
                return;
            }
            // Numbers are kept as boxed int because the getters unbox with (int); a boxed uint
            // would throw InvalidCastException there. The cast keeps the bits, so 0xFFFFFFFF
            // becomes -1.
            if (type == ShapePropertyValueType.Number && value is uint)
            {
                value = (int)(uint)value;
            }
            ShapeProperty property = this[propertyId];
            if (property != null)
            {
                property.ValueType = type;
                property.PropertyValue = value;
            }
            else
                m_opts.Add(propertyId, new ShapeProperty(propertyId, type, value));
        }
        /// <summary>
        /// Returns the hyperlink stored under 0XC382, decoding it on the first read while it is
        /// still in byte form and caching the decoded object in the property, so later reads return
        /// the same Hyperlink.
        /// </summary>
        internal Hyperlink HLink
        {
            get
            {
                ShapeProperty prop = this[0XC382];
                if (prop == null)
                {
                    return null;
                }
                else if (prop.ValueType == ShapePropertyValueType.ByteArray)
                {
                    byte[] data = (byte[])prop.PropertyValue;
                    HyperlinkCollection col = new HyperlinkCollection(null);
                    // The reader expects the 8 bytes that Length stripped, so the data is placed
                    // behind 8 zero bytes before parsing.
                    byte[] buffer = new byte[data.Length + 8];
                    System.Buffer.BlockCopy(data, 0, buffer, 8, data.Length);
                    XlsWorkbookReader.ReadLink(col, buffer);
                    prop.ValueType = ShapePropertyValueType.Hyperlink;
                    prop.PropertyValue = col[0];
                    // The screen tip that Length wrote into the container's TertiaryOPT under
                    // 0XC38D is moved back onto the hyperlink and removed from there, so it is
                    // held only by the hyperlink.
                    if (parent != null && parent is SpContainer)
                    {
                        SpContainer container = (SpContainer)parent;
                        // TertiaryOPT is read only when GetInternalTertiaryOPT returns an object.
                        if (container.GetInternalTertiaryOPT() != null)
                        {
                            string ScreenTip = container.TertiaryOPT.GetStringValue(0XC38D);
                            if (!string.IsNullOrEmpty(ScreenTip))
                            {
                                col[0].ScreenTip = ScreenTip;
                                container.TertiaryOPT.Remove(0XC38D);
                            }
                        }
                    }
                    return col[0];
                }
                else if (prop.ValueType == ShapePropertyValueType.Hyperlink)
                {
                    return (Hyperlink)prop.PropertyValue;
                }
                return null;
            }
        }
        /// <summary>
        /// Gives null both when the id is missing and when its value is not a ByteArray; IMsoArray
        /// values also give null.
        /// </summary>
        internal byte[] GetByteArrayValue(ushort propertyId)
        {
            ShapeProperty prop = this[propertyId];
            if (prop == null)
            {
                return null;
            }
            else if (prop.ValueType == ShapePropertyValueType.ByteArray)
            {
                return (byte[])prop.PropertyValue;
            }
            return null;
        }
        /// <summary>
        /// Looks up 0XC186 first and falls back to 0x8186, the same id with bit 0x4000 cleared;
        /// only a ByteArray value is returned.
        /// </summary>
        internal byte[] GetBlipValue()
        {
            ShapeProperty prop = this[0XC186];
            if (prop == null)
            {
                prop = this[0x8186];
                if (prop == null)
                {
                    return null;
                }
            }
            if (prop.ValueType == ShapePropertyValueType.ByteArray)
            {
                return (byte[])prop.PropertyValue;
            }
            return null;
        }
        /// <summary>
        /// Returns "" for a missing id but null for a value that is neither string nor byte array.
        /// Byte arrays are read as UTF-16 without their final two bytes, the terminator slot
        /// SetOptData leaves after each string.
        /// </summary>
        internal string GetStringValue(ushort propertyId)
        {
            ShapeProperty prop = this[propertyId];
            if (prop == null)
            {
                return "";
            }
            switch (prop.ValueType)
            {
                case ShapePropertyValueType.String:
                    return (string)prop.PropertyValue;
                case ShapePropertyValueType.ByteArray:
                    byte[] buffer = (byte[])prop.PropertyValue;
                    return System.Text.Encoding.Unicode.GetString(buffer, 0, buffer.Length - 2);
            }
            return null;
        }
        /// <summary>
        /// Color values are reduced to their RGB part: ToArgb packs alpha, red, green and blue from
        /// high byte to low, and the mask drops alpha, so red 0x12, green 0x34, blue 0x56 gives
        /// 0x123456. Any other value must be a boxed int or the unboxing throws.
        /// </summary>
        internal int GetIntValue(ushort propertyId, int defaultValue)
        {
            ShapeProperty prop = this[propertyId];
            if (prop == null)
            {
                return defaultValue;
            }
            object val = prop.PropertyValue;
            if (val is System.Drawing.Color)
            {
                return ((System.Drawing.Color)val).ToArgb() & 0xFFFFFF;
            }
            return (int)prop.PropertyValue;
        }
        /// <summary>
        /// Flags are packed in one number: bit offset + 16 says whether the flag is set at all, and
        /// bit offset holds its value. If the upper bit is clear, the default is returned. Example
        /// with offset 3: 0x00080008 gives true, 0x00080000 gives false, 0x00000008 gives the
        /// default.
        /// </summary>
        internal bool GetBooleanValue(ushort propertyId, int offset, bool defaultValue)
        {
            ShapeProperty prop = this[propertyId];
            if (prop == null)
            {
                return defaultValue;
            }
            uint val = (uint)(int)prop.PropertyValue;
            int mask = 1 << offset;
            if ((val >> 16 & mask) == 0)
            {
                return defaultValue;
            }
            return ((val & mask) != 0);
        }
        /// <summary>
        /// Creates the number property at 0 if absent, clears both the value bit and its upper
        /// set-bit, then sets the upper bit and, for true, the value bit too. Example with offset 1
        /// on 0: true gives 0x00020002, false gives 0x00020000.
        /// </summary>
        internal void SetBooleanValue(ushort propertyId, int offset, bool booleanValue)
        {
            uint mask = (uint)1 << offset;
            ShapeProperty prop = this[propertyId];
            if (prop == null)
            {
                prop = new ShapeProperty(propertyId, ShapePropertyValueType.Number, 0);
                m_opts.Add(propertyId, prop);
            }
            uint val = (uint)(int)prop.PropertyValue;
            uint shiftMask = mask << 16;
            val &= ~(shiftMask + mask);
            val |= booleanValue ? shiftMask + mask : mask << 16;
            prop.PropertyValue = (int)val;
        }
        /// <summary>
        /// Reads a 16.16 fixed-point number: the upper 16 bits are the whole part, taken with an
        /// arithmetic shift so the sign carries, and the lower 16 bits are a fraction of 65536.
        /// 0x00018000 gives 1 + 32768 / 65536 = 1.5.
        /// </summary>
        internal float GetFixed1616Value(ushort propertyId, float defaultValue)
        {
            ShapeProperty prop = this[propertyId];
            if (prop == null)
            {
                return defaultValue;
            }
            int val = (int)prop.PropertyValue;
            return ((val >> 16) + (val & 0XFFFF) / 65536f);
        }
        /// <summary>
        /// Stores value as 16.16 fixed point through AddShapeProperty. 1.5 gives (1 &lt;&lt; 16) +
        /// 0.5 * 65536 = 98304 (0x18000); -1.5 gives -65536 - 32768 = -98304, which
        /// GetFixed1616Value reads back as -2 + 0.5.
        /// </summary>
        internal void SetFixed1616Value(ushort propertyId, float value)
        {
            int v1 = (int)value;
            int v2 = (v1 << 16) + (int)((value - v1) * 65536);
            AddShapeProperty(propertyId, ShapePropertyValueType.Number, v2);
        }
        /// <summary>
        /// Same encoding as SetFixed1616Value, without storing; SetOptData uses it to re-encode the
        /// adjusted rotation.
        /// </summary>
        internal static int Fixed1616ValueToInt(float value)
        {
            int v1 = (int)value;
            int v2 = (v1 << 16) + (int)((value - v1) * 65536);
            return v2;
        }
        /// <summary>
        /// Static form of the GetFixed1616Value decoding, for a raw number not held in the table.
        /// </summary>
        internal static float ToFixed1616Value(int value)
        {
            return ((value >> 16) + (value & 0XFFFF) / 65536f);
        }
        /// <summary>
        /// Worksheet collection reached through the parent: through DgContainer for an SpContainer,
        /// through the owner's Workbook for a FillFormat, and null otherwise. GetColor relies on it
        /// for palette colors.
        /// </summary>
        internal WorksheetCollection Sheets
        {

            get
            {
                if (parent is SpContainer)
                {
                    return ((SpContainer)parent).DgContainer.Sheets;
                }
                else if (parent is FillFormat)
                {
                    return ((FillFormat)parent).Parent.Workbook.Worksheets;
                }
                return null;
            }
        }
        /// <summary>
        /// Decodes a stored number by its high byte. Types 0, 2 and 4 hold red in the low byte,
        /// then green, then blue: 0x00563412 gives R 0x12, G 0x34, B 0x56. Types 1 and 8 hold a
        /// palette index in the low 24 bits, resolved through Sheets. Any other type, including 16,
        /// gives defaultColor.
        /// </summary>
        internal System.Drawing.Color GetColor(ushort propertyId, System.Drawing.Color defaultColor)
        {
            ShapeProperty prop = this[propertyId];
            if (prop == null)
            {
                return defaultColor;
            }
            if (prop.ValueType == ShapePropertyValueType.Color)
            {
                return (System.Drawing.Color)prop.PropertyValue;
            }
            int val = (int)prop.PropertyValue;
            System.Drawing.Color realColor = defaultColor;
            switch ((val >> 24) & 0xFF)
            {
                case 0:
                case 2:
                case 4:
                    realColor = System.Drawing.Color.FromArgb(val & 0xFF, (val >> 8) & 0xFF, (val >> 16 & 0xFF));
                    // The decoded Color replaces the number in the property, so later reads take
                    // the Color branch above.
                    prop.PropertyValue = realColor;
                    prop.ValueType = ShapePropertyValueType.Color;
                    break;
                case 1:
                case 8:
                    realColor = Sheets.Palette.GetColor(val & 0xFFFFFF);
                    // An empty palette color is not cached; the number stays, so a later read goes
                    // to the palette again.
                    if (!realColor.IsEmpty)
                    {
                        prop.PropertyValue = realColor;
                        prop.ValueType = ShapePropertyValueType.Color;
                    }
                    else
                    {
                        return defaultColor;
                    }
                    break;
                case 16:
                    return defaultColor;
                default:
                    return defaultColor;
            }
            return realColor;
        }
        /// <summary>
        /// A missing property counts as automatic. For a cached Color the answer comes from
        /// PalColorUtil.IsEmpty; for a palette number, an index of 64 or more is automatic and a
        /// lower one is not; type 16 is automatic; other types are not.
        /// </summary>
        internal bool IsAutoColor(ushort propertyId)
        {
            ShapeProperty prop = this[propertyId];
            if (prop == null)
            {
                return true;
            }
            if (prop.ValueType == ShapePropertyValueType.Color)
            {
                return PalColorUtil.IsEmpty((System.Drawing.Color)prop.PropertyValue);
            }
            int val = (int)prop.PropertyValue;
            switch ((val >> 24) & 0xFF)
            {
                case 1:
                case 8:
                    return (val & 0xFFFFFF) >= 64;
                case 16:
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Writes the whole block at offset and returns its size. Layout: 2 bytes with 3 in the low
        /// four bits and the property count above them (5 properties give 0x0053), 2 type bytes
        /// chosen by isTertiaryOPT, a 4-byte body length, one 6-byte entry per property in SortList
        /// order, then the payloads of complex values in the same order. buffer needs room for
        /// Length + 8 bytes from offset.
        /// </summary>
        internal int SetOptData(Shape shape, byte[] buffer, int offset, bool isTertiaryOPT)
        {
            ushort ver = 3;
            ver |= (ushort)(Count << 4);
            Array.Copy(BitConverter.GetBytes(ver), 0, buffer, offset, 2);
            if (isTertiaryOPT)
            {
                buffer[offset + 2] = 0X22;
                buffer[offset + 3] = 0XF1;
            }
            else
            {
                buffer[offset + 2] = 0x0B;
                buffer[offset + 3] = 0xF0;
            }
            // Length has to be read before the entries are written: it turns hyperlink values into
            // byte arrays that the switch below can write, and it may add a screen tip to the
            // parent's TertiaryOPT.
            int len = Length;
            Array.Copy(BitConverter.GetBytes(len), 0, buffer, offset + 4, 4);
            offset += 8;
            ArrayList list = SortList;
            // Payloads start right after the last fixed entry and are appended as each complex
            // entry is reached.
            int complexOffset = offset + list.Count * 6;
            foreach (ShapeProperty property in list)
            {
                Array.Copy(BitConverter.GetBytes(property.Id), 0, buffer, offset, 2);
                System.Drawing.Color color;
                switch (property.ValueType)
                {
                    case ShapePropertyValueType.Color:
                        color = (System.Drawing.Color)property.PropertyValue;
                        // An empty color is written with high byte 8, the palette form GetColor
                        // reads, and for 0X01C0 with index 64 in the low byte, which IsAutoColor
                        // reports as automatic; for other ids the low three bytes are not written
                        // here.
                        if (PalColorUtil.IsEmpty(color))
                        {
                            switch (property.Id)
                            {
                                case (ushort)0X01C0:
                                    buffer[offset + 2] = 64;
                                    break;
                            }
                            buffer[offset + 5] = 8;
                        }
                        else
                        {
                            // Non-empty colors use the type-0 layout GetColor reads: red, green
                            // and blue in the low three bytes; the high byte is not written here.
                            buffer[offset + 2] = color.R;
                            buffer[offset + 3] = color.G;
                            buffer[offset + 4] = color.B;
                        }
                        break;
                    case ShapePropertyValueType.Number:
                        if (property.Id == 0X04) //Transform.rotation
                        {
                            double v = ToFixed1616Value((int)property.PropertyValue);
                            // With exactly one flip, the rotation is negated and brought back into
                            // 0 to 360: 30 becomes -30, then 330. Both flips or none leave it
                            // unchanged.
                            if (shape != null && shape.IsFlippedHorizontally ^ shape.IsFlippedVertically)
                            {
                                v = -v;
                                if (v < 0)
                                {
                                	v += 360;
                                }
                            }
                            int fv = Fixed1616ValueToInt((float)v);
                            PalConvertUtil.ToBytes(buffer, offset + 2, fv);
                        }
                        else
                        {
                            PalConvertUtil.ToBytes(buffer, offset + 2, PalConvertUtil.ToInt(property.PropertyValue));
                        }
                        break;
                    case ShapePropertyValueType.ByteArray:
                        byte[] data = (byte[])property.PropertyValue;
                        // The entry holds the payload length, and the bytes themselves go into the
                        // payload area.
                        Array.Copy(BitConverter.GetBytes(data.Length), 0, buffer, offset + 2, 4);
                        Array.Copy(data, 0, buffer, complexOffset, data.Length);
                        complexOffset += data.Length;
                        break;
                    case ShapePropertyValueType.String:
                        byte[] str = System.Text.Encoding.Unicode.GetBytes((string)property.PropertyValue);
                        // The length counts the two terminator bytes, and complexOffset moves past
                        // them without writing them.
                        Array.Copy(BitConverter.GetBytes(str.Length + 2), 0, buffer, offset + 2, 4);
                        Array.Copy(str, 0, buffer, complexOffset, str.Length);
                        complexOffset += str.Length + 2;
                        break;
                    case ShapePropertyValueType.IMsoArray:
                        byte[] imsoFBSE = (byte[])property.PropertyValue;
                        // A 6-byte array under 0XC145 writes 6 into the low byte of the entry, and
                        // any other array writes its length minus 6. Either way the whole array
                        // goes into the payload area, matching what Length counted.
                        if (property.Id == 0XC145 && imsoFBSE.Length == 6)
                        {
                            buffer[offset + 2] = 6;
                        }
                        else
                        {
                            Array.Copy(BitConverter.GetBytes(imsoFBSE.Length - 6), 0, buffer, offset + 2, 4);
                        }
                        Array.Copy(imsoFBSE, 0, buffer, complexOffset, imsoFBSE.Length);
                        complexOffset += imsoFBSE.Length;
                        break;
                }
                offset += 6;
            }
            // 8 header bytes plus the body length that was written into the header.
            return len + 8;
        }
    }
}
