/*
 * Turns the raw bytes of an embedded ActiveX control into a typed control with its properties
 * filled in. LoadControlData finds the control's XML part and its relationships part in the
 * package, picks a persistence type and stores the bytes on the context as an UnknownControl.
 * ResolveControl then hands only stream-init data to ParseControl, which reads a class id to pick
 * the control type and sends a second stream's bytes to one per-type reader. Each reader walks
 * size-prefixed blocks: after the main block come picture, site and list blocks, in the order the
 * stream stores them.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Diagram;
using Aspose.Diagram.ActiveXControls;

/// <summary>
/// All parsing state lives in the four fields below and is overwritten by every ParseControl call,
/// so one instance must not parse two controls at the same time.
/// </summary>
internal sealed class ActiveXControlParser
{
    /// <summary>
    /// Underlying array of the stream ParseControl opens, taken with MemoryStream.GetBuffer, so its
    /// length can be larger than the stream's content; it is set only when that stream is found.
    /// </summary>
    private byte[] data;
    /// <summary>
    /// Offset where the current block begins; padding is measured from here, and each reader moves
    /// it past its block (4 header bytes plus the stored size) so the next reader starts at the
    /// following block.
    /// </summary>
    private int blockStart;
    /// <summary>
    /// Read cursor into data, moved forward by every field read.
    /// </summary>
    private int position;
    /// <summary>
    /// Control being filled by the current ParseControl call; the block readers write into its
    /// ControlData and PropertyMask.
    /// </summary>
    private ActiveXControl control;

    /// <summary>
    /// Decodes a string whose size word was read earlier: bit 31 is the compression flag and the
    /// low 31 bits are the byte count. Compressed text holds one byte per character and
    /// uncompressed text two, so 0x80000005 gives five characters and 0x0000000A also five; both
    /// move offset by the byte count, then by GetPadding's value for the distance from start at
    /// alignment 4.
    /// </summary>
    internal static string ReadSizedString(byte[] buffer, ref int offset, int start, int sizeAndFlag)
    {
        // The mask is a long, so the int is widened with its sign; any negative sizeAndFlag has
        // bit 31 set and counts as compressed.
        bool compressed = (sizeAndFlag & 2147483648L) != 0;
        int length = sizeAndFlag & int.MaxValue;
        // Character count passed on is the byte count for one-byte text and half of it for
        // two-byte text.
        string text = StringCodec.ReadUnicodeFixed(buffer, offset, compressed, (compressed ? length : length >> 1));
        offset += length;
        offset += BinaryUtil.GetPadding(offset - start, 4);
        return text;
    }

    /// <summary>
    /// Same as ReadSizedString but reads its own 4-byte size word at offset and treats the low 31
    /// bits as a character count, not a byte count. For an uncompressed prefix of 3 it decodes
    /// three characters and moves offset by 4 + 6 before padding; a compressed prefix of 3 moves it
    /// by 4 + 3.
    /// </summary>
    internal static string ReadPrefixedString(byte[] buffer, ref int offset, int start)
    {
        int sizeAndFlag = BitConverter.ToInt32(buffer, offset);
        offset += 4;
        bool compressed = (sizeAndFlag & 2147483648L) != 0;
        int length = sizeAndFlag & int.MaxValue;
        string text = StringCodec.ReadUnicodeFixed(buffer, offset, compressed, length);
        // Two bytes per character when uncompressed, one when compressed.
        offset += (length + ((compressed) ? 0 : length));
        offset += BinaryUtil.GetPadding(offset - start, 4);
        return text;
    }

    /// <summary>
    /// Opens the control bytes as a compound document and takes a 16-byte class id from a named
    /// stream in the root storage; that id picks the control type passed to
    /// ActiveXControlBase.CreateControl and is stored on the result.
    /// </summary>
    internal static ActiveXControl CreateControl(UnknownControl unknown, Shape shape)
    {
        byte[] bytes = unknown.Data;
        byte[] classId = new byte[16];
        CompoundDocument document = new CompoundDocument(new MemoryStream(bytes));
        MemoryStream stream = document.GetRootStorage().OpenStream(StringTable.GetString2(-231419570));
        if (stream != null)
        {
            // Class id occupies bytes 12 to 27 of the stream's buffer.
            Array.Copy(stream.GetBuffer(), 12, classId, 0, 16);
        }

        ControlType type = BinaryUtil.GetControlType(classId);
        ActiveXControl result = ActiveXControlBase.CreateControl(type, unknown, shape);
        result.ClassId = classId;
        return result;
    }

    /// <summary>
    /// Picks the control type from a class id supplied by the caller instead of from the stored
    /// bytes. Label and TextBox are told apart by byte 6 of the control data: zero gives Label, any
    /// other value gives TextBox, whichever of the two the class id mapped to.
    /// </summary>
    internal static ActiveXControl CreateControlFromClassId(UnknownControl unknown, Shape shape, Guid classId)
    {
        byte[] bytes = unknown.Data;
        ControlType type = BinaryUtil.GetControlType(classId.ToByteArray());
        if (type == ControlType.Label || type == ControlType.TextBox)
        {
            if (bytes[6] == 0x0)
            {
                type = ControlType.Label;
            }
            else
            {
                type = ControlType.TextBox;
            }
        }

        ActiveXControl result = ActiveXControlBase.CreateControl(type, unknown, shape);
        result.ClassId = classId.ToByteArray();
        return result;
    }

    /// <summary>
    /// Loads the control's persisted bytes into context.control without parsing them. It returns
    /// quietly, leaving context.control unset, when there is no relationship id or package, the
    /// part can't be opened, or the root element name doesn't match. The root element's two
    /// attributes (a data id and a persistence kind) decide where the bytes come from: stream-init
    /// data is looked up by data id in the relationships part, any other kind reads the control
    /// part itself.
    /// </summary>
    internal static void LoadControlData(ActiveXControlContext context, Shape shape, Diagram diagram)
    {
        // StyleName serves here as the path of the control's part.
        string relationshipId = context.StyleName;
        if (relationshipId == null || diagram.LoadContext == null || diagram.LoadContext.Package == null)
        {
            return;
        }

        DocumentPart part = diagram.LoadContext.Package.RootPart;
        string partPath = DiagramHelpers.NormalizePartPath(relationshipId);
        PullParser parser = EncodingDetector2.OpenParser(part, partPath, true);
        if (parser == null)
        {
            return;
        }

        parser.MoveToContent();
        if (parser.Name() != StringTable.GetString2(-231419555))
        {
            return;
        }

        string dataId = parser.GetAttribute(StringTable.GetString2(-231419561));
        string persistence = parser.GetAttribute(StringTable.GetString2(-231419608));
        // Default kept when the persistence attribute holds a value none of the comparisons below
        // match.
        ActiveXPersistenceType persistenceType = ActiveXPersistenceType.StreamInit;
        if (persistence != null)
        {
            if (persistence == StringTable.GetString2(-231419590))
            {
                persistenceType = ActiveXPersistenceType.PropertyBag;
            }
            else if (persistence == StringTable.GetString2(-231419645))
            {
                persistenceType = ActiveXPersistenceType.Storage;
            }
            else if (persistence == StringTable.GetString2(-231419416))
            {
                persistenceType = ActiveXPersistenceType.Stream;
            }
            else if (persistence == StringTable.GetString2(-231419404))
            {
                persistenceType = ActiveXPersistenceType.StreamInit;
            }
        }
        else
        {
            // Without a persistence attribute the kind is inferred: a missing or empty data id
            // means PropertyBag, any other id means StreamInit.
            if (dataId == null || dataId == string.Empty)
            {
                persistenceType = ActiveXPersistenceType.PropertyBag;
            }
            else
            {
                persistenceType = ActiveXPersistenceType.StreamInit;
            }
        }

        // Relationships part path is built from the control part path by inserting a suffix before
        // its extension.
        string relsPath = ResourceListing.InsertSuffixBeforeExtension(relationshipId);
        relsPath = DiagramHelpers.NormalizePartPath(relsPath);
        parser = EncodingDetector2.OpenParser(part, relsPath, true);
        ArrayList targets = null;
        Hashtable relationships = null;
        // If the relationships part can't be opened, targets and relationships stay null.
        if (parser != null)
        {
            targets = ResourceListing.ReadItemList(parser);
            relationships = new Hashtable();
            foreach (LinkTarget target in targets)
            {
                string targetPath = target.Path;
                // A target starting with the table prefix loses its first character; any other
                // target keeps only its file name, placed behind a second table prefix, so its
                // directories are dropped.
                if (targetPath.StartsWith(StringTable.GetString2(-231419428)))
                {
                    targetPath = targetPath.Substring(1);
                }
                else
                {
                    targetPath = StringTable.GetString2(-231419436) + Path.GetFileName(targetPath);
                }

                // Maps each alias to the bytes of its target entry; a repeated alias makes
                // Hashtable.Add throw.
                relationships.Add(target.Alias, DiagramHelpers.ReadEntryBytes(part, targetPath));
            }
        }

        byte[] controlBytes = null;
        UnknownControl unknown;
        if (persistenceType == ActiveXPersistenceType.StreamInit)
        {
            // A data id that matches no alias yields null, and then no control is stored.
            controlBytes = (byte[])relationships[dataId];
        }
        else
        {
            string dataPath = DiagramHelpers.NormalizePartPath(partPath);
            controlBytes = DiagramHelpers.ReadEntryBytes(part, dataPath);
        }

        // Nothing is stored when no bytes were found, so ResolveControl sees a null control and
        // stops.
        if (controlBytes != null)
        {
            unknown = new UnknownControl(shape, controlBytes, persistenceType);
            // Relationship bytes are kept only for non-stream-init data, which may refer to them;
            // stream-init data was itself taken from this table.
            if (persistenceType != ActiveXPersistenceType.StreamInit)
            {
                unknown.Relationships = relationships;
            }

            context.control = unknown;
        }
    }

    /// <summary>
    /// Loads the control bytes on first use and, if they are still untyped stream-init data,
    /// replaces the UnknownControl with the parsed typed control. Null-kind contexts, controls that
    /// can't be loaded and controls already typed are left as they are.
    /// </summary>
    internal void ResolveControl(ActiveXControlContext context, Shape shape, Diagram diagram)
    {
        if (context.IsNullKind())
        {
            return;
        }

        if (context.control == null)
        {
            LoadControlData(context, shape, diagram);
        }

        if (context.control == null)
        {
            return;
        }

        if (context.control.Type == ControlType.Unknown)
        {
            UnknownControl unknown = (UnknownControl)context.control;
            if (unknown.PersistenceType == ActiveXPersistenceType.StreamInit)
            {
                context.control = ParseControl(unknown, shape);
            }
        }
    }

    /// <summary>
    /// Builds the typed control from its class id and, unless the type is Unknown, reads its
    /// properties from a second named stream of the same compound document. Types with no case
    /// below come back with only what CreateControl set.
    /// </summary>
    private ActiveXControl ParseControl(UnknownControl unknown, Shape shape)
    {
        // Stored in the field because the block readers and ReadPictures work on this.control.
        control = CreateControl(unknown, shape);
        if (control.Type == ControlType.Unknown)
        {
            return control;
        }

        byte[] bytes = unknown.Data;
        CompoundDocument document = new CompoundDocument(new MemoryStream(bytes));
        MemoryStream stream = document.GetRootStorage().OpenStream(StringTable.GetString2(-231419482));
        if (stream != null)
        {
            data = stream.GetBuffer();
        }

        // The first block sits at the start of the stream.
        blockStart = 0;
        switch (control.Type)
        {
            case ControlType.ComboBox:
            case ControlType.CheckBox:
            case ControlType.ListBox:
            case ControlType.TextBox:
            case ControlType.RadioButton:
            case ControlType.ToggleButton:
                ReadMorphControl();
                break;
            case ControlType.Image:
                ReadImageControl();
                break;
            case ControlType.CommandButton:
            case ControlType.Label:
                ReadCaptionControl();
                break;
            case ControlType.SpinButton:
            case ControlType.ScrollBar:
                ReadScrollControl();
                break;
        }

        return control;
    }

    /// <summary>
    /// Reads the main block of a SpinButton or ScrollBar. The 32-bit mask, set on the control, says
    /// which fields are present; each present field is read in fixed order, and an absent one takes
    /// no space. Scroll bars read MousePointer early, pad most integers to 4 bytes and have
    /// LargeChange and ProportionalThumb, while spin buttons read MousePointer late as one byte.
    /// Values land in GeometryData members by position, for example Min in Length and Max in
    /// Offset.
    /// </summary>
    private void ReadScrollControl()
    {
        GeometryData properties = (GeometryData)control.ControlData;
        // Skips the block's first two bytes; the next two hold the block's content size.
        position = blockStart + 2;
        int size = BitConverter.ToInt16(data, position);
        position += 2;
        bool isScrollBar = control.Type == ControlType.ScrollBar;
        control.PropertyMask = BitConverter.ToInt32(data, position);
        position += 4;
        if (control.HasProperty(PropertyId.ForeColor))
        {
            properties.ForeColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.BackColor))
        {
            properties.BackColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.VariousPropertyBits))
        {
            properties.PropertyBits = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (isScrollBar && control.HasProperty(PropertyId.MousePointer))
        {
            properties.MousePointer = data[position];
            // MousePointer is one byte but takes two bytes in a scroll bar block.
            position += 2;
        }

        if (control.HasProperty(PropertyId.Min))
        {
            if (isScrollBar)
            {
                position += BinaryUtil.GetPadding(position - blockStart, 4);
            }

            properties.Length = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.Max))
        {
            if (isScrollBar)
            {
                position += BinaryUtil.GetPadding(position - blockStart, 4);
            }

            properties.Offset = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.Position))
        {
            if (isScrollBar)
            {
                position += BinaryUtil.GetPadding(position - blockStart, 4);
            }

            properties.Tag = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.PrevEnabled))
        {
            if (isScrollBar)
            {
                position += BinaryUtil.GetPadding(position - blockStart, 4);
            }

            properties.Step = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.NextEnabled))
        {
            if (isScrollBar)
            {
                position += BinaryUtil.GetPadding(position - blockStart, 4);
            }

            properties.Divisor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.SmallChange))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            properties.Multiplier = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (isScrollBar && control.HasProperty(PropertyId.LargeChange))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            properties.Factor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.Orientation))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            int orientation = BitConverter.ToInt32(data, position);
            // A stored -1 becomes 3; any other value is cast to byte, so 1 stays 1 and 256 becomes
            // 0.
            properties.Kind = (byte)(orientation == -1 ? 3 : orientation);
            position += 4;
        }

        if (isScrollBar && control.HasProperty(PropertyId.ProportionalThumb))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            // A 2-byte field.
            properties.Count = BitConverter.ToInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.Delay))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            properties.Stride = BitConverter.ToInt32(data, position);
            position += 4;
        }

        // The block holds only a 2-byte slot for the icon; its bytes follow the block and are read
        // by ReadStreamData below.
        if (control.HasProperty(PropertyId.MouseIcon))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            position += 2;
        }

        if (!isScrollBar && control.HasProperty(PropertyId.MousePointer))
        {
            properties.MousePointer = data[position];
            position++;
        }

        // Size, when present, starts on a 4-byte boundary from blockStart.
        position += BinaryUtil.GetPadding(position - blockStart, 4);
        if (control.HasProperty(PropertyId.Size))
        {
            properties.Width = BitConverter.ToInt32(data, position);
            position += 4;
            properties.Height = BitConverter.ToInt32(data, position);
            position += 4;
        }

        // Moves to the next block: with size 40 and blockStart 0, the next block starts at 44.
        blockStart += 4 + size;
        if (control.HasProperty(PropertyId.MouseIcon))
        {
            properties.MouseIcon = ReadStreamData();
        }
    }

    /// <summary>
    /// Reads the main block of a CommandButton or Label, then the picture blocks and the site block
    /// that follow it. The caption's size word is read among the fixed fields, but its text comes
    /// only after the padding and before Size, so captionLength must be kept until then. Border
    /// color, border style and special effect are read only for Label.
    /// </summary>
    private void ReadCaptionControl()
    {
        ControlData properties = control.ControlData;
        position = blockStart + 2;
        int size = BitConverter.ToInt16(data, position);
        position += 2;
        control.PropertyMask = BitConverter.ToInt32(data, position);
        position += 4;
        if (control.HasProperty(PropertyId.ForeColor))
        {
            properties.ForeColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.BackColor))
        {
            properties.BackColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.VariousPropertyBits))
        {
            properties.PropertyBits = BitConverter.ToInt32(data, position);
            position += 4;
        }

        // Holds the caption's size-and-flag word, later passed whole to ReadSizedString.
        int captionLength = 0;
        if (control.HasProperty(PropertyId.Caption))
        {
            captionLength = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.PicturePosition))
        {
            properties.PicturePosition = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.MousePointer))
        {
            properties.MousePointer = data[position];
            position++;
        }

        if (control.Type == ControlType.Label)
        {
            if (control.HasProperty(PropertyId.BorderColor))
            {
                position += BinaryUtil.GetPadding(position - blockStart, 4);
                properties.BorderColor = BitConverter.ToInt32(data, position);
                position += 4;
            }

            if (control.HasProperty(PropertyId.BorderStyle))
            {
                position += BinaryUtil.GetPadding(position - blockStart, 2);
                properties.BorderStyle = data[position];
                // Border style and special effect are single bytes stored in 2-byte slots.
                position += 2;
            }

            if (control.HasProperty(PropertyId.SpecialEffect))
            {
                position += BinaryUtil.GetPadding(position - blockStart, 2);
                properties.SpecialEffect = data[position];
                position += 2;
            }
        }

        if (control.HasProperty(PropertyId.Picture))
        {
            // Only a 2-byte slot here; the picture bytes follow the block.
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            position += 2;
        }

        if (control.HasProperty(PropertyId.Accelerator))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            properties.Accelerator = (char)BitConverter.ToUInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.MouseIcon))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            position += 2;
        }

        position += BinaryUtil.GetPadding(position - blockStart, 4);
        if (control.HasProperty(PropertyId.Caption))
        {
            properties.Caption = ReadSizedString(data, ref position, blockStart, captionLength);
        }

        if (control.HasProperty(PropertyId.Size))
        {
            properties.Width = BitConverter.ToInt32(data, position);
            position += 4;
            properties.Height = BitConverter.ToInt32(data, position);
            position += 4;
        }

        blockStart += 4 + size;
        // Picture then mouse icon blocks, then the site block; each call starts at the blockStart
        // the previous one left.
        this.ReadPictures(control);
        this.ReadSiteData(control.GetTextMeasurer());
    }

    /// <summary>
    /// Reads the main block shared by ComboBox, CheckBox, ListBox, TextBox, RadioButton and
    /// ToggleButton. The mask is eight bytes, and bit 0 of its fifth byte controls GroupName.
    /// Fields are stored in PropertyFlagSet members by position, for example MaxLength in sizeValue
    /// and ScrollBars in alignment. Three string size words (Value, Caption, GroupName) are read
    /// among the fixed fields, and their texts follow Size in that order. The mouse icon block
    /// comes before the picture block, then the site block, and for ComboBox and ListBox one more
    /// block if bytes remain.
    /// </summary>
    private void ReadMorphControl()
    {
        PropertyFlagSet properties = (PropertyFlagSet)control.ControlData;
        position = blockStart + 2;
        int size = BitConverter.ToInt16(data, position);
        position += 2;
        control.PropertyMask = BitConverter.ToInt32(data, position);
        // GroupName's presence comes from the second mask word, not from the first.
        control.SetProperty(PropertyId.GroupName, (data[position + 4] & 1) != 0);
        // Moves past both 4-byte mask words.
        position += 8;
        if (control.HasProperty(PropertyId.VariousPropertyBits))
        {
            properties.PropertyBits = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.BackColor))
        {
            properties.BackColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.ForeColor))
        {
            properties.ForeColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.MaxLength))
        {
            properties.sizeValue = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.BorderStyle))
        {
            properties.BorderStyle = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.ScrollBars))
        {
            properties.alignment = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.DisplayStyle))
        {
            properties.verticalAlign = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.MousePointer))
        {
            properties.MousePointer = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.PasswordChar))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            properties.fillChar = (char)BitConverter.ToUInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.ListWidth))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            properties.lineWeight = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.BoundColumn))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            properties.repeatCount = BitConverter.ToUInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.TextColumn))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            properties.lastIndex = BitConverter.ToUInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.ColumnCount))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            properties.step = BitConverter.ToUInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.ListRows))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            properties.depth = BitConverter.ToUInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.ColumnInfoCount))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            properties.indentLevel = BitConverter.ToUInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.MatchEntry))
        {
            properties.level = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.ListStyle))
        {
            properties.bold = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.ShowDropButtonWhen))
        {
            properties.italic = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.DropButtonStyle))
        {
            properties.underline = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.MultiSelect))
        {
            properties.strike = data[position];
            position++;
        }

        // Size words of the three strings, kept until their text is read after Size.
        int valueLength = 0;
        int captionLength = 0;
        int groupNameLength = 0;
        if (control.HasProperty(PropertyId.Value))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            valueLength = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.Caption))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            captionLength = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.PicturePosition))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            properties.PicturePosition = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.BorderColor))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            properties.BorderColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.SpecialEffect))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            properties.SpecialEffect = data[position];
            // SpecialEffect is one byte but occupies a 4-byte slot.
            position += 4;
        }

        if (control.HasProperty(PropertyId.MouseIcon))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            position += 2;
        }

        if (control.HasProperty(PropertyId.Picture))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            position += 2;
        }

        if (control.HasProperty(PropertyId.Accelerator))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            properties.Accelerator = (char)BitConverter.ToUInt16(data, position);
            position += 2;
        }

        if (control.HasProperty(PropertyId.GroupName))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            groupNameLength = BitConverter.ToInt32(data, position);
            position += 4;
        }

        position += BinaryUtil.GetPadding(position - blockStart, 4);
        if (control.HasProperty(PropertyId.Size))
        {
            properties.Width = BitConverter.ToInt32(data, position);
            position += 4;
            properties.Height = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.Value))
        {
            // Value text is stored in fontName.
            properties.fontName = ReadSizedString(data, ref position, blockStart, valueLength);
        }

        if (control.HasProperty(PropertyId.Caption))
        {
            properties.Caption = ReadSizedString(data, ref position, blockStart, captionLength);
        }

        if (control.HasProperty(PropertyId.GroupName))
        {
            properties.language = ReadSizedString(data, ref position, blockStart, groupNameLength);
        }

        blockStart += 4 + size;
        // Here the mouse icon block comes before the picture block, the reverse of ReadPictures.
        ReadPicturesMouseIconFirst(control);
        this.ReadSiteData(control.GetTextMeasurer());
        // The extra list block is read only when bytes remain beyond the blocks already consumed.
        if (blockStart < data.Length)
        {
            if (control.Type == ControlType.ComboBox || control.Type == ControlType.ListBox)
            {
                position = blockStart + 2;
                size = BitConverter.ToInt16(data, position);
                position += 2;
                properties.flags = BitConverter.ToInt32(data, position);
                position += 4;
                // Tests the flags word just read from this block, not the control's property mask.
                if (properties.HasFlag(PropertyId.ListIndex))
                {
                    properties.selectedIndex = BitConverter.ToInt32(data, position);
                    position += 4;
                }

                // Moves blockStart past the list block, using the same 4 + size rule as the main
                // block.
                blockStart += 4 + size;
            }
        }
    }

    /// <summary>
    /// Reads the main block of an Image control: its mask order differs from the other readers
    /// (BorderColor first, VariousPropertyBits near the end), it has no strings and no site block,
    /// and it ends by reading the picture blocks.
    /// </summary>
    private void ReadImageControl()
    {
        ControlData properties = control.ControlData;
        position = blockStart + 2;
        int size = BitConverter.ToInt16(data, position);
        position += 2;
        control.PropertyMask = BitConverter.ToInt32(data, position);
        position += 4;
        if (control.HasProperty(PropertyId.BorderColor))
        {
            properties.BorderColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.BackColor))
        {
            properties.BackColor = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.BorderStyle))
        {
            properties.BorderStyle = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.MousePointer))
        {
            properties.MousePointer = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.PictureSizeMode))
        {
            properties.PictureSizeMode = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.SpecialEffect))
        {
            properties.SpecialEffect = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.Picture))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            position += 2;
        }

        if (control.HasProperty(PropertyId.PictureAlignment))
        {
            properties.PictureAlignment = data[position];
            position++;
        }

        if (control.HasProperty(PropertyId.VariousPropertyBits))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 4);
            properties.PropertyBits = BitConverter.ToInt32(data, position);
            position += 4;
        }

        if (control.HasProperty(PropertyId.MouseIcon))
        {
            position += BinaryUtil.GetPadding(position - blockStart, 2);
            position += 2;
        }

        position += BinaryUtil.GetPadding(position - blockStart, 4);
        if (control.HasProperty(PropertyId.Size))
        {
            properties.Width = BitConverter.ToInt32(data, position);
            position += 4;
            properties.Height = BitConverter.ToInt32(data, position);
            position += 4;
        }

        blockStart += 4 + size;
        this.ReadPictures(control);
    }

    /// <summary>
    /// Reads the picture block, then the mouse icon block, each only when its mask bit is set. Each
    /// ReadStreamData call uses up one block and moves blockStart, so this order must match the
    /// order of the blocks in the stream.
    /// </summary>
    private void ReadPictures(ActiveXControl target)
    {
        if (target.HasProperty(PropertyId.Picture))
        {
            target.ControlData.Picture = ReadStreamData();
        }

        if (target.HasProperty(PropertyId.MouseIcon))
        {
            target.ControlData.MouseIcon = ReadStreamData();
        }
    }

    /// <summary>
    /// Same as ReadPictures with the two blocks in reverse order, for the layout ReadMorphControl
    /// reads.
    /// </summary>
    private void ReadPicturesMouseIconFirst(ActiveXControl target)
    {
        if (target.HasProperty(PropertyId.MouseIcon))
        {
            target.ControlData.MouseIcon = ReadStreamData();
        }

        if (target.HasProperty(PropertyId.Picture))
        {
            target.ControlData.Picture = ReadStreamData();
        }
    }

    /// <summary>
    /// Reads one picture-like block at blockStart: a 20-byte header is skipped, then a 4-byte
    /// length and that many bytes are copied. With blockStart 100 and length 8, bytes 124 to 131
    /// are returned and blockStart becomes 132. A negative length, or one longer than the bytes
    /// left, throws ArgumentOutOfRangeException.
    /// </summary>
    private byte[] ReadStreamData()
    {
        position = blockStart;
        position += 20;
        int length = BitConverter.ToInt32(data, position);
        position += 4;
        // Compares against the remaining count instead of adding to position, so a large length
        // can't overflow the check.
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
    /// Reads the site block that follows a control's main and picture blocks. If the SiteName mask
    /// bit is set, the name's size word is read, the name is decoded after 4-byte padding, and the
    /// measurer's metrics receive it.
    /// </summary>
    private void ReadSiteData(TextMeasurer measurer)
    {
        position = blockStart + 2;
        int size = BitConverter.ToInt16(data, position);
        position += 2;
        int mask = BitConverter.ToInt32(data, position);
        position += 4;
        int nameLength = 0;
        if ((mask & BinaryUtil.GetPropertyMask(PropertyId.SiteName)) != 0)
        {
            nameLength = BitConverter.ToInt32(data, position);
            position += 4;
        }

        // Padding is skipped even when no name follows; the block end comes from size, not from
        // position.
        position += BinaryUtil.GetPadding(position - blockStart, 4);
        // The site name is read only if its mask bit is set.
        if ((mask & BinaryUtil.GetPropertyMask(PropertyId.SiteName)) != 0)
        {
            measurer.Metrics().SetName(ReadSizedString(data, ref position, blockStart, nameLength));
        }

        // Moves past the site block, so a following list block starts at the right offset.
        blockStart += 4 + size;
    }
}
