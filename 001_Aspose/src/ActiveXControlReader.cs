/*
 * Turns the stored bytes of an embedded ActiveX form control into a typed control object with its
 * colours, sizes, captions, pictures and font filled in. ResolveControlStorage finds the control's
 * part in the workbook's zip package, works out its persistence type, and wraps the raw bytes in
 * an UnknownControl. EnsureControl runs that lookup once per ControlShapeInfo and then, only for
 * StreamInit data, calls ReadControl. ReadControl picks a control type from the leading 16-byte
 * class id and hands off to one per-family block parser. Each parser moves the shared data,
 * blockStart and position cursors forward block by block: the property block first, then any
 * picture or mouse-icon streams, then a font block for some families.
 */
using System;
using System.Collections;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.ActiveXControls;

/// <summary>
/// Each instance keeps a read cursor over one control's bytes at a time, so every ReadControl call
/// overwrites the state left by the previous one.
/// </summary>
internal sealed class ActiveXControlReader
{
    /// <summary>
    /// Raw bytes of the control being parsed, class id included; set by ReadControl and read by
    /// every block parser.
    /// </summary>
    private byte[] data;
    /// <summary>
    /// Offset where the current block starts. Alignment padding is measured from here, and each
    /// parser moves it past the block it has finished so the next reader starts in the right place.
    /// </summary>
    private int blockStart;
    /// <summary>
    /// Read cursor inside the current block; each property read advances it by the width of the
    /// field it consumed.
    /// </summary>
    private int position;
    /// <summary>
    /// The typed control that ReadControl creates and the block parsers fill in.
    /// </summary>
    private ActiveXControl control;
    internal ActiveXControlReader()
    {
    }
    /// <summary>
    /// Reads a string whose byte size and compression flag come packed in one int, as stored
    /// earlier in a property block, then moves offset past the string and its padding.
    /// </summary>
    internal static string ReadSizedString(byte[] buffer, ref int offset, int baseOffset, int sizeAndFlag)
    {
        // The high bit is the compression flag and the other 31 bits are a byte count: 0x80000005
        // means 5 compressed bytes, and 0x0000000A means 10 uncompressed bytes.
        bool compressed = (sizeAndFlag & 2147483648L) != 0L;
        int size = sizeAndFlag & 2147483647;
        // StringCodec.acgy is given a character count: the byte size when compressed, or half of
        // it otherwise, so 10 uncompressed bytes give 5 characters.
        string text = StringCodec.acgy(buffer, offset, compressed, compressed ? size : (size >> 1));
        offset = offset + size;
        // Padding is counted from baseOffset, not from the start of the buffer, so the next field
        // lines up with the enclosing block.
        offset = offset + ControlTypeMap.GetAlignmentPadding((offset - baseOffset), 4);
        return text;
    }

    /// <summary>
    /// Same as ReadSizedString, except the packed flag and length sit inline in the four bytes
    /// right before the text, and the length here is a character count rather than a byte count.
    /// </summary>
    internal static string ReadLengthPrefixedString(byte[] buffer, ref int offset, int baseOffset)
    {
        int header = BitConverter.ToInt32(buffer, offset);
        offset = offset + 4;
        bool compressed = (header & 2147483648L) != 0L;
        int length = header & 2147483647;
        string text = StringCodec.acgy(buffer, offset, compressed, length);
        // An uncompressed string takes two bytes per character, so 5 characters move the offset 10
        // bytes, but only 5 bytes when compressed.
        offset = offset + (length + (compressed == false ? length : 0));
        offset = offset + ControlTypeMap.GetAlignmentPadding((offset - baseOffset), 4);
        return text;
    }
    /// <summary>
    /// The first 16 bytes of the stored data are the class id. It picks the control type through
    /// ControlTypeMap.FindControlType, and a copy of it is stored on the new control as cdgq.
    /// </summary>
    internal static ActiveXControl CreateFromUnknown(UnknownControl unknown, Shape shape)
    {
        byte[] source = unknown.Data;
        byte[] classIdBytes = new byte[16];
        Array.Copy(source, 0, classIdBytes, 0, 16);
        // ActiveXControlBase.cdgt builds the control object for the type found, giving it the
        // unknown control and shape.
        ActiveXControl result = ActiveXControlBase.cdgt(ControlTypeMap.FindControlType(classIdBytes), unknown, shape);
        result.cdgq = classIdBytes;
        return result;
    }
    /// <summary>
    /// Loads the control part named in info.awbm from the workbook's package. When its root element
    /// matches, it decides how the control is persisted, collects the binaries its relationships
    /// point to, and stores an UnknownControl in info.ygh. On any missing piece it returns and
    /// leaves info.ygh untouched.
    /// </summary>
    internal static void ResolveControlStorage(ControlShapeInfo info, Shape shape, Workbook workbook)
    {
        string partPath = info.awbm;
        // Nothing is done when the shape names no part or the workbook has no loaded package
        // behind it.
        if (partPath != null && workbook.ciru != null && workbook.ciru.bcjn != null)
        {
            ZipArchive archive = workbook.ciru.bcjn.bgjz;
            string entryName = EnumStringConverter.adbp(partPath);
            var reader = StreamHelper.OpenEntry(archive, entryName, true);
            // A part path with no matching entry in the archive is silently ignored.
            if (reader == null)
            {
                return;
            }
            reader.MoveToContent();
            UnknownControl unknown;
            // Attributes are only read when the root element has the expected qualified name; with
            // any other root, no control is created.
            if (reader.GetQualifiedName() == StringTable.xjd(-301379476))
            {
                var classId = reader.GetAttributeValue(StringTable.xjd(-301379494), null);
                var relationshipId = reader.GetAttributeValue(StringTable.xjd(-301379500), null);
                var persistence = reader.GetAttributeValue(StringTable.xjd(-301379517), null);
                ActiveXPersistenceType persistenceType = ActiveXPersistenceType.StreamInit;
                // With no persistence attribute, the type is inferred: an empty or missing
                // relationship id means PropertyBag, otherwise StreamInit. A value outside the
                // four known ones keeps the StreamInit default.
                if (persistence == null)
                {
                    if (StringUtilities.IsNullOrEmpty(relationshipId))
                    {
                        persistenceType = ActiveXPersistenceType.PropertyBag;
                    }
                    else
                    {
                        persistenceType = ActiveXPersistenceType.StreamInit;
                    }
                }
                else
                {
                    if (persistence == StringTable.xjd(-301379151))
                    {
                        persistenceType = ActiveXPersistenceType.PropertyBag;
                    }
                    else if (persistence == StringTable.xjd(-301379176))
                    {
                        persistenceType = ActiveXPersistenceType.Storage;
                    }
                    else if (persistence == StringTable.xjd(-301379197))
                    {
                        persistenceType = ActiveXPersistenceType.Stream;
                    }
                    else if (persistence == StringTable.xjd(-301379081))
                    {
                        persistenceType = ActiveXPersistenceType.StreamInit;
                    }
                }
                // The control part's reader is closed before the same variable is reused for the
                // relationships part.
                reader.Close();
                // The relationships part path is derived from the control part path, then run
                // through the same name conversion as the part itself before lookup.
                var relsPath = ChartBindingResolver.bajv(partPath);
                relsPath = EnumStringConverter.adbp(relsPath);
                reader = StreamHelper.OpenEntry(archive, relsPath, true);
                Hashtable binaries = null;
                if (reader != null)
                {
                    var relationships = ChartBindingResolver.bajv(reader, null, relsPath);
                    binaries = new Hashtable();
                    // Each relationship target becomes an archive entry name, and the bytes of
                    // that entry are stored under the relationship's rootPath key, which is what
                    // relationshipId is matched against below.
                    foreach (FilePathInfo relationship in relationships)
                    {
                        string target = relationship.resolvedPath;
                        // Targets with the leading prefix just drop their first character; every
                        // other target is reduced to its file name and placed under a fixed folder
                        // prefix.
                        if (target.StartsWith(StringTable.xjd(-301357307)))
                        {
                            target = target.Substring(1);
                        }
                        else
                        {
                            target = StringTable.xjd(-301379105) + System.IO.Path.GetFileName(target);
                        }
                        // Hashtable.Add throws ArgumentException if two relationships share the
                        // same rootPath key.
                        binaries.Add(relationship.rootPath, PackageEntryHelper.ReadEntryBytesByName(archive, target, false));
                    }
                    reader.Close();
                }

                byte[] bytes = null;
                // StreamInit and Storage controls keep their data in the related binary;
                // PropertyBag and Stream controls use the bytes of the control part itself.
                if (persistenceType == ActiveXPersistenceType.StreamInit || persistenceType == ActiveXPersistenceType.Storage)
                {
                    bytes = binaries == null ? null : (byte[])binaries[relationshipId];
                }
                else
                {
                    bytes = PackageEntryHelper.ReadEntryBytesByName(archive, entryName, false);
                }
                // When no bytes were found, for example because the relationships part was
                // missing, info.ygh stays null.
                if (bytes != null)
                {
                    unknown = new UnknownControl(shape, bytes, persistenceType);
                    // For every persistence type except StreamInit, the whole relationship binary
                    // table is kept on the control as cdhk.
                    if (persistenceType != ActiveXPersistenceType.StreamInit)
                    {
                        unknown.cdhk = binaries;
                    }
                    info.ygh = unknown;
                    unknown.cdgl = classId;
                }
            }
        }
    }
    /// <summary>
    /// Makes sure info.ygh holds a control, resolving it from the package the first time.
    /// StreamInit data is replaced by a parsed, typed control, while other persistence types remain
    /// UnknownControl.
    /// </summary>
    internal void EnsureControl(ControlShapeInfo info, Shape shape, Workbook workbook)
    {
        // When info.ygi() is true, nothing is loaded or parsed.
        if (info.ygi())
        {
            return;
        }
        if (info.ygh == null)
        {
            ResolveControlStorage(info, shape, workbook);
        }
        if (info.ygh == null)
        {
            return;
        }

        // Only a still-unknown control is parsed, so a control that was already turned into a
        // typed one is not read again.
        if (info.ygh.Type == ControlType.Unknown)
        {
            UnknownControl unknown = (UnknownControl)info.ygh;
            if (unknown.cdhj == ActiveXPersistenceType.StreamInit)
            {
                info.ygh = ReadControl(unknown, shape);
            }
        }
    }

    /// <summary>
    /// Creates the typed control from the class id and fills its properties by parsing the data
    /// that follows. A class id with no known type returns the unknown-typed control unchanged.
    /// </summary>
    private ActiveXControl ReadControl(UnknownControl unknown, Shape shape)
    {
        control = CreateFromUnknown(unknown, shape);
        if (control.Type == ControlType.Unknown)
        {
            return control;
        }
        byte[] source = unknown.Data;
        data = source;
        // Parsing starts right after the 16-byte class id that CreateFromUnknown consumed.
        blockStart = 16;
        // Types not listed here, such as frames or other unhandled kinds, come back with only the
        // class id and defaults set.
        switch (control.Type)
        {
            case ControlType.ComboBox:
            case ControlType.CheckBox:
            case ControlType.ListBox:
            case ControlType.TextBox:
            case ControlType.RadioButton:
            case ControlType.ToggleButton:
                ReadMorphData();
                break;
            case ControlType.Image:
                ReadImage();
                break;
            case ControlType.CommandButton:
            case ControlType.Label:
                ReadButtonOrLabel();
                break;
            case ControlType.SpinButton:
            case ControlType.ScrollBar:
                ReadSpinOrScrollBar();
                break;
        }
        return control;
    }
    /// <summary>
    /// Parses the property block shared by spin buttons and scroll bars, then the optional
    /// mouse-icon stream. The scroll bar layout differs: MousePointer comes early, Min through
    /// NextEnabled are aligned, and LargeChange and ProportionalThumb exist only there.
    /// </summary>
    private void ReadSpinOrScrollBar()
    {
        FormatSettings2 settings = (FormatSettings2)control.cdgs;
        // Each block starts with two bytes that are skipped, then a 16-bit size, then a 32-bit
        // property mask that is stored in control.cdgr and is what cdgv checks against afterwards.
        position = blockStart + 2;
        int blockSize = BitConverter.ToInt16(data, position);
        position += 2;
        bool isScrollBar = control.Type == ControlType.ScrollBar;
        // Every optional field below is read only when cdgv is true for its property, and in this
        // exact order, because each one moves the cursor for all the fields after it.
        control.cdgr = BitConverter.ToInt32(data, position);
        position += 4;
        if (control.cdgv(ControlPropertyId.ForeColor))
        {
            settings.bora = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.BackColor))
        {
            settings.borb = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.VariousPropertyBits))
        {
            settings.boqz = BitConverter.ToInt32(data, position);
            position += 4;
        }
        // For a scroll bar the mouse pointer is one byte followed by one unused byte, so the
        // cursor moves 2.
        if (isScrollBar && control.cdgv(ControlPropertyId.MousePointer))
        {
            settings.borf = data[position];
            position += 2;
        }
        // Every value from Min through NextEnabled is 4-byte aligned for scroll bars only; for a
        // spin button they follow each other unaligned.
        if (control.cdgv(ControlPropertyId.Min))
        {
            if (isScrollBar)
            {
                position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            }
            settings.SecondIndex = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.Max))
        {
            if (isScrollBar)
            {
                position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            }
            settings.FirstIndex = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.Position))
        {
            if (isScrollBar)
            {
                position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            }
            settings.ThirdIndex = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.PrevEnabled))
        {
            if (isScrollBar)
            {
                position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            }
            settings.FourthIndex = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.NextEnabled))
        {
            if (isScrollBar)
            {
                position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            }
            settings.FifthIndex = BitConverter.ToInt32(data, position);
            position += 4;
        }
        // SmallChange, Orientation and Delay are aligned for both control kinds.
        if (control.cdgv(ControlPropertyId.SmallChange))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            settings.SixthIndex = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (isScrollBar && control.cdgv(ControlPropertyId.LargeChange))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            settings.SeventhIndex = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.Orientation))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            int orientation = BitConverter.ToInt32(data, position);
            // A stored orientation of -1 is kept as 3; any other value is cut down to a byte.
            settings.Flags = orientation == -1 ? (byte)3 : (byte)orientation;
            position += 4;
        }
        if (isScrollBar && control.cdgv(ControlPropertyId.ProportionalThumb))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            settings.Rank = BitConverter.ToInt32(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.Delay))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            settings.Level = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.MouseIcon))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            position += 2;
        }
        // For a spin button the mouse pointer comes late in the block and takes one byte only.
        if (!isScrollBar && control.cdgv(ControlPropertyId.MousePointer))
        {
            settings.borf = data[position];
            position++;
        }
        // The Size pair always starts on a 4-byte boundary measured from blockStart.
        position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
        if (control.cdgv(ControlPropertyId.Size))
        {
            settings.borg = BitConverter.ToInt32(data, position);
            position += 4;
            settings.borh = BitConverter.ToInt32(data, position);
            position += 4;
        }
        // The block's end is worked out from the header and not from the cursor: the 4 header
        // bytes plus blockSize, so blockStart 16 with blockSize 40 makes the next block start at
        // 60.
        blockStart += 4 + blockSize;
        // The MouseIcon flag in the block only reserved a slot; the icon's bytes are read from the
        // stream that follows the block.
        if (control.cdgv(ControlPropertyId.MouseIcon))
        {
            settings.borj = ReadStreamData();
        }
    }

    /// <summary>
    /// Parses a command button's or label's property block, including the caption text, then reads
    /// the picture and mouse-icon streams and finally the font block, in that order.
    /// </summary>
    private void ReadButtonOrLabel()
    {
        ControlCommonData common = control.cdgs;
        position = blockStart + 2;
        int blockSize = BitConverter.ToInt16(data, position);
        position += 2;
        control.cdgr = BitConverter.ToInt32(data, position);
        position += 4;
        if (control.cdgv(ControlPropertyId.ForeColor))
        {
            common.bora = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.BackColor))
        {
            common.borb = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.VariousPropertyBits))
        {
            common.boqz = BitConverter.ToInt32(data, position);
            position += 4;
        }
        // The caption is stored as a packed size here, and its text comes later after the
        // fixed-size fields; the size is kept until then.
        int captionSize = 0;
        if (control.cdgv(ControlPropertyId.Caption))
        {
            captionSize = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.PicturePosition))
        {
            common.bork = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.MousePointer))
        {
            common.borf = data[position];
            position++;
        }
        // Border colour, border style and special effect only exist in a label's block; a 2-byte
        // field holds a one-byte value.
        if (control.Type == ControlType.Label)
        {
            if (control.cdgv(ControlPropertyId.BorderColor))
            {
                position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
                common.bord = BitConverter.ToInt32(data, position);
                position += 4;
            }
            if (control.cdgv(ControlPropertyId.BorderStyle))
            {
                position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
                common.borc = data[position];
                position += 2;
            }
            if (control.cdgv(ControlPropertyId.SpecialEffect))
            {
                position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
                common.bore = data[position];
                position += 2;
            }
        }
        // Picture and MouseIcon take a 2-byte slot here that is skipped; their data is read from
        // streams after the block.
        if (control.cdgv(ControlPropertyId.Picture))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.Accelerator))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            common.borl = (char)BitConverter.ToUInt16(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.MouseIcon))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            position += 2;
        }
        // Strings and the Size pair start on a 4-byte boundary after the fixed-size fields.
        position += ControlTypeMap.GetAlignmentPadding(position - blockStart, 4);
        if (control.cdgv(ControlPropertyId.Caption))
        {
            common.borm = ReadSizedString(data, ref position, blockStart, captionSize);
        }
        if (control.cdgv(ControlPropertyId.Size))
        {
            common.borg = BitConverter.ToInt32(data, position);
            position += 4;
            common.borh = BitConverter.ToInt32(data, position);
            position += 4;
        }
        // After this the cursor is past the property block, and the picture stream must come
        // before the mouse icon, then the font.
        blockStart += 4 + blockSize;
        ReadPictureThenMouseIcon(control);
        ReadFont(control.Font);
    }

    /// <summary>
    /// Parses the shared property block of combo boxes, check boxes, list boxes, text boxes, option
    /// buttons and toggle buttons, then the mouse-icon and picture streams, the font block and, for
    /// combo and list boxes, an optional extra block.
    /// </summary>
    private void ReadMorphData()
    {
        StyleProperties properties = (StyleProperties)control.cdgs;
        position = blockStart + 2;
        int blockSize = BitConverter.ToInt16(data, position);
        position += 2;
        control.cdgr = BitConverter.ToInt32(data, position);
        // This block's mask takes 8 bytes. Bit 0 of the fifth byte is passed to cdgt for
        // GroupName, so later cdgv(GroupName) checks see whether a group-name size and string are
        // present.
        control.cdgt(ControlPropertyId.GroupName, ((data[position + 4] & 1) != 0));
        position += 8;
        if (control.cdgv(ControlPropertyId.VariousPropertyBits))
        {
            properties.boqz = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.BackColor))
        {
            properties.borb = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.ForeColor))
        {
            properties.bora = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.MaxLength))
        {
            properties.Id = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.BorderStyle))
        {
            properties.borc = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.ScrollBars))
        {
            properties.Category = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.DisplayStyle))
        {
            properties.Mode = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.MousePointer))
        {
            properties.borf = data[position];
            position++;
        }
        // Single-byte fields above are packed without padding; 2-byte and 4-byte fields from here
        // on are aligned relative to blockStart.
        if (control.cdgv(ControlPropertyId.PasswordChar))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            properties.Symbol = (char)BitConverter.ToUInt16(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.ListWidth))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            properties.Number = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.BoundColumn))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            properties.Scale = BitConverter.ToUInt16(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.TextColumn))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            properties.Offset = BitConverter.ToUInt16(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.ColumnCount))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            properties.Step = BitConverter.ToUInt16(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.ListRows))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            properties.Width = BitConverter.ToUInt16(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.ColumnInfoCount))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            properties.Order = BitConverter.ToUInt16(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.MatchEntry))
        {
            properties.Depth = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.ListStyle))
        {
            properties.Weight = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.ShowDropButtonWhen))
        {
            properties.Alignment = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.DropButtonStyle))
        {
            properties.Style = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.MultiSelect))
        {
            properties.Shape = data[position];
            position++;
        }
        // Value, caption and group name store their sizes first; the strings are read in that same
        // order after the Size pair.
        int valueSize = 0;
        int captionSize = 0;
        int groupNameSize = 0;
        if (control.cdgv(ControlPropertyId.Value))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            valueSize = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.Caption))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            captionSize = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.PicturePosition))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            properties.bork = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.BorderColor))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            properties.bord = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.SpecialEffect))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            properties.bore = data[position];
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.MouseIcon))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.Picture))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.Accelerator))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            properties.borl = (char)BitConverter.ToUInt16(data, position);
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.GroupName))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            groupNameSize = BitConverter.ToInt32(data, position);
            position += 4;
        }
        // Size and the three strings after it start on a 4-byte boundary.
        position += ControlTypeMap.GetAlignmentPadding(position - blockStart, 4);
        if (control.cdgv(ControlPropertyId.Size))
        {
            properties.borg = BitConverter.ToInt32(data, position);
            position += 4;
            properties.borh = BitConverter.ToInt32(data, position);
            position += 4;
        }
        // Each ReadSizedString call also pads to 4 bytes, so the next string starts aligned.
        if (control.cdgv(ControlPropertyId.Value))
        {
            properties.Label = ReadSizedString(data, ref position, blockStart, valueSize);
        }
        if (control.cdgv(ControlPropertyId.Caption))
        {
            properties.borm = ReadSizedString(data, ref position, blockStart, captionSize);
        }
        if (control.cdgv(ControlPropertyId.GroupName))
        {
            properties.Tag = ReadSizedString(data, ref position, blockStart, groupNameSize);
        }
        blockStart += 4 + blockSize;
        // Streams for this family start right where the last string ended, at the current cursor.
        blockStart = position;
        ReadMouseIconThenPicture(control);
        ReadFont(control.Font);
        // The extra block is only read when bytes remain after the font, and only for combo and
        // list boxes; its own mask is stored in properties.Bits and gates the column-width field.
        if (blockStart < data.Length)
        {
            if (control.Type == ControlType.ComboBox || control.Type == ControlType.ListBox)
            {
                position = blockStart + 2;
                blockSize = BitConverter.ToInt16(data, position);
                position += 2;
                properties.Bits = BitConverter.ToInt32(data, position);
                position += 4;
                if (properties.HasFlag(ControlPropertyId.ColumnWidth))
                {
                    properties.Limit = BitConverter.ToInt32(data, position);
                    position += 4;
                }
                blockStart += 4 + blockSize;
            }
        }
    }

    /// <summary>
    /// Parses an image control's property block and then its picture and mouse-icon streams; images
    /// have no caption and no font block.
    /// </summary>
    private void ReadImage()
    {
        ControlCommonData common = control.cdgs;
        position = blockStart + 2;
        int blockSize = BitConverter.ToInt16(data, position);
        position += 2;
        control.cdgr = BitConverter.ToInt32(data, position);
        position += 4;
        if (control.cdgv(ControlPropertyId.BorderColor))
        {
            common.bord = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.BackColor))
        {
            common.borb = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.BorderStyle))
        {
            common.borc = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.MousePointer))
        {
            common.borf = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.PictureSizeMode))
        {
            common.born = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.SpecialEffect))
        {
            common.bore = data[position];
            position++;
        }
        // The picture slot is 2 bytes aligned to 2; the picture itself is read from the stream
        // after the block.
        if (control.cdgv(ControlPropertyId.Picture))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            position += 2;
        }
        if (control.cdgv(ControlPropertyId.PictureAlignment))
        {
            common.boro = data[position];
            position++;
        }
        if (control.cdgv(ControlPropertyId.VariousPropertyBits))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 4));
            common.boqz = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if (control.cdgv(ControlPropertyId.MouseIcon))
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            position += 2;
        }
        position += ControlTypeMap.GetAlignmentPadding(position - blockStart, 4);
        if (control.cdgv(ControlPropertyId.Size))
        {
            common.borg = BitConverter.ToInt32(data, position);
            position += 4;
            common.borh = BitConverter.ToInt32(data, position);
            position += 4;
        }
        // blockStart moves past the block by its declared size, so ReadPictureThenMouseIcon starts
        // at the first stream.
        blockStart += 4 + blockSize;
        ReadPictureThenMouseIcon(control);
    }
    /// <summary>
    /// Reads the picture stream before the mouse-icon stream; each present flag uses one stream in
    /// that order, as button, label and image data lay them out.
    /// </summary>
    private void ReadPictureThenMouseIcon(ActiveXControl target)
    {
        if (target.cdgv(ControlPropertyId.Picture))
        {
            target.cdgs.bori = ReadStreamData();
        }
        if (target.cdgv(ControlPropertyId.MouseIcon))
        {
            target.cdgs.borj = ReadStreamData();
        }
    }

    /// <summary>
    /// Same as ReadPictureThenMouseIcon but with the mouse icon first, the order used by the
    /// morph-data controls.
    /// </summary>
    private void ReadMouseIconThenPicture(ActiveXControl target)
    {
        if (target.cdgv(ControlPropertyId.MouseIcon))
        {
            target.cdgs.borj = ReadStreamData();
        }
        if (target.cdgv(ControlPropertyId.Picture))
        {
            target.cdgs.bori = ReadStreamData();
        }
    }
    /// <summary>
    /// Reads one stream starting at blockStart: 20 bytes are skipped, then a 32-bit byte count
    /// comes, then that many bytes, which are returned as a copy. blockStart ends up right after
    /// them so the next stream or block follows on.
    /// </summary>
    private byte[] ReadStreamData()
    {
        position = blockStart;
        position += 20;
        int length = BitConverter.ToInt32(data, position);
        position += 4;
        // A negative count, or one that would run past the end of the data, throws
        // ArgumentOutOfRangeException instead of reading past the buffer.
        if (length < 0 || length > data.Length - position)
        {
            throw new ArgumentOutOfRangeException("length");
        }
        byte[] result = new byte[length];
        Array.Copy(data, position, result, 0, length);
        position += length;
        blockStart = position;
        return result;
    }

    /// <summary>
    /// Parses a font block at blockStart into the given font and the control's paragraph alignment.
    /// It uses its own mask rather than the control's, checked against ControlTypeMap.GetFlagValue,
    /// and ends with the name string.
    /// </summary>
    private void ReadFont(Font font)
    {
        position = blockStart + 2;
        int blockSize = BitConverter.ToInt16(data, position);
        position += 2;
        int mask = BitConverter.ToInt32(data, position);
        position += 4;
        int nameSize = 0;
        if ((mask & ControlTypeMap.GetFlagValue(ControlPropertyId.FontName)) != 0)
        {
            nameSize = BitConverter.ToInt32(data, position);
            position += 4;
        }
        if ((mask & ControlTypeMap.GetFlagValue(ControlPropertyId.FontEffects)) != 0)
        {
            int effects = BitConverter.ToInt32(data, position);
            position += 4;
            // Bits 0 to 3 of the effects word are bold, italic, underline and strikeout; an
            // effects value of 5 gives bold with single underline. Underline is only ever set
            // here, never cleared.
            font.IsBold = (effects & (1 << 0)) != 0;
            font.IsItalic = (effects & (1 << 1)) != 0;
            // A clear underline bit leaves whatever underline the font already had.
            if ((effects & (1 << 2)) != 0)
            {
                font.Underline = FontUnderlineType.Single;
            }
            font.IsStrikeout = (effects & (1 << 3)) != 0;
        }
        if ((mask & ControlTypeMap.GetFlagValue(ControlPropertyId.FontHeight)) != 0)
        {
            font.cfer(BitConverter.ToInt32(data, position));
            position += 4;
        }
        if ((mask & ControlTypeMap.GetFlagValue(ControlPropertyId.FontCharSet)) != 0)
        {
            font.Charset = data[position];
            position++;
        }
        if ((mask & ControlTypeMap.GetFlagValue(ControlPropertyId.FontPitchAndFamily)) != 0)
        {
            font.cfel(data[position]);
            position++;
        }
        if ((mask & ControlTypeMap.GetFlagValue(ControlPropertyId.ParagraphAlign)) != 0)
        {
            control.cdgs.borp = data[position];
            position++;
        }
        if ((mask & ControlTypeMap.GetFlagValue(ControlPropertyId.FontWeight)) != 0)
        {
            position += (ControlTypeMap.GetAlignmentPadding(position - blockStart, 2));
            font.cfeq(BitConverter.ToInt16(data, position));
            position += 2;
        }
        // The font name string starts on a 4-byte boundary after the fixed fields.
        position += ControlTypeMap.GetAlignmentPadding(position - blockStart, 4);
        if ((mask & ControlTypeMap.GetFlagValue(ControlPropertyId.FontName)) != 0)
        {
            font.Name = ReadSizedString(data, ref position, blockStart, nameSize);
        }
        // blockStart moves past the font block by its declared size, so any following block, such
        // as the combo or list extra block, is found there.
        blockStart += 4 + blockSize;
    }
}
