/*
 * Serializes an ActiveX control into a compound-file storage that holds two streams, and returns
 * the storage as bytes. WriteStorage calls ConstructCommonStream and then ConstructSpecificStream.
 * Each of these picks a per-type writer by ControlType, and the writer emits one or more records
 * into the shared controlsInptStream. Every record opens with WriteCommonPropertiesHeader, which
 * resets recLen; the Write overloads then append flagged values aligned from the record start,
 * while queued values and picture payloads are appended by FlushList and FlushPictureList, and
 * WriteRecordSize patches the length into the header. The queues and pad table are created only in
 * ConstructCommonStream, so the specific stream relies on that call having run first.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Diagram;
using Aspose.Diagram.ActiveXControls;

/// <summary>
/// Writes an <see cref="ActiveXControl"/> into its compound storage.
/// </summary>
internal sealed class ControlSerializer
{
    /// <summary>
    /// Stream for whichever of the two streams is being built. ConstructCommonStream and
    /// ConstructSpecificStream each replace it with a fresh MemoryStream.
    /// </summary>
    private MemoryStream controlsInptStream;
    /// <summary>
    /// Bytes in the current record, counting its 4-byte header. Alignment in the Write overloads
    /// and the size patched by WriteRecordSize are both computed from it.
    /// </summary>
    private int recLen;
    private ActiveXControl activeXControl;
    /// <summary>
    /// Byte arrays queued for the current record, such as the width and height from WriteSize.
    /// FlushList appends them after the padded fixed part, adds them to recLen, and empties the
    /// list.
    /// </summary>
    private ArrayList recListData;
    /// <summary>
    /// Picture payloads queued by Write(byte[]). FlushPictureList writes them after the record's
    /// size has been patched, so they are not counted in recLen.
    /// </summary>
    private ArrayList recListByteArrayData;
    /// <summary>
    /// Zero-filled arrays indexed by the number of pad bytes needed (1 to 3). Index 0 is null
    /// because no padding is ever queued for it.
    /// </summary>
    private byte[][] padBytesOfSizes;

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="item">A Visio activeX control.</param>
    internal ControlSerializer(ActiveXControl item)
    {
        activeXControl = item;
    }

    /// <summary>
    /// Builds the common stream before the specific one. That order matters beyond stream
    /// placement, because ConstructCommonStream creates recListData, recListByteArrayData and
    /// padBytesOfSizes, which the specific writers reuse.
    /// </summary>
    internal Byte[] WriteStorage()
    {
        #region Prepare Storage
        PackageFolder compoundFile;
        MemoryStream mstream;
        // The storage's class id follows the control's type, so two controls of the same type
        // share a class id.
        Guid guid = FileFormatUtil.GetControlClassId(activeXControl.Type);

        //Initializes the storage folder with the control's class id
        compoundFile = new PackageFolder(guid);

        //Writes the control properties to the first stream
        Byte[] buf;
        buf = ConstructCommonStream();
        mstream = new MemoryStream();
        mstream.Write(buf, 0, buf.Length);
        compoundFile.AddStream(StringTable.GetString2(-231419570), mstream);

        //Writes the control specific properties to the second stream
        MemoryStream mstream2 = new MemoryStream();
        Byte[] buf2;
        // Building this stream replaces controlsInptStream, so the common stream's bytes must
        // already be copied into buf before this call, as they are.
        buf2 = ConstructSpecificStream();
        mstream2.Write(buf2, 0, buf2.Length);
        compoundFile.AddStream(StringTable.GetString2(-231419482), mstream2);

        //Finishes the creation of compound file for the control and store the bytes
        CompoundDocument sw = new CompoundDocument(compoundFile);
        MemoryStream mstream3 = new MemoryStream();
        // CompoundDocument serializes the folder with both streams, and the returned array is the
        // whole storage rather than either stream alone.
        sw.WriteTo(mstream3);
        mstream3.Position = 0;
        return mstream3.ToArray();
        #endregion
    }

    /// <summary>
    /// Types not listed, including Unknown, write nothing, and the method returns an empty array.
    /// ListBox is written by WriteListBoxSpec here but by WriteGeneralData in the common stream.
    /// </summary>
    private Byte[] ConstructSpecificStream()
    {
        controlsInptStream = new MemoryStream();
        switch (activeXControl.Type)
        {
            case ControlType.CommandButton:
            case ControlType.Label:
                WriteButtonAndLabelSpec();
                break;
            case ControlType.Image:
                WriteImageSpec();
                break;
            case ControlType.SpinButton:
            case ControlType.ScrollBar:
                WriteScrollBarSpec();
                break;
            case ControlType.ListBox:
                WriteListBoxSpec();
                break;
            case ControlType.ComboBox:
            case ControlType.CheckBox:
            case ControlType.TextBox:
            case ControlType.RadioButton:
            case ControlType.ToggleButton:
                WriteTextBoxSpec();
                break;
        }
        controlsInptStream.Flush();
        Byte[] mstreamBytes = controlsInptStream.ToArray();
        return mstreamBytes;
    }

    /// <summary>
    /// Emits the property record, then any picture payloads, then a separate font record, and
    /// finally an optional selection record, each record with its own header.
    /// </summary>
    private void WriteTextBoxSpec()
    {
        ControlData tb = activeXControl.ActiveXControlProperties;
        PropertyFlagSet tbe = (PropertyFlagSet)activeXControl.ActiveXControlProperties;

        WriteCommonPropertiesHeader();
        int tmpVal = this.activeXControl.Mask;
        int groupNameBit = PropertyFlagSet.ToFlagBit(PropertyId.GroupName);
        bool hasGroupName = false;
        // As in WriteGeneralData, the group-name bit is moved out of the mask and written as its
        // own 1 or 0 value right after it.
        if ((tmpVal & groupNameBit) != 0)
        {
            tmpVal &= ~groupNameBit;
            hasGroupName = true;
        }
        Write(tmpVal);
        Write(hasGroupName ? 1 : 0);

        if (this.activeXControl.IsFlagSet(PropertyId.VariousPropertyBits))
        {
            Write(tb.VariousPropertyBits);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.BackColor))
        {
            Write(tb.BackColor);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.ForeColor))
        {
            Write(tb.ForeColor);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.BorderStyle))
        {
            Write(tb.BorderStyle);
        }
        this.activeXControl.IsFlagSet(PropertyId.ScrollBars);
        if (this.activeXControl.IsFlagSet(PropertyId.DisplayStyle))
        {
            Write((int)tbe.verticalAlign);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.MousePointer))
        {
            Write(tb.MousePointer);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.Size))
        {
            WriteSize();
        }
        if (this.activeXControl.IsFlagSet(PropertyId.PicturePosition))
        {
            Write(tb.PicturePosition);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.BorderColor))
        {
            Write(tb.BorderColor);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.SpecialEffect))
        {
            Write((int)tb.SpecialEffect);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
        {
            Write(tb.MouseIcon);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.Picture))
        {
            Write(tb.Picture);
        }
        if (this.activeXControl.IsFlagSet(PropertyId.Accelerator))
        {
            Write((short)tb.Accelerator);
        }

        // Two fixed ints go in after the flagged values. PadToDword between them keeps the second
        // on a 4-byte boundary, and FlushList then appends the queued size after it.
        Write(-2147483647);
        PadToDword();

        Write(-2147483638);
        FlushList();

        // The choice between 49 and 48 depends only on whether fontName equals the table string;
        // any other name, including null, gives 48.
        if (tbe.fontName == StringTable.GetString2(-231419467))
            Write(49);
        else
            Write(48);

        // The caption goes in through Write(String), with no length prefix and no alignment, and
        // is followed by a zero int that Write(int) aligns first.
        if (activeXControl.IsFlagSet(PropertyId.Caption))
        {
            Write(tb.Caption);
            Write(0);
        }

        // The size patched here covers everything since the header, including the caption and the
        // trailing zero.
        WriteRecordSize();
        FlushPictureList();
        WriteFontDataOfTextBox();
        WriteSelectionData();
    }

    /// <summary>
    /// Writes the mask followed by a zero and three fixed ints, then only the flagged values listed
    /// below. Picture payloads and a button-style font record follow the property record.
    /// </summary>
    private void WriteListBoxSpec()
    {
        ControlData lb = this.activeXControl.ActiveXControlProperties;
        WriteCommonPropertiesHeader();

        Write(this.activeXControl.Mask);
        Write(0);

        Write(515);
        Write(2540);
        Write(2540);

        this.activeXControl.IsFlagSet(PropertyId.ForeColor);
        this.activeXControl.IsFlagSet(PropertyId.BackColor);

        if (this.activeXControl.IsFlagSet(PropertyId.VariousPropertyBits))
            Write(lb.VariousPropertyBits);

        if (this.activeXControl.IsFlagSet(PropertyId.Caption))
            WriteFlaggedString(lb.Caption);

        if (this.activeXControl.IsFlagSet(PropertyId.PicturePosition))
            Write(lb.PicturePosition);

        if (this.activeXControl.IsFlagSet(PropertyId.Size))
            WriteSize();

        if (this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(lb.MousePointer);

        if (activeXControl.Type == ControlType.Label)
        {
            if (this.activeXControl.IsFlagSet(PropertyId.BorderColor))
                Write(lb.BorderColor);

            if (this.activeXControl.IsFlagSet(PropertyId.BorderStyle))
                Write((short)lb.BorderStyle);

            if (this.activeXControl.IsFlagSet(PropertyId.SpecialEffect))
                Write((short)lb.SpecialEffect);
        }

        if (this.activeXControl.IsFlagSet(PropertyId.Picture))
            Write(lb.Picture);

        if (this.activeXControl.IsFlagSet(PropertyId.Accelerator))
            Write((short)lb.Accelerator);

        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
            Write(lb.MouseIcon);

        // Padding before FlushList places the queued size on a 4-byte boundary relative to the
        // record start.
        PadToDword();
        FlushList();
        WriteRecordSize();
        FlushPictureList();
        WriteFontDataOfButton();
    }

    /// <summary>
    /// Follows the same sequence as WriteImageData: one property record and its picture payloads,
    /// with no font record.
    /// </summary>
    private void WriteImageSpec()
    {
        ControlData ii = activeXControl.ActiveXControlProperties;
        this.WriteCommonPropertiesHeader();

        Write(this.activeXControl.Mask);

        if (this.activeXControl.IsFlagSet(PropertyId.BorderColor))
            Write(ii.BorderColor);

        if (this.activeXControl.IsFlagSet(PropertyId.BackColor))
            Write(ii.BackColor);

        if (this.activeXControl.IsFlagSet(PropertyId.BorderStyle))
            Write(ii.BorderStyle);

        if (this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(ii.MousePointer);

        if (this.activeXControl.IsFlagSet(PropertyId.PictureSizeMode))
            Write(ii.PictureSizeMode);

        if (this.activeXControl.IsFlagSet(PropertyId.SpecialEffect))
            Write(ii.SpecialEffect);

        if (this.activeXControl.IsFlagSet(PropertyId.Size))
            WriteSize();

        if (this.activeXControl.IsFlagSet(PropertyId.Picture))
            Write(ii.Picture);

        if (this.activeXControl.IsFlagSet(PropertyId.PictureAlignment))
            Write(ii.PictureAlignment);

        if (this.activeXControl.IsFlagSet(PropertyId.VariousPropertyBits))
            Write(ii.VariousPropertyBits);

        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
            Write(ii.MouseIcon);

        PadToDword();
        FlushList();
        WriteRecordSize();
        FlushPictureList();
    }

    /// <summary>
    /// Unlike WriteButtonAndLabelData, it writes no ForeColor, BackColor, VariousPropertyBits or
    /// Label BorderStyle values. So the field layout differs between the two streams for the same
    /// mask.
    /// </summary>
    private void WriteButtonAndLabelSpec()
    {
        ControlData cb = activeXControl.ActiveXControlProperties;
        WriteCommonPropertiesHeader();

        Write(this.activeXControl.Mask);

        this.activeXControl.IsFlagSet(PropertyId.ForeColor);
        this.activeXControl.IsFlagSet(PropertyId.BackColor);

        if (this.activeXControl.IsFlagSet(PropertyId.Caption))
            WriteFlaggedString(cb.Caption);

        if (this.activeXControl.IsFlagSet(PropertyId.PicturePosition))
            Write(cb.PicturePosition);

        if (this.activeXControl.IsFlagSet(PropertyId.Size))
            WriteSize();

        if (this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(cb.MousePointer);

        if (activeXControl.Type == ControlType.Label)
        {
            if (this.activeXControl.IsFlagSet(PropertyId.BorderColor))
                Write(cb.BorderColor);

            this.activeXControl.IsFlagSet(PropertyId.BorderStyle);

            if (this.activeXControl.IsFlagSet(PropertyId.SpecialEffect))
                Write((short)cb.SpecialEffect);
        }

        if (this.activeXControl.IsFlagSet(PropertyId.Picture))
            Write(cb.Picture);

        if (this.activeXControl.IsFlagSet(PropertyId.Accelerator))
            Write((short)cb.Accelerator);

        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
            Write(cb.MouseIcon);

        PadToDword();
        FlushList();
        WriteRecordSize();
        FlushPictureList();
        WriteFontDataOfButton();
    }

    /// <summary>
    /// Mirrors WriteScrollBarData with three differences: a fixed int after the mask, two fixed
    /// queued values in place of WriteSize, and no Position value.
    /// </summary>
    private void WriteScrollBarSpec()
    {
        // The cast throws InvalidCastException if the control's properties are not GeometryData.
        GeometryData sb = (GeometryData)activeXControl.ActiveXControlProperties;
        WriteCommonPropertiesHeader();

        Write(this.activeXControl.Mask);
        Write(21532);
        if (this.activeXControl.IsFlagSet(PropertyId.ForeColor))
            Write(sb.ForeColor);

        if (this.activeXControl.IsFlagSet(PropertyId.BackColor))
            Write(sb.BackColor);

        if (this.activeXControl.IsFlagSet(PropertyId.VariousPropertyBits))
            Write(sb.VariousPropertyBits);

        int foo;
        if (this.activeXControl.IsFlagSet(PropertyId.Size))
        {
            // Queues two fixed 4-byte values in the slot where WriteSize would queue the width and
            // height. They are still appended by FlushList after padding.
            recListData.Add(new byte[] { (byte)0xc2, (byte)0x01, (byte)0x00, (byte)0x00 });
            recListData.Add(new byte[] { (byte)0xca, (byte)0x08, (byte)0x00, (byte)0x00 });
        }

        // MousePointer is written at a different position per type: here for ScrollBar, and after
        // MouseIcon for SpinButton.
        if ((activeXControl.Type == ControlType.ScrollBar) && this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(sb.MousePointer);

        if (this.activeXControl.IsFlagSet(PropertyId.Min))
            Write(sb.Length);

        if (this.activeXControl.IsFlagSet(PropertyId.Max))
            Write(sb.Offset);

        this.activeXControl.IsFlagSet(PropertyId.Position);

        if (this.activeXControl.IsFlagSet(PropertyId.PrevEnabled))
            Write(sb.Step);

        if (this.activeXControl.IsFlagSet(PropertyId.NextEnabled))
            Write(sb.Divisor);

        if (this.activeXControl.IsFlagSet(PropertyId.SmallChange))
            Write(sb.Multiplier);

        if ((activeXControl.Type == ControlType.ScrollBar) && this.activeXControl.IsFlagSet(PropertyId.LargeChange))
            Write(sb.Factor);

        if (this.activeXControl.IsFlagSet(PropertyId.Orientation))
        {
            int orientation;
            // Kind is written unchanged except that 3 becomes -1. For example, Kind 1 writes 1 and
            // Kind 3 writes -1.
            if (sb.Kind != 3)
                orientation = sb.Kind;
            else
                orientation = -1;
            foo = orientation;
            Write(foo);
        }

        if ((activeXControl.Type == ControlType.ScrollBar) && this.activeXControl.IsFlagSet(PropertyId.ProportionalThumb))
            Write((short)sb.Count);

        if (this.activeXControl.IsFlagSet(PropertyId.Delay))
            Write(sb.Stride);

        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
            Write(sb.MouseIcon);

        if ((activeXControl.Type == ControlType.SpinButton) && this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(sb.MousePointer);

        PadToDword();
        FlushList();
        WriteRecordSize();
        FlushPictureList();
        WriteFontDataOfButton();
    }

    /// <summary>
    /// An Unknown control returns its stored Bits unchanged. In that case none of the queues or the
    /// pad table are created here.
    /// </summary>
    private byte[] ConstructCommonStream()
    {
        UnknownControl unknownControl;
        if (activeXControl.Type == ControlType.Unknown)
        {
            unknownControl = (UnknownControl)this.activeXControl;
            return unknownControl.Bits;
        }

        controlsInptStream = new MemoryStream();
        recListData = new ArrayList();
        recListByteArrayData = new ArrayList();
        //pad data indexed by the number of bytes needed
        padBytesOfSizes = new byte[][]{
                                    null,
                                    new byte[]{0x00},
                                    new byte[]{0x00, 0x00},
                                    new byte[]{0x00, 0x00, 0x00}
                                };

        // The prefix is 12 + 16 = 28 bytes, a multiple of 4. So alignment measured from each
        // record start also holds relative to the stream start. recLen does not count this prefix.
        controlsInptStream.Write(BinaryUtil.ControlInit, 0, 12);   //write init bytes to first 12 bytes for inptStream
        controlsInptStream.Write(this.activeXControl.Mask2, 0, 16);       //extract mask

        switch (activeXControl.Type)
        {
            case ControlType.CommandButton:
            case ControlType.Label:
                WriteButtonAndLabelData();
                break;
            case ControlType.Image:
                WriteImageData();
                break;
            case ControlType.SpinButton:
            case ControlType.ScrollBar:
                WriteScrollBarData();
                break;
            case ControlType.ComboBox:
            case ControlType.CheckBox:
            case ControlType.ListBox:
            case ControlType.TextBox:
            case ControlType.RadioButton:
            case ControlType.ToggleButton:
                WriteGeneralData();
                break;
        }

        controlsInptStream.Flush();
        Byte[] controlsInptStreamBytes = controlsInptStream.ToArray();
        return controlsInptStreamBytes;
    }

    /// <summary>
    /// Writes one property record, its picture payloads, then a font record. Only Label adds the
    /// border values, with BorderStyle and SpecialEffect narrowed to shorts.
    /// </summary>
    private void WriteButtonAndLabelData()
    {
        ControlData cb = activeXControl.ActiveXControlProperties;

        WriteCommonPropertiesHeader();

        Write(this.activeXControl.Mask);

        if (this.activeXControl.IsFlagSet(PropertyId.ForeColor))
            Write(cb.ForeColor);

        if (this.activeXControl.IsFlagSet(PropertyId.BackColor))
            Write(cb.BackColor);

        if (this.activeXControl.IsFlagSet(PropertyId.VariousPropertyBits))
            Write(cb.VariousPropertyBits);

        if (this.activeXControl.IsFlagSet(PropertyId.Caption))
            WriteFlaggedString(cb.Caption);

        if (this.activeXControl.IsFlagSet(PropertyId.PicturePosition))
            Write(cb.PicturePosition);

        if (this.activeXControl.IsFlagSet(PropertyId.Size))
            WriteSize();

        if (this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(cb.MousePointer);

        if (activeXControl.Type == ControlType.Label)
        {
            if (this.activeXControl.IsFlagSet(PropertyId.BorderColor))
                Write(cb.BorderColor);

            if (this.activeXControl.IsFlagSet(PropertyId.BorderStyle))
                Write((short)cb.BorderStyle);

            if (this.activeXControl.IsFlagSet(PropertyId.SpecialEffect))
                Write((short)cb.SpecialEffect);
        }

        if (this.activeXControl.IsFlagSet(PropertyId.Picture))
            Write(cb.Picture);

        if (this.activeXControl.IsFlagSet(PropertyId.Accelerator))
            Write((short)cb.Accelerator);

        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
            Write(cb.MouseIcon);

        PadToDword();
        FlushList();
        WriteRecordSize();
        FlushPictureList();
        WriteFontDataOfButton();
    }

    /// <summary>
    /// Field order here follows the flag checks, and each value is written only when its flag is
    /// set. A short (2-byte aligned) followed by an int can leave 2 pad bytes: recLen 10 after a
    /// short pads to 12 before the int.
    /// </summary>
    private void WriteGeneralData()
    {
        PropertyFlagSet ad = (PropertyFlagSet)activeXControl.ActiveXControlProperties;
        WriteCommonPropertiesHeader();
        // The mask is written with the group name bit cleared, and the group name bit follows as
        // its own 1 or 0 value.
        int mask = activeXControl.Mask;
        int groupNameBit = PropertyFlagSet.ToFlagBit(PropertyId.GroupName);
        if ((mask & groupNameBit) != 0)
        {
            mask &= ~groupNameBit;
        }
        Write(mask);
        Write((activeXControl.Mask & groupNameBit) != 0 ? 1 : 0);

        if (this.activeXControl.IsFlagSet(PropertyId.VariousPropertyBits))
            Write(ad.VariousPropertyBits);

        if (this.activeXControl.IsFlagSet(PropertyId.BackColor))
            Write(ad.BackColor);

        if (this.activeXControl.IsFlagSet(PropertyId.ForeColor))
            Write(ad.ForeColor);

        if (this.activeXControl.IsFlagSet(PropertyId.MaxLength))
            Write(ad.sizeValue);

        if (this.activeXControl.IsFlagSet(PropertyId.BorderStyle))
            Write(ad.BorderStyle);

        if (this.activeXControl.IsFlagSet(PropertyId.ScrollBars))
            Write(ad.alignment);

        if (this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(ad.MousePointer);

        if (this.activeXControl.IsFlagSet(PropertyId.PasswordChar))
            Write((short)ad.fillChar);

        if (this.activeXControl.IsFlagSet(PropertyId.ListWidth))
            Write(ad.lineWeight);

        if (this.activeXControl.IsFlagSet(PropertyId.BoundColumn))
            Write((short)ad.repeatCount);

        if (this.activeXControl.IsFlagSet(PropertyId.TextColumn))
            Write((short)ad.lastIndex);

        if (this.activeXControl.IsFlagSet(PropertyId.ColumnCount))
            Write((short)ad.step);

        if (this.activeXControl.IsFlagSet(PropertyId.ListRows))
            Write((short)ad.depth);

        if (this.activeXControl.IsFlagSet(PropertyId.ColumnInfoCount))
            Write((short)ad.indentLevel);

        if (this.activeXControl.IsFlagSet(PropertyId.MatchEntry))
            Write(ad.level);

        if (this.activeXControl.IsFlagSet(PropertyId.ListStyle))
            Write(ad.bold);

        if (this.activeXControl.IsFlagSet(PropertyId.ShowDropButtonWhen))
            Write(ad.italic);

        if (this.activeXControl.IsFlagSet(PropertyId.DropButtonStyle))
            Write(ad.underline);

        if (this.activeXControl.IsFlagSet(PropertyId.MultiSelect))
            Write(ad.strike);

        // Under the Value flag, the fontName member is written as a flagged string, not a value
        // property.
        if (this.activeXControl.IsFlagSet(PropertyId.Value))
            WriteFlaggedString(ad.fontName);

        if (this.activeXControl.IsFlagSet(PropertyId.Caption))
            WriteFlaggedString(ad.Caption);

        if (this.activeXControl.IsFlagSet(PropertyId.PicturePosition))
            Write(ad.PicturePosition);

        if (this.activeXControl.IsFlagSet(PropertyId.BorderColor))
            Write(ad.BorderColor);

        if (this.activeXControl.IsFlagSet(PropertyId.SpecialEffect))
            Write((int)ad.SpecialEffect);

        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
            Write(ad.MouseIcon);

        if (this.activeXControl.IsFlagSet(PropertyId.Picture))
            Write(ad.Picture);

        if (this.activeXControl.IsFlagSet(PropertyId.Accelerator))
            Write((short)ad.Accelerator);

        // The GroupName bit was cleared from the mask written above, but its string is still
        // emitted here when the flag is set. Its presence is carried by the separate 1 or 0 value.
        if (this.activeXControl.IsFlagSet(PropertyId.GroupName))
            WriteFlaggedString(ad.language);

        // After the property record and its picture payloads, WriteSelectionData may append one
        // more record.
        PadToDword();
        FlushList();
        WriteRecordSize();
        FlushPictureList();
        WriteSelectionData();
    }

    /// <summary>
    /// Adds a record only when selectedIndex is not -1 and the ExtraData flag is set; otherwise
    /// nothing is written. The record holds flags and then the index, each as an aligned int.
    /// </summary>
    private void WriteSelectionData()
    {
        PropertyFlagSet flagSet = (PropertyFlagSet)activeXControl.ActiveXControlProperties;
        if (flagSet.selectedIndex != -1 && flagSet.HasFlag(PropertyId.ExtraData))
        {
            WriteCommonPropertiesHeader();
            Write(flagSet.flags);
            Write(flagSet.selectedIndex);
            WriteRecordSize();
        }
    }

    /// <summary>
    /// Writes a single property record followed by any picture payloads. No font record follows for
    /// images.
    /// </summary>
    private void WriteImageData()
    {
        ControlData ii = activeXControl.ActiveXControlProperties;
        WriteCommonPropertiesHeader();

        Write(this.activeXControl.Mask);

        if (this.activeXControl.IsFlagSet(PropertyId.BorderColor))
            Write(ii.BorderColor);

        if (this.activeXControl.IsFlagSet(PropertyId.BackColor))
            Write(ii.BackColor);

        if (this.activeXControl.IsFlagSet(PropertyId.BorderStyle))
            Write(ii.BorderStyle);

        if (this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(ii.MousePointer);

        if (this.activeXControl.IsFlagSet(PropertyId.PictureSizeMode))
            Write(ii.PictureSizeMode);

        if (this.activeXControl.IsFlagSet(PropertyId.SpecialEffect))
            Write(ii.SpecialEffect);

        if (this.activeXControl.IsFlagSet(PropertyId.Size))
            WriteSize();

        if (this.activeXControl.IsFlagSet(PropertyId.Picture))
            Write(ii.Picture);

        if (this.activeXControl.IsFlagSet(PropertyId.PictureAlignment))
            Write(ii.PictureAlignment);

        if (this.activeXControl.IsFlagSet(PropertyId.VariousPropertyBits))
            Write(ii.VariousPropertyBits);

        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
            Write(ii.MouseIcon);

        PadToDword();
        FlushList();
        WriteRecordSize();
        FlushPictureList();
    }

    /// <summary>
    /// For ScrollBar, MousePointer, LargeChange and ProportionalThumb values are written. For
    /// SpinButton, only MousePointer is written, placed after MouseIcon.
    /// </summary>
    private void WriteScrollBarData()
    {
        GeometryData sb = (GeometryData)activeXControl.ActiveXControlProperties;
        WriteCommonPropertiesHeader();

        Write(this.activeXControl.Mask);
        if (this.activeXControl.IsFlagSet(PropertyId.ForeColor))
            Write(sb.ForeColor);

        if (this.activeXControl.IsFlagSet(PropertyId.BackColor))
            Write(sb.BackColor);

        if (this.activeXControl.IsFlagSet(PropertyId.VariousPropertyBits))
            Write(sb.VariousPropertyBits);

        if (this.activeXControl.IsFlagSet(PropertyId.Size))
            WriteSize();

        if ((activeXControl.Type == ControlType.ScrollBar) && this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(sb.MousePointer);

        if (this.activeXControl.IsFlagSet(PropertyId.Min))
            Write(sb.Length);

        if (this.activeXControl.IsFlagSet(PropertyId.Max))
            Write(sb.Offset);

        // In the common stream Position writes Tag, while the specific stream skips Position.
        if (this.activeXControl.IsFlagSet(PropertyId.Position))
            Write(sb.Tag);

        if (this.activeXControl.IsFlagSet(PropertyId.PrevEnabled))
            Write(sb.Step);

        if (this.activeXControl.IsFlagSet(PropertyId.NextEnabled))
            Write(sb.Divisor);

        if (this.activeXControl.IsFlagSet(PropertyId.SmallChange))
            Write(sb.Multiplier);

        if ((activeXControl.Type == ControlType.ScrollBar) && this.activeXControl.IsFlagSet(PropertyId.LargeChange))
            Write(sb.Factor);

        if (this.activeXControl.IsFlagSet(PropertyId.Orientation))
        {
            int orientation;
            if (sb.Kind != 3)
                orientation = sb.Kind;
            else
                orientation = -1;
            int foo = orientation;
            Write(foo);
        }

        if ((activeXControl.Type == ControlType.ScrollBar) && this.activeXControl.IsFlagSet(PropertyId.ProportionalThumb))
            Write((short)sb.Count);

        if (this.activeXControl.IsFlagSet(PropertyId.Delay))
            Write(sb.Stride);

        if (this.activeXControl.IsFlagSet(PropertyId.MouseIcon))
            Write(sb.MouseIcon);

        if ((activeXControl.Type == ControlType.SpinButton) && this.activeXControl.IsFlagSet(PropertyId.MousePointer))
            Write(sb.MousePointer);

        PadToDword();
        FlushList();
        WriteRecordSize();
        FlushPictureList();
        WriteFontDataOfButton();
    }

    /// <summary>
    /// Writes a separate font record: a fixed int, the properties' BorderColor, optional effect
    /// bits, size, charset and weight, then a fixed int and the font name.
    /// </summary>
    private void WriteFontDataOfTextBox()
    {
        TextMeasurer font = activeXControl.GetTextMeasurer();
        WriteCommonPropertiesHeader();
        int fontMask = 0;
        Write(53);
        Write(activeXControl.ActiveXControlProperties.BorderColor);
        fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontName);
        int effects = 0;
        // Effect bits combine as bold 1, italic 2, underline 4, strikeout 8. Bold plus underline
        // writes 5, and no effects writes nothing.
        if (font.IsBold())
            effects |= 1;
        if (font.IsItalic())
            effects |= 2;
        if (font.IsUnderline())
            effects |= 4;
        if (font.IsStrikeout())
            effects |= 8;
        if (effects != 0)
        {
            Write(effects);
            fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontEffects);
        }
        if (font.FontSize() > 0f)
        {
            // Size is divided by 2.42 and truncated toward zero. A size of 12 writes 4, since 12 /
            // 2.42 is about 4.96.
            Write((int)(font.FontSize() / 2.42));
            fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontHeight);
        }
        if (activeXControl.ActiveXControlProperties.CharacterSet != 0)
        {
            Write(activeXControl.ActiveXControlProperties.CharacterSet);
            fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontCharSet);
        }
        // Bold also writes a short 400 after the charset, in addition to bit 1 in the effects
        // value.
        if (font.IsBold())
        {
            Write((short)400);
            fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontWeight);
        }
        PadToDword();
        FlushList();
        Write(197120);
        // The name goes in as compact bytes with no length prefix and no alignment, followed by a
        // zero short that Write(short) aligns to 2 first.
        Write(font.FontName());
        Write((short)0);
        // This patches the size field at offset 2 of the header with recLen - 4, in the same way
        // as WriteRecordSize, and then seeks forward by recLen - 4 to the end of the record.
        controlsInptStream.Seek(-(recLen - 2), SeekOrigin.Current);
        controlsInptStream.Write(BitConverter.GetBytes((short)(recLen - 4)), 0, 2);
        controlsInptStream.Seek(recLen - 4, SeekOrigin.Current);
    }

    /// <summary>
    /// Same layout as WriteFontDataOfTextBox except for a different leading fixed int and the size,
    /// which is only truncated: 10.5 writes 10.
    /// </summary>
    private void WriteFontDataOfButton()
    {
        TextMeasurer font = activeXControl.GetTextMeasurer();
        WriteCommonPropertiesHeader();
        int fontMask = 0;
        Write(117);
        Write(activeXControl.ActiveXControlProperties.BorderColor);
        fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontName);
        int effects = 0;
        if (font.IsBold())
            effects |= 1;
        if (font.IsItalic())
            effects |= 2;
        if (font.IsUnderline())
            effects |= 4;
        if (font.IsStrikeout())
            effects |= 8;
        if (effects != 0)
        {
            Write(effects);
            fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontEffects);
        }
        if (font.FontSize() > 0f)
        {
            Write((int)font.FontSize());
            fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontHeight);
        }
        if (activeXControl.ActiveXControlProperties.CharacterSet != 0)
        {
            Write(activeXControl.ActiveXControlProperties.CharacterSet);
            fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontCharSet);
        }
        if (font.IsBold())
        {
            Write((short)400);
            fontMask |= BinaryUtil.GetMaskBit(PropertyId.FontWeight);
        }
        PadToDword();
        FlushList();
        Write(197120);
        Write(font.FontName());
        Write((short)0);
        controlsInptStream.Seek(-(recLen - 2), SeekOrigin.Current);
        controlsInptStream.Write(BitConverter.GetBytes((short)(recLen - 4)), 0, 2);
        controlsInptStream.Seek(recLen - 8, SeekOrigin.Current);
    }

    /// <summary>
    /// Writes the record version and reserves room for the record size.
    /// </summary>
    private void WriteCommonPropertiesHeader()
    {
        // The two skipped bytes are left for WriteRecordSize. Every header must be paired with
        // that call before the next header, because the next header resets recLen.
        controlsInptStream.WriteByte((byte)0);
        controlsInptStream.WriteByte((byte)2);
        controlsInptStream.Seek(2L, SeekOrigin.Current);
        recLen = 4;
    }

    /// <summary>
    /// Writes the size of the current record into its header.
    /// </summary>
    private void WriteRecordSize()
    {
        // For a header plus one int, recLen is 8. Seeking back 6 reaches header start + 2, the
        // size written is 4, and seeking forward 4 returns to the record end. Any seek or write
        // that is not counted in recLen before this call would misplace the patch.
        controlsInptStream.Seek(-(recLen - 2), SeekOrigin.Current);
        controlsInptStream.Write(BitConverter.GetBytes((short)(recLen - 4)), 0, 2);
        controlsInptStream.Seek(recLen - 4, SeekOrigin.Current);
    }

    /// <summary>
    /// Queued rather than written so that width and height land after the padded fixed part, when
    /// FlushList runs.
    /// </summary>
    private void WriteSize()
    {
        recListData.Add(BitConverter.GetBytes(activeXControl.ActiveXControlProperties.Width));
        recListData.Add(BitConverter.GetBytes(activeXControl.ActiveXControlProperties.Height));
    }

    /// <summary>
    /// Queues only the first two elements as separate arrays. An array with fewer than two throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void Write(int[] data)
    {
        recListData.Add(System.BitConverter.GetBytes(data[0]));
        recListData.Add(System.BitConverter.GetBytes(data[1]));
    }

    /// <summary>
    /// Writes a short -1 in the property area and queues the bytes, which FlushPictureList emits
    /// after the record.
    /// </summary>
    private void Write(byte[] data)
    {
        Write((short)-1);
        recListByteArrayData.Add(data);
    }

    /// <summary>
    /// Each payload is written as a 16-byte GUID, a fixed int, the payload length and the bytes.
    /// None of this enters recLen, so callers run it only after WriteRecordSize.
    /// </summary>
    private void FlushPictureList()
    {
        foreach (byte[] ar in recListByteArrayData)
        {
            controlsInptStream.Write(BinaryUtil.StdPictureGuid, 0, 16);
            controlsInptStream.Write(BitConverter.GetBytes(29804), 0, 4);
            controlsInptStream.Write(BitConverter.GetBytes(ar.Length), 0, 4);
            controlsInptStream.Write(ar, 0, ar.Length);
        }
        recListByteArrayData.Clear();
    }

    /// <summary>
    /// Writes the item count directly. Each item's high-bit length, body and padding are queued for
    /// FlushList.
    /// </summary>
    private void Write(String[] data)
    {
        Write(data.Length);     //write items count

        for (int i = 0; i < data.Length; i++)
        {
            String str = data[i];
            byte[] strEncoded = StringCodec.ToCompactBytes(str);
            int strLen = str.Length;
            // The length is the character count with the high bit set, not the encoded byte count:
            // "abc" gives 0x80000003.
            strLen |= unchecked((int)0x80000000);

            recListData.Add(BitConverter.GetBytes(strLen));
            recListData.Add(strEncoded);

            // Pads each body to 4 bytes: a 5-byte body is followed by padBytesOfSizes[3].
            int padInd = BinaryUtil.GetAlignPad(strEncoded.Length, 4);
            if (padInd != 0)
                recListData.Add(padBytesOfSizes[padInd]);
        }
    }

    /// <summary>
    /// Writes the queued arrays in insertion order and adds each to recLen, skipping nulls.
    /// Clearing the list keeps leftovers from leaking into the next record.
    /// </summary>
    private void FlushList()
    {
        foreach (byte[] data in recListData)
        {
            if (data != null)
            {
                controlsInptStream.Write(data, 0, data.Length);
                recLen += data.Length;
            }
        }
        recListData.Clear();
    }

    /// <summary>
    /// Aligns to 4 relative to the record start by seeking over pad bytes; recLen 6 becomes 8
    /// before the 4 bytes are written. In a MemoryStream, the skipped bytes read as zeros once a
    /// later write passes them.
    /// </summary>
    private void Write(int data)
    {
        int pad = BinaryUtil.GetAlignPad(recLen, 4);

        if (pad != 0)
        {
            controlsInptStream.Seek(pad, SeekOrigin.Current);
            recLen += pad;
        }

        controlsInptStream.Write(BitConverter.GetBytes(data), 0, 4);
        recLen += 4;
    }

    /// <summary>
    /// Only seeks, so the padding is materialized as zeros only if something is written after it.
    /// </summary>
    private void PadToDword()
    {
        int pad = BinaryUtil.GetAlignPad(recLen, 4);

        if (pad != 0)
        {
            controlsInptStream.Seek(pad, SeekOrigin.Current);
            recLen += pad;
        }
    }

    /// <summary>
    /// Aligns to 2 rather than 4; recLen 5 becomes 6 before the 2 bytes are written.
    /// </summary>
    private void Write(short data)
    {
        int pad = BinaryUtil.GetAlignPad(recLen, 2);

        if (pad != 0)
        {
            controlsInptStream.Seek(pad, SeekOrigin.Current);
            recLen += pad;
        }

        controlsInptStream.Write(BitConverter.GetBytes(data), 0, 2);
        recLen += 2;
    }

    /// <summary>
    /// Neither aligned nor padded, so a following short or int absorbs any misalignment it causes.
    /// </summary>
    private void Write(byte data)
    {
        controlsInptStream.WriteByte(data);
        recLen += 1;
    }

    /// <summary>
    /// Writes the compact bytes directly, with no length prefix and no alignment.
    /// </summary>
    private void Write(String data)
    {
        byte[] str = StringCodec.ToCompactBytes(data);

        controlsInptStream.Write(str, 0, str.Length);
        recLen += str.Length;
    }

    /// <summary>
    /// A null string writes nothing, not even a length. Otherwise the high-bit length goes through
    /// Write(int), so it is aligned, and the body follows unpadded.
    /// </summary>
    private void WriteFlaggedString(String data)
    {
        if (data == null)
            return;

        byte[] str = StringCodec.ToCompactBytes(data);
        int len = data.Length;
        len |= unchecked((int)0x80000000);

        Write(len);

        controlsInptStream.Write(str, 0, str.Length);
        recLen += str.Length;
    }
}
