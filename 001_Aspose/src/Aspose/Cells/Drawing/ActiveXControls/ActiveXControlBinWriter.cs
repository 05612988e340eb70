/*
 * Serializes an ActiveX control's properties into a byte array: a 16-byte GUID followed by
 * size-prefixed blocks written into a MemoryStream. Write picks a per-type method, which opens a
 * block with WriteHeader, writes the mask and each property whose mask bit is set with 4- or
 * 2-byte alignment, and queues sizes and string bytes in ExtraData and pictures in StreamData. The
 * queued extra bytes follow the aligned data, WriteCbData then seeks back and patches the block
 * length, and pictures follow as separate records. Most types then add a font block from
 * WriteTextProps, and morph controls a column-info block. The offset field counts bytes since the
 * current header and ties these helpers together, so each block must start with WriteHeader.
 */
using System;
using System.IO;
using System.Collections;

namespace Aspose.Cells.Drawing.ActiveXControls
{
	internal class ActiveXControlBinWriter
	{
		/// <summary>
		/// Output buffer; helpers seek backwards and forwards in it, and a gap left by a forward
		/// seek past its end is filled with zeros once a later write extends the stream.
		/// </summary>
		MemoryStream ms;
		/// <summary>
		/// Bytes in the current block counted from the start of its 4-byte header, including
		/// skipped pad bytes and flushed extra data; alignment and the back-patching seeks both
		/// rely on it, and WriteHeader resets it to 4.
		/// </summary>
		int offset;
		ActiveXControl control;
		/// <summary>
		/// Byte arrays queued while a data block is written (sizes, string characters and their
		/// padding), flushed after the block's end padding; null entries are skipped.
		/// </summary>
		ArrayList ExtraData;
		/// <summary>
		/// Picture bytes queued by WritePicture and emitted as records by WriteStreamData after the
		/// block length is patched.
		/// </summary>
		ArrayList StreamData;
		/// <summary>
		/// Zero-filled pad arrays indexed by pad length 1 to 3; index 0 stays null because a zero
		/// pad is never queued.
		/// </summary>
		byte[][] paddings;

		internal ActiveXControlBinWriter(ActiveXControl control)
		{
			this.control = control;
		}


		/// <summary>
		/// Unknown controls are returned as their stored bytes and BarCode as null without building
		/// a stream; every other type starts with its 16-byte GUID, and a type not listed in the
		/// second switch gets only the GUID.
		/// </summary>
		internal byte[] Write()
		{
			switch (control.Type)
			{
				case ControlType.Unknown:
					UnknownControl uc = (UnknownControl)control;
					return uc.m_Data;
				case ControlType.BarCode:
					return null;				
			}

			ms = new MemoryStream();
			
			ExtraData = new ArrayList();
			StreamData = new ArrayList();
			
			paddings = new byte[4][];
			paddings[1] = new byte[1];
			paddings[2] = new byte[2];
			paddings[3] = new byte[3];

			// Written before any block, so the GUID never enters a block length computed from
			// offset.
			ms.Write(control.Guid, 0, 16);
			switch (control.Type)
			{
				case ControlType.CommandButton:
				case ControlType.Label:
					WriteLabelData();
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
					WriteMorphData();
					break;

			}

			ms.Flush();
			byte[] result = ms.ToArray();
			return result;

		}

		/// <summary>
		/// Shared by CommandButton and Label: the mask comes first, then each property whose bit is
		/// set in a fixed order, with the three border properties written only for Label and its
		/// BorderStyle and SpecialEffect as shorts. After the data block come its extra bytes, the
		/// patched length, picture records and a font block.
		/// </summary>
		private void WriteLabelData()
		{
			ActiveXControlData md = control.DataBlock;
			WriteHeader();
			WriteInt(control.DataPropMask);
			if (control.IsDataSet(ActiveXDataMaskType.ForeColor))
			{
				WriteInt(md.m_ForeColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor))
			{
				WriteInt(md.m_BackColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits))
			{
				WriteInt(md.m_VariousPropertyBits);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Caption))
			{
				WriteString(md.m_Caption); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.PicturePosition))
			{
				WriteInt(md.m_PicturePosition);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Size))
			{
				// Width and height are queued to ExtraData, so they appear after the aligned data,
				// not at this point.
				WriteSize(); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MousePointer))
			{
				WriteByte(md.m_MousePointer); 
			}
			if (control.Type == ControlType.Label)
			{
				if (control.IsDataSet(ActiveXDataMaskType.BorderColor))
				{
					WriteInt(md.m_BorderColor);
				}
				if (control.IsDataSet(ActiveXDataMaskType.BorderStyle))
				{
					WriteShort(md.m_BorderStyle); 
				}
				if (control.IsDataSet(ActiveXDataMaskType.SpecialEffect))
				{
					WriteShort(md.m_SpecialEffect); 
				}
			}

			if (control.IsDataSet(ActiveXDataMaskType.Picture))
			{
				// Writes a 0xFFFF placeholder now; the picture bytes follow the block as a
				// StdPicture record.
				WritePicture(md.m_Picture);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Accelerator))
			{
				WriteShort((short)md.m_Accelerator); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon))
			{
				WritePicture(md.m_MouseIcon); 
			}

			// Pads the data section to a 4-byte boundary so the queued extra bytes start aligned;
			// WriteCbData then counts both.
			WriteEndPadding();
			WriteExtraData();
			WriteCbData();
			WriteStreamData();
			WriteTextProps();
		}

		//morph control data
		private void WriteMorphData() 
		{
			MorphControlData md = (MorphControlData)control.DataBlock;
			WriteHeader();
			// The GroupName bit is cleared from a local copy of the mask and reported as a second
			// int: with GroupName set, the mask without that bit is written followed by 1,
			// otherwise the mask unchanged followed by 0. control.DataPropMask itself is not
			// changed here.
			int DataPropMask = control.DataPropMask;
			int maskv = MorphControlData.ToMask(ActiveXDataMaskType.GroupName);
			bool vvv = false;
			if ((DataPropMask & maskv) != 0) 
			{
				DataPropMask &= ~maskv;
				vvv = true;
			}
			WriteInt(DataPropMask);
			WriteInt(vvv ? 1 : 0 );

			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits))
			{
				WriteInt(md.m_VariousPropertyBits); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor))
			{
				WriteInt(md.m_BackColor); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.ForeColor))
			{
				WriteInt(md.m_ForeColor); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MaxLength))
			{
				WriteInt(md.m_MaxLength); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.BorderStyle))
			{
				WriteByte(md.m_BorderStyle); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.ScrollBars))
			{
				WriteByte(md.m_ScrollBarType); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.DisplayStyle))
			{
				WriteByte(md.m_DisplayStyle); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MousePointer))
			{
				WriteByte(md.m_MousePointer); 
			}

			if (control.IsDataSet(ActiveXDataMaskType.Size))
			{
				WriteSize(); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.PasswordChar))
			{
				WriteShort((short)md.m_PasswordChar); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.ListWidth))
			{
				WriteInt(md.m_ListWidth); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.BoundColumn))
			{
				WriteShort((short)md.m_BoundColumn); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.TextColumn))
			{
				WriteShort((short)md.m_TextColumn); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.ColumnCount))
			{
				WriteShort((short)md.m_ColumnCount); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.ListRows))
			{
				WriteShort((short)md.m_ListRows); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.CColumnInfo))
			{
				WriteShort((short)md.m_CColumnInfo); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MatchEntry))
			{
				WriteByte(md.m_MatchEntry); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.ListStyle))
			{
				WriteByte(md.m_ListStyle); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.ShowDropButtonWhen))
			{
				WriteByte(md.m_ShowDropButtonWhen); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.DropButtonStyle))
			{
				WriteByte(md.m_DropButtonStyle); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MultiSelect))
			{
				WriteByte(md.m_MultiSelect); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.Value))
			{
				WriteString(md.m_Value); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.Caption))
			{
				WriteString(md.m_Caption); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.PicturePosition))
			{
				WriteInt(md.m_PicturePosition); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.BorderColor))
			{
				WriteInt(md.m_BorderColor); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.SpecialEffect))
			{
				WriteInt(md.m_SpecialEffect); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon))
			{
				WritePicture(md.m_MouseIcon); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.Picture))
			{
				WritePicture(md.m_Picture); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.Accelerator))
			{
				WriteShort((short)md.m_Accelerator); 
			}
			// GroupName's string comes last, after all other properties of the block.
			if (control.IsDataSet(ActiveXDataMaskType.GroupName))
			{
				WriteString(md.m_GroupName); 
			}

			WriteEndPadding();
			WriteExtraData();
			WriteCbData();
			WriteStreamData();
			WriteTextProps();
			// Runs after the font block, so the column info forms a third block.
			WriteMorphDataColumnInfo();
		} 

		/// <summary>
		/// Adds a block only when a column width other than -1 is stored and its ColumnInfoWidth
		/// bit is set; it holds the column-info mask and the width, then its length is patched.
		/// Nothing is queued, so no extra data is flushed.
		/// </summary>
		private void WriteMorphDataColumnInfo() 
		{
			MorphControlData md = (MorphControlData)control.DataBlock;
			if ( md.m_ColumnWidth != -1 
				&& md.IsColumnInfoSet(ActiveXDataMaskType.ColumnInfoWidth))
			{
				WriteHeader();
				WriteInt(md.m_ColumnInfoPropMask);
				WriteInt(md.m_ColumnWidth);
				WriteCbData();
			}
		}

		/// <summary>
		/// Image writes a single block with no font block after it, and its BorderStyle,
		/// PictureSizeMode and SpecialEffect are single bytes.
		/// </summary>
		private void WriteImageData()
		{
			ActiveXControlData md = control.DataBlock;
			WriteHeader();
			WriteInt(control.DataPropMask);
			if (control.IsDataSet(ActiveXDataMaskType.BorderColor))
			{
				WriteInt(md.m_BorderColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor))
			{
				WriteInt(md.m_BackColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.BorderStyle))
			{
				WriteByte(md.m_BorderStyle); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MousePointer))
			{
				WriteByte(md.m_MousePointer); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.PictureSizeMode))
			{
				WriteByte(md.m_PictureSizeMode);
			}
			if (control.IsDataSet(ActiveXDataMaskType.SpecialEffect))
			{
				WriteByte(md.m_SpecialEffect);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Size))
			{
				WriteSize();
			}
			if (control.IsDataSet(ActiveXDataMaskType.Picture))
			{
				WritePicture(md.m_Picture);
			}
			if (control.IsDataSet(ActiveXDataMaskType.PictureAlignment))
			{
				WriteByte(md.m_PictureAlignment);
			}
			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits))
			{
				WriteInt(md.m_VariousPropertyBits); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon))
			{
				WritePicture(md.m_MouseIcon);
			}

			WriteEndPadding();
			WriteExtraData();
			WriteCbData();
			WriteStreamData();
		}

		//SpinButton, ScrollBar
		private void WriteScrollBarData() 
		{
			ScrollBarControlData md = (ScrollBarControlData)control.DataBlock;
			WriteHeader();
			WriteInt(control.DataPropMask);
			if (control.IsDataSet(ActiveXDataMaskType.ForeColor))
			{
				WriteInt(md.m_ForeColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor))
			{
				WriteInt(md.m_BackColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits))
			{
				WriteInt(md.m_VariousPropertyBits);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Size))
			{
				WriteSize(); 
			}
			if (control.Type == ControlType.ScrollBar
				&& control.IsDataSet(ActiveXDataMaskType.MousePointer))
			{
				WriteByte(md.m_MousePointer); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.Min))
			{
				WriteInt(md.m_Min);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Max))
			{
				WriteInt(md.m_Max);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Position))
			{
				WriteInt(md.m_Position);
			}
			if (control.IsDataSet(ActiveXDataMaskType.PrevEnabled))
			{
				WriteInt(md.m_PrevEnabled);
			}
			if (control.IsDataSet(ActiveXDataMaskType.NextEnabled))
			{
				WriteInt(md.m_NextEnabled);
			}
			if (control.IsDataSet(ActiveXDataMaskType.SmallChange))
			{
				WriteInt(md.m_SmallChange);
			}
			if (control.Type == ControlType.ScrollBar
				&& control.IsDataSet(ActiveXDataMaskType.LargeChange))
			{
				WriteInt(md.m_LargeChange); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.Orientation))
			{
				// A stored value of 3 is written as -1 (all bits set); any other value, such as 0
				// or 1, is written as is.
				int v = md.m_Orientation != 3 ? md.m_Orientation : -1;
				WriteInt(v);
			}
			if (control.Type == ControlType.ScrollBar
				&& control.IsDataSet(ActiveXDataMaskType.ProportionalThumb))
			{
				WriteShort((short)md.m_ProportionalThumb);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Delay))
			{
				WriteInt(md.m_Delay);
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon))
			{
				WritePicture(md.m_MouseIcon); 
			}
			if (control.Type == ControlType.SpinButton
				&& control.IsDataSet(ActiveXDataMaskType.MousePointer))
			{
				WriteByte(md.m_MousePointer); 
			}

			WriteEndPadding();
			WriteExtraData();
			WriteCbData();
			WriteStreamData();
			WriteTextProps();

		}

		//UserForm control
		private void WriteFormData() 
		{
			FormControlData md = (FormControlData)control.DataBlock;
			WriteHeader();
			WriteInt(control.DataPropMask);
			if (control.IsDataSet(ActiveXDataMaskType.BackColor))
			{
				WriteInt(md.m_BackColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.ForeColor))
			{
				WriteInt(md.m_ForeColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormNextAvailableID))
			{
				WriteInt(md.m_NextAvailableID);
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormBooleanProperties))
			{
				WriteInt(md.m_BooleanProperties);
			}
			if (control.IsDataSet(ActiveXDataMaskType.BorderStyle))
			{
				WriteByte(md.m_BorderStyle); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.MousePointer))
			{
				WriteByte(md.m_MousePointer);				
			}
			if (control.IsDataSet(ActiveXDataMaskType.ScrollBars))
			{
				WriteByte(md.m_ScrollBars); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormDisplayedSize))
			{
				WriteSize(md.m_DisplyedSize); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.Size))
			{
				WriteSize(); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormScrollPosition))
			{
				WriteSize(md.m_ScrollPosition);
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormGroupCount))
			{
				WriteInt(md.m_GroupCount);
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon))
			{
				WritePicture(md.m_MouseIcon); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormCycle))
			{
				WriteByte(md.m_Cycle);
			}
			if (control.IsDataSet(ActiveXDataMaskType.SpecialEffect))
			{
				WriteByte(md.m_SpecialEffect);
			}
			if (control.IsDataSet(ActiveXDataMaskType.BorderColor))
			{
				WriteInt(md.m_BorderColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Caption))
			{
				WriteString(md.m_Caption);
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormFont))
			{
			}
			if (control.IsDataSet(ActiveXDataMaskType.Picture))
			{
				WritePicture(md.m_Picture); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormZoom))
			{
				WriteInt(md.m_Zoom);
			}
			if (control.IsDataSet(ActiveXDataMaskType.PictureAlignment))
			{
				WriteByte(md.m_PictureAlignment);
			}
			if (control.IsDataSet(ActiveXDataMaskType.PictureSizeMode))
			{
				WriteShort(md.m_PictureSizeMode); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormShapeCookie))
			{
				WriteInt(md.m_ShapeCookie); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.FormDrawBuffer))
			{
				WriteInt(md.m_DrawBuffer);
			}

			WriteEndPadding();
			WriteExtraData();
			WriteCbData();
			WriteStreamData();
		}

		//TabStrip
		private void WriteTabStripData() 
		{
			TabStripControlData md = (TabStripControlData)control.DataBlock;
			WriteHeader();
			WriteInt(control.DataPropMask);
			if (control.IsDataSet(ActiveXDataMaskType.LastIndex))
			{
				WriteInt(md.m_LastIndex);
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor))
			{
				WriteInt(md.m_BackColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.ForeColor))
			{
				WriteInt(md.m_ForeColor);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Size))
			{
				WriteSize();
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabItems))
			{
				WriteStringArray(md.m_Items);
			}
			if (control.IsDataSet(ActiveXDataMaskType.MousePointer))
			{
				WriteByte(md.m_MousePointer); 
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabOrientation))
			{
				WriteInt(md.m_TabOrientation);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabStyle))
			{
				WriteInt(md.m_TabStyle);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabFixedWidth))
			{
				WriteInt(md.m_TabFixedWidth);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabFixedHeight))
			{
				WriteInt(md.m_TabFixedHeight);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabTips))
			{
				WriteStringArray(md.m_Tips);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabNames))
			{
				WriteStringArray(md.m_Names);
			}
			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits))
			{
				WriteInt(md.m_VariousPropertyBits);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabsAllocated))
			{
				WriteInt(md.m_TabsAllocated);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabTags))
			{
				WriteStringArray(md.m_Tags);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Accelerator))
			{
				WriteStringArray(md.m_Accelerators);
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon))
			{
				WritePicture(md.m_MouseIcon); 
			}
			WriteEndPadding();
			WriteExtraData();
			WriteCbData();
			WriteStreamData();

			WriteTextProps();


		}

		private void WriteFormFont() 
		{

		}



		/// <summary>
		/// Writes the font block: a header, a placeholder int for the mask, then each font property
		/// that is set, each adding its bit to mask. Once the extra data is flushed, the method
		/// seeks back to patch both the length at block offset 2 and the mask at offset 4, then
		/// returns to the end.
		/// </summary>
		private void WriteTextProps()
		{
			Font font = control.Font;

			WriteHeader();

			int mask = 0;

			// Placeholder at block offset 4, overwritten with the real mask below.
			WriteInt(0);

			

			if (font.IsModified(StyleModifyFlag.FontName))
			{					
				WriteString(font.Name);
				mask |= ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontName);
			}
			// Bold, italic, any underline and strikeout are OR-ed into one int, written only if at
			// least one applies.
			int effects = 0;
			if (font.IsBold)
			{
				effects |= (int)FontEffect.Bold;					
			}
			if (font.IsItalic)
			{
				effects |= (int)FontEffect.Italic;					
			}
			if (font.Underline!=FontUnderlineType.None)
			{
				effects |= (int)FontEffect.Underline;					
			}
			if (font.IsStrikeout)
			{
				effects |= (int)FontEffect.Strikeout;					
			}
			

			if (effects != 0)
			{				
				WriteInt(effects);
				mask |= ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontEffects);
			}
			if (font.IsModified(StyleModifyFlag.FontSize))
			{
				WriteInt(font.FontHeight);
				mask |= ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontHeight);
			}
			if (font.IsModified(StyleModifyFlag.FontCharset))
			{
				WriteByte((byte)font.Charset);
				mask |= ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontCharset);
			}
			if (font.IsModified(StyleModifyFlag.FontFamily))
			{
				WriteByte((byte)font.family);
				mask |= ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontPitchAndFamily);
			}
			// Alignment comes from the control's data block, not the font, and is written only
			// when nonzero.
			if (control.DataBlock.m_ParagraphAlign!=0)
			{
				WriteByte(control.DataBlock.m_ParagraphAlign);
				mask |= ActiveXUtil.ToFontMask(ActiveXDataMaskType.ParagraphAlignment);
			}
			
			if (font.IsModified(StyleModifyFlag.FontWeight))
			{
				WriteShort((short)font.Weight);
				mask |= ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontWeight);
			}

			WriteEndPadding();
			WriteExtraData();
			// Example: with offset 24, the seek goes back 22 to block offset 2, the length 20 and
			// the mask fill offsets 2 to 8, and the forward seek of 16 returns to offset 24.
			ms.Seek(-(offset - 2), SeekOrigin.Current);
			ms.Write(BitConverter.GetBytes((short)(offset - 4)), 0, 2);
			ms.Write(BitConverter.GetBytes(mask), 0, 4);
			ms.Seek(offset - 8, SeekOrigin.Current);

		}

		/// <summary>
		/// Starts a block with the bytes 0 and 2, then skips the two-byte length slot that
		/// WriteCbData or WriteTextProps fill later, so offset 4 means the header is done.
		/// </summary>
		private void WriteHeader()
		{
			ms.WriteByte(0);
			ms.WriteByte(2);
			ms.Seek(2, SeekOrigin.Current);
			offset = 4;
		}

		/// <summary>
		/// Patches the block length, excluding the 4-byte header, by seeking back to the slot at
		/// block offset 2 and forward again. Example: offset 40 seeks back 38, writes 36 and seeks
		/// forward 36. It must come right after WriteExtraData, while the stream position is still
		/// the block's end.
		/// </summary>
		private void WriteCbData()
		{
			ms.Seek(-(offset - 2), SeekOrigin.Current);
			ms.Write(BitConverter.GetBytes((short)(offset - 4)), 0, 2);
			ms.Seek(offset - 4, SeekOrigin.Current);
		}

		/// <summary>
		/// Queued rather than written, so the two ints follow the aligned data section in
		/// ExtraData.
		/// </summary>
		private void WriteSize()
		{
			ExtraData.Add(BitConverter.GetBytes(control.DataBlock.m_Width));
			ExtraData.Add(BitConverter.GetBytes(control.DataBlock.m_Height));

		}

		/// <summary>
		/// Only the first two elements are queued, so the array needs at least two.
		/// </summary>
		private void WriteSize(int[] size)
		{
			ExtraData.Add(BitConverter.GetBytes(size[0]));
			ExtraData.Add(BitConverter.GetBytes(size[1]));
		}

		/// <summary>
		/// Writes -1 as the in-block placeholder for the picture and queues the bytes for
		/// WriteStreamData.
		/// </summary>
		private void WritePicture(byte[] data)
		{
			
			this.WriteShort(-1);
			StreamData.Add(data);
			
		}

		//StdPictureEx  Header 
		private void WriteStreamData()
		{
			foreach (byte[] data in StreamData)
			{
				ms.Write(ActiveXUtil.CLSID_StdPicture, 0, 16);
				ms.Write(BitConverter.GetBytes(29804), 0, 4);
				ms.Write(BitConverter.GetBytes(data.Length), 0, 4);
				ms.Write(data, 0, data.Length);
			}
		}

		/// <summary>
		/// Unlike WriteString, a non-compressed entry keeps its character count rather than
		/// doubling it, and each count goes to ExtraData beside its characters; only the array
		/// length is written aligned in the data block.
		/// </summary>
		private void WriteStringArray(string[] strs)
		{
			WriteInt(strs.Length);
			for (int i = 0; i < strs.Length; i++)
			{
				string str = strs[i];
				byte[] rawData = BiffStringHelper.GetStringData(str);
				bool compressed = rawData.Length == str.Length;
				int cch = str.Length;
				if (compressed)
				{
					cch |= unchecked((int)0x80000000);
				}
				ExtraData.Add(BitConverter.GetBytes(cch));
				ExtraData.Add(rawData);
				
				int padding = ActiveXUtil.GetPadding(rawData.Length, 4);
				if(padding!=0)
				{
					ExtraData.Add(paddings[padding]);
				}
			}
		}

		/// <summary>
		/// Adds each written length to offset so the later length patch covers extra data too, then
		/// clears the queue for the next block.
		/// </summary>
		private void WriteExtraData()
		{
			foreach (byte[] data in ExtraData)
			{
				if (data == null) continue;
				ms.Write(data, 0, data.Length);
				offset += data.Length;
			}
			ExtraData.Clear();
		}
		
		/// <summary>
		/// Aligns offset to 4 by seeking over pad bytes, which later writes leave as zeros, then
		/// writes the int in the machine's byte order; if GetPadding reports 2 at offset 6, the int
		/// occupies offsets 8 to 12.
		/// </summary>
		private void WriteInt(int value)
		{
			int padding = ActiveXUtil.GetPadding(offset, 4);
			
			if(padding!=0)
			{
				ms.Seek((int)padding,System.IO.SeekOrigin.Current);
				offset+=padding;
			}
			
			ms.Write(BitConverter.GetBytes(value), 0, 4);
			offset += 4;
		}

		private void WriteEndPadding()
		{
			int padding = ActiveXUtil.GetPadding(offset, 4);
			if(padding!=0)
			{
				ms.Seek((int)padding,System.IO.SeekOrigin.Current);
				offset+=padding;
			}
		}

		/// <summary>
		/// Same as WriteInt but aligned to 2; at offset 9 a 1-byte pad puts the short at offset 10.
		/// </summary>
		private void WriteShort(short value)
		{
			int padding = ActiveXUtil.GetPadding(offset, 2);
			if(padding!=0)
			{
				ms.Seek((int)padding,System.IO.SeekOrigin.Current);
				offset+=padding;
			}
			ms.Write(BitConverter.GetBytes(value), 0, 2);
			offset += 2;
		}

		/// <summary>
		/// Bytes need no alignment, so an int or short written next may be preceded by pad bytes.
		/// </summary>
		private void WriteByte(byte value)
		{
			ms.WriteByte(value);
			offset += 1;
		}

		/// <summary>
		/// Writes the count aligned in the data block and queues the characters plus padding to
		/// ExtraData. When BiffStringHelper returns one byte per character the string counts as
		/// compressed and the top bit is set, so "Abc" gives 0x80000003; otherwise the count is
		/// doubled into a byte count, giving 4 for two characters.
		/// </summary>
		private void WriteString(string strValue)
		{
			byte[] raw = BiffStringHelper.GetStringData(strValue);
			
			bool compressed = raw.Length == strValue.Length;
			
			int cch = strValue.Length;
			
			if (compressed)
			{
				cch |= unchecked((int)0x80000000);
			}
			else
			{
				cch += cch;
			}
			WriteInt(cch);
			ExtraData.Add(raw);
			int padding = ActiveXUtil.GetPadding(raw.Length, 4);
			if(padding!=0)
				ExtraData.Add(paddings[padding]);
		
		}
	}


	

}
