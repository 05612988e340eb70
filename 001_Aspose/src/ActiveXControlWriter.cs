/*
 * Serializes an ActiveX control into bytes: 16 bytes from cdgq, then blocks chosen by control
 * type. Each block opens with a 4-byte header whose size field is patched once the block is done.
 * Fixed-size properties go inline, aligned to 2 or 4 bytes by counting blockSize. String bytes,
 * sizes and int pairs wait in pendingData and follow the inline part, while byte arrays leave a -1
 * marker and are written after the block. Each writer calls BeginBlock, its property writes,
 * AlignBlock, FlushPending and EndBlock in that order, since every offset is derived from
 * blockSize.
 */
using System.Collections;
using System.IO;
using Aspose.Cells.Drawing.ActiveXControls;

internal sealed class ActiveXControlWriter
{
	/// <summary>
	/// Recreated on each Serialize call; block sizes are patched by seeking back into it.
	/// </summary>
	private MemoryStream output;

	/// <summary>
	/// Bytes written to the current block, including its 4-byte header; alignment, the size patch
	/// and the seeks back all depend on it, so every write must add to it.
	/// </summary>
	private int blockSize = 0;

	private ActiveXControl control;

	/// <summary>
	/// Byte arrays written after the inline properties by FlushPending, at which point their
	/// lengths join blockSize.
	/// </summary>
	private ArrayList pendingData;

	/// <summary>
	/// Byte arrays deferred by Write(byte[]) and written after the block in which they were
	/// announced.
	/// </summary>
	private ArrayList extraStreams;

	/// <summary>
	/// Zero-filled arrays indexed by padding length 1 to 3; index 0 stays null because a zero
	/// padding is never queued.
	/// </summary>
	private byte[][] paddings;

	internal ActiveXControlWriter(ActiveXControl control)
	{
		this.control = control;
	}

	/// <summary>
	/// BarCode yields null, and Unknown returns its stored cdhi bytes without building anything; a
	/// type matched by neither switch gets only the 16 header bytes. All fields are reset here, so
	/// the writer can be called more than once.
	/// </summary>
	internal byte[] Serialize()
	{
		switch (control.Type)
		{
		case ControlType.BarCode:
			return null;
		case ControlType.Unknown:
			return ((UnknownControl)control).cdhi;
		}
		output = new MemoryStream();
		pendingData = new ArrayList();
		extraStreams = new ArrayList();
		paddings = new byte[4][];
		paddings[1] = new byte[1];
		paddings[2] = new byte[2];
		paddings[3] = new byte[3];
		output.Write(control.cdgq, 0, 16);
		switch (control.Type)
		{
		case ControlType.CommandButton:
		case ControlType.Label:
			WriteButtonData();
			break;
		case ControlType.Image:
			WriteImageData();
			break;
		case ControlType.SpinButton:
		case ControlType.ScrollBar:
			WriteScrollData();
			break;
		case ControlType.RadioButton:
		case ControlType.ListBox:
		case ControlType.TextBox:
		case ControlType.CheckBox:
		case ControlType.ComboBox:
		case ControlType.ToggleButton:
			WriteMorphData();
			break;
		}
		output.Flush();
		return output.ToArray();
	}

	/// <summary>
	/// The order of the cdgv checks fixes the layout: moving one check shifts every field written
	/// after it. The block is followed by any deferred byte arrays and then the font block.
	/// </summary>
	private void WriteButtonData()
	{
		ControlCommonData commonData = control.cdgs;
		BeginBlock();
		Write(control.cdgr);
		if (control.cdgv(ControlPropertyId.ForeColor))
		{
			Write(commonData.bora);
		}
		if (control.cdgv(ControlPropertyId.BackColor))
		{
			Write(commonData.borb);
		}
		if (control.cdgv(ControlPropertyId.VariousPropertyBits))
		{
			Write(commonData.boqz);
		}
		if (control.cdgv(ControlPropertyId.Caption))
		{
			Write(commonData.borm);
		}
		if (control.cdgv(ControlPropertyId.PicturePosition))
		{
			Write(commonData.bork);
		}
		if (control.cdgv(ControlPropertyId.Size))
		{
			WriteSize();
		}
		if (control.cdgv(ControlPropertyId.MousePointer))
		{
			Write(commonData.borf);
		}
		// Only Label writes these three, placed between MousePointer and Picture.
		if (control.Type == ControlType.Label)
		{
			if (control.cdgv(ControlPropertyId.BorderColor))
			{
				Write(commonData.bord);
			}
			if (control.cdgv(ControlPropertyId.BorderStyle))
			{
				Write((short)commonData.borc);
			}
			if (control.cdgv(ControlPropertyId.SpecialEffect))
			{
				Write((short)commonData.bore);
			}
		}
		if (control.cdgv(ControlPropertyId.Picture))
		{
			Write(commonData.bori);
		}
		if (control.cdgv(ControlPropertyId.Accelerator))
		{
			Write((short)commonData.borl);
		}
		if (control.cdgv(ControlPropertyId.MouseIcon))
		{
			Write(commonData.borj);
		}
		// Pads the inline part to a 4-byte boundary so the queued data that FlushPending appends
		// starts aligned.
		AlignBlock();
		FlushPending();
		EndBlock();
		WriteExtraStreams();
		WriteFontData();
	}

	private void WriteMorphData()
	{
		StyleProperties obj = (StyleProperties)control.cdgs;
		BeginBlock();
		// The mask is written without the GroupName bit and is followed by an int that is 1 when
		// that bit was set: for a mask 0x0403 whose GroupName bit is 0x0400, it writes 0x0003 and
		// then 1.
		int num = control.cdgr;
		int num2 = StyleProperties.BitFromCode(ControlPropertyId.GroupName);
		bool flag = false;
		if ((num & num2) != 0)
		{
			num &= ~num2;
			flag = true;
		}
		Write(num);
		Write(flag ? 1 : 0);
		if (control.cdgv(ControlPropertyId.VariousPropertyBits))
		{
			Write(obj.boqz);
		}
		if (control.cdgv(ControlPropertyId.BackColor))
		{
			Write(obj.borb);
		}
		if (control.cdgv(ControlPropertyId.ForeColor))
		{
			Write(obj.bora);
		}
		if (control.cdgv(ControlPropertyId.MaxLength))
		{
			Write(obj.Id);
		}
		if (control.cdgv(ControlPropertyId.BorderStyle))
		{
			Write(obj.borc);
		}
		if (control.cdgv(ControlPropertyId.ScrollBars))
		{
			Write(obj.Category);
		}
		if (control.cdgv(ControlPropertyId.DisplayStyle))
		{
			Write(obj.Mode);
		}
		if (control.cdgv(ControlPropertyId.MousePointer))
		{
			Write(obj.borf);
		}
		if (control.cdgv(ControlPropertyId.Size))
		{
			WriteSize();
		}
		if (control.cdgv(ControlPropertyId.PasswordChar))
		{
			Write((short)obj.Symbol);
		}
		if (control.cdgv(ControlPropertyId.ListWidth))
		{
			Write(obj.Number);
		}
		if (control.cdgv(ControlPropertyId.BoundColumn))
		{
			Write((short)obj.Scale);
		}
		if (control.cdgv(ControlPropertyId.TextColumn))
		{
			Write((short)obj.Offset);
		}
		if (control.cdgv(ControlPropertyId.ColumnCount))
		{
			Write((short)obj.Step);
		}
		if (control.cdgv(ControlPropertyId.ListRows))
		{
			Write((short)obj.Width);
		}
		if (control.cdgv(ControlPropertyId.ColumnInfoCount))
		{
			Write((short)obj.Order);
		}
		if (control.cdgv(ControlPropertyId.MatchEntry))
		{
			Write(obj.Depth);
		}
		if (control.cdgv(ControlPropertyId.ListStyle))
		{
			Write(obj.Weight);
		}
		if (control.cdgv(ControlPropertyId.ShowDropButtonWhen))
		{
			Write(obj.Alignment);
		}
		if (control.cdgv(ControlPropertyId.DropButtonStyle))
		{
			Write(obj.Style);
		}
		if (control.cdgv(ControlPropertyId.MultiSelect))
		{
			Write(obj.Shape);
		}
		if (control.cdgv(ControlPropertyId.Value))
		{
			Write(obj.Label);
		}
		if (control.cdgv(ControlPropertyId.Caption))
		{
			Write(obj.borm);
		}
		if (control.cdgv(ControlPropertyId.PicturePosition))
		{
			Write(obj.bork);
		}
		if (control.cdgv(ControlPropertyId.BorderColor))
		{
			Write(obj.bord);
		}
		if (control.cdgv(ControlPropertyId.SpecialEffect))
		{
			Write((int)obj.bore);
		}
		if (control.cdgv(ControlPropertyId.MouseIcon))
		{
			Write(obj.borj);
		}
		if (control.cdgv(ControlPropertyId.Picture))
		{
			Write(obj.bori);
		}
		if (control.cdgv(ControlPropertyId.Accelerator))
		{
			Write((short)obj.borl);
		}
		if (control.cdgv(ControlPropertyId.GroupName))
		{
			Write(obj.Tag);
		}
		AlignBlock();
		FlushPending();
		EndBlock();
		WriteExtraStreams();
		WriteFontData();
		// Column info comes last, after the font block, and only when the conditions in
		// WriteColumnInfo hold.
		WriteColumnInfo();
	}

	private void WriteColumnInfo()
	{
		StyleProperties obj = (StyleProperties)control.cdgs;
		// A Limit of -1 or a missing ColumnInfo flag means no block at all, not an empty one.
		if (obj.Limit != -1 && obj.HasFlag(ControlPropertyId.ColumnInfo))
		{
			BeginBlock();
			Write(obj.Bits);
			Write(obj.Limit);
			EndBlock();
		}
	}

	/// <summary>
	/// Follows the same pattern as the button writer, but with its own property order and no font
	/// block.
	/// </summary>
	private void WriteImageData()
	{
		ControlCommonData commonData = control.cdgs;
		BeginBlock();
		Write(control.cdgr);
		if (control.cdgv(ControlPropertyId.BorderColor))
		{
			Write(commonData.bord);
		}
		if (control.cdgv(ControlPropertyId.BackColor))
		{
			Write(commonData.borb);
		}
		if (control.cdgv(ControlPropertyId.BorderStyle))
		{
			Write(commonData.borc);
		}
		if (control.cdgv(ControlPropertyId.MousePointer))
		{
			Write(commonData.borf);
		}
		if (control.cdgv(ControlPropertyId.PictureSizeMode))
		{
			Write(commonData.born);
		}
		if (control.cdgv(ControlPropertyId.SpecialEffect))
		{
			Write(commonData.bore);
		}
		if (control.cdgv(ControlPropertyId.Size))
		{
			WriteSize();
		}
		if (control.cdgv(ControlPropertyId.Picture))
		{
			Write(commonData.bori);
		}
		if (control.cdgv(ControlPropertyId.PictureAlignment))
		{
			Write(commonData.boro);
		}
		if (control.cdgv(ControlPropertyId.VariousPropertyBits))
		{
			Write(commonData.boqz);
		}
		if (control.cdgv(ControlPropertyId.MouseIcon))
		{
			Write(commonData.borj);
		}
		AlignBlock();
		FlushPending();
		EndBlock();
		WriteExtraStreams();
	}

	private void WriteScrollData()
	{
		FormatSettings2 obj = (FormatSettings2)control.cdgs;
		BeginBlock();
		Write(control.cdgr);
		if (control.cdgv(ControlPropertyId.ForeColor))
		{
			Write(obj.bora);
		}
		if (control.cdgv(ControlPropertyId.BackColor))
		{
			Write(obj.borb);
		}
		if (control.cdgv(ControlPropertyId.VariousPropertyBits))
		{
			Write(obj.boqz);
		}
		if (control.cdgv(ControlPropertyId.Size))
		{
			WriteSize();
		}
		// For ScrollBar, MousePointer sits here, but for SpinButton it comes after MouseIcon, so
		// the same property lands at different offsets for the two types.
		if (control.Type == ControlType.ScrollBar && control.cdgv(ControlPropertyId.MousePointer))
		{
			Write(obj.borf);
		}
		if (control.cdgv(ControlPropertyId.Min))
		{
			Write(obj.SecondIndex);
		}
		if (control.cdgv(ControlPropertyId.Max))
		{
			Write(obj.FirstIndex);
		}
		if (control.cdgv(ControlPropertyId.Position))
		{
			Write(obj.ThirdIndex);
		}
		if (control.cdgv(ControlPropertyId.PrevEnabled))
		{
			Write(obj.FourthIndex);
		}
		if (control.cdgv(ControlPropertyId.NextEnabled))
		{
			Write(obj.FifthIndex);
		}
		if (control.cdgv(ControlPropertyId.SmallChange))
		{
			Write(obj.SixthIndex);
		}
		// LargeChange and ProportionalThumb are written only for ScrollBar.
		if (control.Type == ControlType.ScrollBar && control.cdgv(ControlPropertyId.LargeChange))
		{
			Write(obj.SeventhIndex);
		}
		if (control.cdgv(ControlPropertyId.Orientation))
		{
			// A Flags value of 3 is stored as -1; any other value is written as is, so 0 stays 0.
			int num = ((obj.Flags == 3) ? (-1) : obj.Flags);
			Write(num);
		}
		if (control.Type == ControlType.ScrollBar && control.cdgv(ControlPropertyId.ProportionalThumb))
		{
			Write((short)obj.Rank);
		}
		if (control.cdgv(ControlPropertyId.Delay))
		{
			Write(obj.Level);
		}
		if (control.cdgv(ControlPropertyId.MouseIcon))
		{
			Write(obj.borj);
		}
		if (control.Type == ControlType.SpinButton && control.cdgv(ControlPropertyId.MousePointer))
		{
			Write(obj.borf);
		}
		AlignBlock();
		FlushPending();
		EndBlock();
		WriteExtraStreams();
		WriteFontData();
	}

	private void WriteFontData()
	{
		Aspose.Cells.Font font = control.Font;
		BeginBlock();
		int num = 0;
		// Placeholder for the property mask, which is only known after the fields below. blockSize
		// is 4 here, so the placeholder lands at block offset 4 without padding.
		Write(0);
		if (font.cfel(Aspose.Cells.StyleModifyFlag.FontName))
		{
			Write(font.Name);
			num |= ControlTypeMap.GetFlagValue(ControlPropertyId.FontName);
		}
		// Effect bits are bold 1, italic 2, underline 4 and strikeout 8, so bold underlined text
		// gives 5. Nothing is written when all are clear.
		int num2 = 0;
		if (font.IsBold)
		{
			num2 |= 1;
		}
		if (font.IsItalic)
		{
			num2 |= 2;
		}
		if (font.Underline != Aspose.Cells.FontUnderlineType.None)
		{
			num2 |= 4;
		}
		if (font.IsStrikeout)
		{
			num2 |= 8;
		}
		if (num2 != 0)
		{
			Write(num2);
			num |= ControlTypeMap.GetFlagValue(ControlPropertyId.FontEffects);
		}
		if (font.cfel(Aspose.Cells.StyleModifyFlag.FontSize))
		{
			Write(font.cfet());
			num |= ControlTypeMap.GetFlagValue(ControlPropertyId.FontHeight);
		}
		if (font.cfel(Aspose.Cells.StyleModifyFlag.FontCharset))
		{
			Write((byte)font.Charset);
			num |= ControlTypeMap.GetFlagValue(ControlPropertyId.FontCharSet);
		}
		if (font.cfel(Aspose.Cells.StyleModifyFlag.FontFamily))
		{
			Write(font.cfef);
			num |= ControlTypeMap.GetFlagValue(ControlPropertyId.FontPitchAndFamily);
		}
		// Paragraph alignment comes from the control's data, not the font, and is omitted when
		// zero.
		if (control.cdgs.borp != 0)
		{
			Write(control.cdgs.borp);
			num |= ControlTypeMap.GetFlagValue(ControlPropertyId.ParagraphAlign);
		}
		if (font.cfel(Aspose.Cells.StyleModifyFlag.FontWeight))
		{
			Write((short)font.cfer());
			num |= ControlTypeMap.GetFlagValue(ControlPropertyId.FontWeight);
		}
		AlignBlock();
		FlushPending();
		// Patches the header like EndBlock but also overwrites the mask placeholder: with
		// blockSize 20 it seeks back 18 to offset 2, writes 16, writes the mask at offset 4, then
		// seeks 12 forward to the block end.
		output.Seek(-(blockSize - 2), SeekOrigin.Current);
		output.Write(System.BitConverter.GetBytes((short)(blockSize - 4)), 0, 2);
		output.Write(System.BitConverter.GetBytes(num), 0, 4);
		output.Seek(blockSize - 8, SeekOrigin.Current);
	}

	/// <summary>
	/// Writes bytes 0 and 2 and skips the two size bytes; MemoryStream fills the gap with zeros
	/// when a later write passes it.
	/// </summary>
	private void BeginBlock()
	{
		output.WriteByte(0);
		output.WriteByte(2);
		output.Seek(2L, SeekOrigin.Current);
		blockSize = 4;
	}

	/// <summary>
	/// Seeks back to the size field at block offset 2, stores the size without the header, and
	/// returns to the end: with blockSize 12 it writes 8 and then seeks 8 forward.
	/// </summary>
	private void EndBlock()
	{
		output.Seek(-(blockSize - 2), SeekOrigin.Current);
		output.Write(System.BitConverter.GetBytes((short)(blockSize - 4)), 0, 2);
		output.Seek(blockSize - 4, SeekOrigin.Current);
	}

	/// <summary>
	/// Queued rather than written inline, so the size values follow all inline properties of the
	/// block.
	/// </summary>
	private void WriteSize()
	{
		pendingData.Add(System.BitConverter.GetBytes(control.cdgs.borg));
		pendingData.Add(System.BitConverter.GetBytes(control.cdgs.borh));
	}

	/// <summary>
	/// Queues both elements of the pair for FlushPending; any elements past the second are ignored.
	/// </summary>
	private void Write(int[] param)
	{
		pendingData.Add(System.BitConverter.GetBytes(param[0]));
		pendingData.Add(System.BitConverter.GetBytes(param[1]));
	}

	/// <summary>
	/// Writes -1 inline as a short marker and keeps the bytes for WriteExtraStreams.
	/// </summary>
	private void Write(byte[] param)
	{
		Write((short)(-1));
		extraStreams.Add(param);
	}

	private void WriteExtraStreams()
	{
		foreach (byte[] item in extraStreams)
		{
			// Each deferred array is framed by the 16-byte BarCodeClsid, the int 29804 and its
			// length, in that order.
			output.Write(ControlTypeMap.BarCodeClsid, 0, 16);
			output.Write(System.BitConverter.GetBytes(29804), 0, 4);
			output.Write(System.BitConverter.GetBytes(item.Length), 0, 4);
			output.Write(item, 0, item.Length);
		}
	}

	/// <summary>
	/// The count is written inline, while each string's length word, bytes and padding are queued,
	/// so the whole list follows the inline part.
	/// </summary>
	private void Write(string[] strs)
	{
		Write(strs.Length);
		for (int i = 0; i < strs.Length; i++)
		{
			string text = strs[i];
			byte[] array = StringCodec.acha(text);
			int num = text.Length;
			// The high bit goes in the length word when each character takes one byte; the length
			// stays the character count either way.
			if (array.Length == text.Length)
			{
				num |= int.MinValue;
			}
			pendingData.Add(System.BitConverter.GetBytes(num));
			pendingData.Add(array);
			int num2 = ControlTypeMap.GetAlignmentPadding(array.Length, 4);
			if (num2 != 0)
			{
				pendingData.Add(paddings[num2]);
			}
		}
	}

	private void FlushPending()
	{
		foreach (byte[] item in pendingData)
		{
			// Null entries are skipped and add nothing to blockSize.
			if (item != null)
			{
				output.Write(item, 0, item.Length);
				blockSize += item.Length;
			}
		}
		pendingData.Clear();
	}

	/// <summary>
	/// Skips the padding from GetAlignmentPadding before writing, so a 4-byte value follows the
	/// block's alignment; the skipped bytes count toward blockSize.
	/// </summary>
	private void Write(int num)
	{
		int num2 = ControlTypeMap.GetAlignmentPadding(blockSize, 4);
		if (num2 != 0)
		{
			output.Seek(num2, SeekOrigin.Current);
			blockSize += num2;
		}
		output.Write(System.BitConverter.GetBytes(num), 0, 4);
		blockSize += 4;
	}

	private void AlignBlock()
	{
		int num = ControlTypeMap.GetAlignmentPadding(blockSize, 4);
		if (num != 0)
		{
			output.Seek(num, SeekOrigin.Current);
			blockSize += num;
		}
	}

	/// <summary>
	/// Works the same as the int overload, but with 2-byte alignment.
	/// </summary>
	private void Write(short num)
	{
		int num2 = ControlTypeMap.GetAlignmentPadding(blockSize, 2);
		if (num2 != 0)
		{
			output.Seek(num2, SeekOrigin.Current);
			blockSize += num2;
		}
		output.Write(System.BitConverter.GetBytes(num), 0, 2);
		blockSize += 2;
	}

	/// <summary>
	/// Single bytes need no alignment.
	/// </summary>
	private void Write(byte num)
	{
		output.WriteByte(num);
		blockSize++;
	}

	/// <summary>
	/// The length word goes inline and the encoded bytes are queued. A 3-character string whose
	/// encoding is 3 bytes gets 0x80000003; otherwise the word is doubled to 6. Queued bytes are
	/// padded to a multiple of 4.
	/// </summary>
	private void Write(string str)
	{
		byte[] array = StringCodec.acha(str);
		bool relativeConst = array.Length == str.Length;
		int num = str.Length;
		if (relativeConst)
		{
			num |= int.MinValue;
		}
		else
		{
			num += num;
		}
		Write(num);
		pendingData.Add(array);
		int num2 = ControlTypeMap.GetAlignmentPadding(array.Length, 4);
		if (num2 != 0)
		{
			pendingData.Add(paddings[num2]);
		}
	}
}
