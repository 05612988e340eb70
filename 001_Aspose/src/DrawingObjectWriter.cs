/*
 * Builds the byte payload of one tagged drawing-object block for a shape (pictures, ActiveX
 * pictures, OLE objects, groups, group boxes and form controls), then writes it to a
 * BinaryStreamWriter along with any continuation records. WriteShapeByType picks a writer by
 * drawing type. Each writer adds up the block size through SetSize/GetSize, allocates Data once
 * from that size, lays down the 22-byte common header and appends sub-blocks through helpers that
 * return how many bytes they used. Raw bytes and fragment lists stored on a shape are copied into
 * the block, either alone through WriteShapeRecords or after the rebuilt sub-blocks. ActiveX
 * control bytes go to the stream passed at construction, and list items that overflow the main
 * block wait in continueRecords until FlushTo, which must run after a writer has filled Data.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Pivot;

/// <summary>
/// Every sub-block written here starts with a 2-byte type code and a 2-byte length that counts only
/// the bytes after it, which is why each helper uses 4 plus that length (header: 4 + 18 = 22,
/// scroll data: 4 + 20 = 24).
/// </summary>
internal sealed class DrawingObjectWriter : TaggedBlock
{
	internal DrawingObjectWriter(Stream stream)
	{
		// The tag is the same for every block this class writes and goes out first in FlushTo.
		this.SetTag(93);
		// May be null; the ActiveX branch in WriteShapeByType and the relative id numbering in
		// WriteCommonHeader are only taken when a stream is given.
		this.controlStream = stream;
	}

	internal void WriteShape(Shape shape, int objectId)
	{
		// The first call builds the whole 70-byte block; a later call on the same instance keeps
		// those bytes and only patches the object id.
		if (this.Data == null)
		{
			// 70 = 22 header bytes + 24 drop-down scroll bytes + 20 list bytes + 4 bytes left
			// zero; when the shape is not a combo box or its owner matches none of the three
			// types, the 20 list bytes stay zero too.
			this.SetSize(70);
			this.Data = new byte[(int)this.GetSize()];
			int offset = this.WriteCommonHeader(shape);
			// These assignments replace the two flag bytes that WriteCommonHeader set by OR at
			// header payload offsets 4 and 5, so the shape's locked, printable and other flags are
			// not kept here.
			this.Data[8] = 1;
			this.Data[9] = 33;
			// Puts 100 into the slot WriteScrollBarData uses for Max and 10 into the slot it uses
			// for PageChange.
			offset += this.WriteDropDownScrollData(offset, 100, 10);
			if (shape.MsoDrawingType == MsoDrawingType.ComboBox)
			{
				// The combo box's owner chooses which fixed list sub-block is copied; all three
				// tables begin with the same four bytes WriteListData writes as its sub-block
				// header.
				object owner = ((ComboBox)shape).cdjb();
				if (owner is AutoFilter)
				{
					byte[] autoFilterData = new byte[]
					{
						19,
						0,
						238,
						31,
						0,
						0,
						0,
						0,
						4,
						0,
						1,
						3,
						0,
						0,
						2,
						0,
						8,
						0,
						108,
						0
					};
					Array.Copy(autoFilterData, 0, this.Data, offset, autoFilterData.Length);
				}
				else if (owner is ValidationCollection)
				{
					byte[] validationData = new byte[]
					{
						19,
						0,
						238,
						31,
						0,
						0,
						0,
						0,
						1,
						0,
						1,
						6,
						0,
						0,
						2,
						0,
						8,
						0,
						64,
						0
					};
					Array.Copy(validationData, 0, this.Data, offset, validationData.Length);
				}
				else if (owner is PivotTable)
				{
					byte[] pivotData = new byte[]
					{
						19,
						0,
						238,
						31,
						0,
						0,
						0,
						0,
						0,
						0,
						1,
						1,
						0,
						0,
						2,
						0,
						8,
						0,
						0,
						0
					};
					Array.Copy(pivotData, 0, this.Data, offset, pivotData.Length);
				}
			}
			return;
		}
		// Bytes 6–7 are the object id slot of the common header (offset 4 + 2); the id is cut to
		// 16 bits, so 70000 is stored as 4464.
		Array.Copy(BitConverter.GetBytes((ushort)objectId), 0, this.Data, 6, 2);
	}

	internal void WritePicture(Picture picture)
	{
		// A picture that already holds fragments is re-emitted from them; when it also has formula
		// bytes (ceho), every fragment whose first byte is 9 is rebuilt by MergePictureData and
		// written back into the shape's own list.
		if (picture.cejc().apag != null && picture.cejc().apag.Count != 0)
		{
			if (picture.ceho != null)
			{
				for (int i = 0; i < picture.cejc().apag.Count; i++)
				{
					byte[] fragment = (byte[])picture.cejc().apag[i];
					if (fragment[0] == 9)
					{
						fragment = this.MergePictureData(fragment, picture.ceho);
						picture.cejc().apag[i] = fragment;
					}
				}
			}
			this.WriteShapeRecords(picture);
			return;
		}
		// Without fragments but with stored raw bytes, those bytes are replayed as they are.
		if (picture.cegv.apaj != null)
		{
			this.WriteShapeRecords(picture);
			return;
		}
		// 26 = 22 header bytes + 4 bytes left zero after the merged formula block.
		this.SetSize(26);
		byte[] pictureData = null;
		if (picture.ceho != null)
		{
			// With no existing fragment, MergePictureData builds a fresh block holding only the
			// formula.
			pictureData = this.MergePictureData(null, picture.ceho);
			this.SetSize((short)(this.GetSize() + (short)pictureData.Length));
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(picture);
		if (pictureData != null)
		{
			Array.Copy(pictureData, 0, this.Data, offset, pictureData.Length);
		}
	}

	/// <summary>
	/// Returns a block starting with 9 that carries formula in place of the formula section of
	/// existing, keeping whatever existing had after that section; a null formula returns existing
	/// untouched.
	/// </summary>
	internal byte[] MergePictureData(byte[] existing, byte[] formula)
	{
		if (formula == null)
		{
			return existing;
		}
		// The formula section is [2-byte length of what follows][2-byte formula length][4 zero
		// bytes][formula][one zero pad byte if the length is odd]; a 5-byte formula gives padding
		// 1 and a 14-byte section whose first field is 12.
		int padding = formula.Length % 2;
		byte[] formulaBlock = new byte[formula.Length + 2 + 6 + padding];
		int offset = 0;
		Array.Copy(BitConverter.GetBytes(formula.Length + 6 + padding), 0, formulaBlock, offset, 2);
		offset += 2;
		Array.Copy(BitConverter.GetBytes(formula.Length), 0, formulaBlock, offset, 2);
		offset += 2;
		offset += 4;
		Array.Copy(formula, 0, formulaBlock, offset, formula.Length);
		byte[] result = null;
		offset = 0;
		int skip = 6;
		if (existing != null)
		{
			// existing keeps its own section length at bytes 4–5, so skip = 4-byte block header +
			// 2-byte length field + that length, the first byte after the old section; a 20-byte
			// existing with 10 there gives skip 16 and keeps 4 tail bytes.
			skip += (int)BitConverter.ToInt16(existing, 4);
			result = new byte[formulaBlock.Length + 4 + existing.Length - skip];
		}
		else
		{
			result = new byte[formulaBlock.Length + 4];
		}
		// The outer length counts everything after the 4-byte header: with the 5-byte formula and
		// no existing block, result is 18 bytes and stores 14.
		result[offset] = 9;
		offset += 2;
		Array.Copy(BitConverter.GetBytes(result.Length - 4), 0, result, offset, 2);
		offset += 2;
		Array.Copy(formulaBlock, 0, result, offset, formulaBlock.Length);
		offset += formulaBlock.Length;
		if (existing != null && existing.Length - skip > 0)
		{
			Array.Copy(existing, skip, result, offset, existing.Length - skip);
		}
		return result;
	}

	/// <summary>
	/// Same branching as WritePicture, but fragments starting with 9 are replaced outright by fresh
	/// ActiveX data, and fragments starting with 8 get bit 32 set in byte 4, the same bit the fresh
	/// path ORs into pictureOptions.
	/// </summary>
	private void WriteActiveXPicture(Picture picture)
	{
		if (picture.cejc().apag != null && picture.cejc().apag.Count != 0)
		{
			for (int i = 0; i < picture.cejc().apag.Count; i++)
			{
				byte[] fragment = (byte[])picture.cejc().apag[i];
				if (fragment[0] == 9)
				{
					// Each rebuild appends the control's bytes to controlStream again, so every
					// fragment starting with 9 adds one more copy of the control data to that
					// stream.
					fragment = this.BuildActiveXData(picture);
					picture.cejc().apag[i] = fragment;
				}
				else if (fragment[0] == 8)
				{
					fragment[4] |= 32;
				}
			}
			this.WriteShapeRecords(picture);
			return;
		}
		if (picture.cegv.apaj != null)
		{
			this.WriteShapeRecords(picture);
			return;
		}
		// 38 = 22 header bytes + 6 + 6 for the two fixed sub-blocks + 4 bytes left zero after the
		// ActiveX data.
		this.SetSize(38);
		byte[] activeXData = this.BuildActiveXData(picture);
		byte[] clipboardFormat = new byte[]
		{
			7,
			0,
			2,
			0,
			2,
			0
		};
		byte[] pictureOptions = new byte[]
		{
			8,
			0,
			2,
			0,
			0,
			0
		};
		// Bit 32 is ORed over the picture's own option bits (cedn) before they fill the payload of
		// the second fixed sub-block.
		ValueConverter.WriteInt16(pictureOptions, 4, (short)(picture.cedn | 32));
		if (activeXData != null)
		{
			this.SetSize((short)(this.GetSize() + (short)activeXData.Length));
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(picture);
		Buffer.BlockCopy(clipboardFormat, 0, this.Data, offset, clipboardFormat.Length);
		offset += clipboardFormat.Length;
		Buffer.BlockCopy(pictureOptions, 0, this.Data, offset, pictureOptions.Length);
		offset += pictureOptions.Length;
		if (activeXData != null)
		{
			Buffer.BlockCopy(activeXData, 0, this.Data, offset, activeXData.Length);
		}
	}

	/// <summary>
	/// Builds a block starting with 9 whose size is known before writing: 4-byte block header,
	/// 2-byte length, 12-byte header, prog id area, 12 bytes locating the control data in
	/// controlStream, then two sized blocks of at least 2 bytes each.
	/// </summary>
	private byte[] BuildActiveXData(Picture picture)
	{
		byte[] header = new byte[12];
		header[0] = 5;
		header[6] = 2;
		header[11] = 3;
		string progId = picture.ceia();
		byte[] progIdBytes = StringCodec.acha(progId);
		// The prog id area takes 3 bytes plus the encoded bytes, rounded up to even: 10 encoded
		// bytes give 13, then 14.
		int progIdSize = 3 + progIdBytes.Length;
		progIdSize += progIdSize % 2;
		// With that 14-byte area and neither cehk nor cehl set, size = 6 + 12 + 14 + 12 + 2 + 2 =
		// 48; a set block adds 6 + its length + odd padding on top of its 2 reserved bytes,
		// matching what WriteSizedBlock consumes.
		int size = 6 + header.Length + progIdSize + 12 + 2 + 2;
		if (picture.cehk != null)
		{
			size += 6 + picture.cehk.Length + picture.cehk.Length % 2;
		}
		if (picture.cehl != null)
		{
			size += 6 + picture.cehl.Length + picture.cehl.Length % 2;
		}
		byte[] result = new byte[size];
		int offset = 0;
		result[offset] = 9;
		ValueConverter.WriteInt16(result, offset + 2, (short)(size - 4));
		offset += 4;
		// This inner length covers the 12-byte header and the padded prog id area.
		ValueConverter.WriteInt16(result, offset, (short)(header.Length + progIdSize));
		offset += 2;
		Buffer.BlockCopy(header, 0, result, offset, header.Length);
		offset += header.Length;
		StringCodec.acgy(result, offset, progIdBytes, progId);
		offset += progIdSize;
		byte[] controlData = picture.ActiveXControl.Data;
		// Stores the stream's length taken just before the control bytes are written, then their
		// count; the other 4 of these 12 bytes stay zero.
		ValueConverter.WriteInt32(result, offset, (int)this.controlStream.Length);
		ValueConverter.WriteInt32(result, offset + 4, controlData.Length);
		offset += 12;
		this.controlStream.Write(controlData, 0, controlData.Length);
		offset = this.WriteSizedBlock(result, picture.cehk, offset);
		offset = this.WriteSizedBlock(result, picture.cehl, offset);
		return result;
	}

	/// <summary>
	/// Writes one optional block as [2-byte size][2-byte length][4 zero bytes][bytes][one pad byte
	/// if odd] and returns the next offset; a null block only skips its 2-byte size field, left
	/// zero. A 5-byte block stores size 12 and moves the offset by 14.
	/// </summary>
	private int WriteSizedBlock(byte[] target, byte[] block, int offset)
	{
		if (block == null)
		{
			return offset + 2;
		}
		int blockSize = 6 + block.Length + block.Length % 2;
		ValueConverter.WriteInt16(target, offset, (short)blockSize);
		offset += 2;
		ValueConverter.WriteInt16(target, offset, (short)block.Length);
		offset += 6;
		Buffer.BlockCopy(block, 0, target, offset, block.Length);
		offset += block.Length;
		int padding = block.Length % 2;
		if (padding != 0)
		{
			target[offset] = block[block.Length - 2];
			offset += padding;
		}
		return offset;
	}

	/// <summary>
	/// Check boxes, list boxes, radio buttons, spinners and scroll bars always use their own
	/// writer; a combo box uses WriteComboBox unless cejb().rul().bcug() is true, when its stored
	/// bytes are replayed. Pictures and OLE objects use their writers only when their own checks
	/// pass, otherwise falling through to the generic path.
	/// </summary>
	internal void WriteShapeByType(Shape shape)
	{
		switch (shape.MsoDrawingType)
		{
		case MsoDrawingType.Picture:
		{
			Picture picture = (Picture)shape;
			if (picture.cedm)
			{
				this.WritePicture(picture);
				return;
			}
			if (this.controlStream != null && picture.ceed() && picture.ActiveXControl != null && picture.ActiveXControl.Data != null)
			{
				this.WriteActiveXPicture(picture);
				return;
			}
			break;
		}
		case MsoDrawingType.OleObject:
			if (((OleObject)shape).cebq())
			{
				this.WriteOleObject((OleObject)shape);
				return;
			}
			break;
		case MsoDrawingType.CheckBox:
			this.WriteCheckBox((CheckBox)shape);
			return;
		case MsoDrawingType.ComboBox:
			if (!shape.cejb().rul().bcug())
			{
				this.WriteComboBox((ComboBox)shape);
				return;
			}
			this.WriteShapeRecords(shape);
			return;
		case MsoDrawingType.ListBox:
			this.WriteListBox((ListBox)shape);
			return;
		case MsoDrawingType.RadioButton:
			this.WriteRadioButton((RadioButton)shape);
			return;
		case MsoDrawingType.Spinner:
		case MsoDrawingType.ScrollBar:
			this.WriteScrollBarOrSpinner(shape);
			return;
		}
		// Generic path: stored raw bytes or a non-empty fragment list on the shape take precedence
		// over rebuilding.
		if (shape.cegv.apaj != null || (shape.cejc().apag != null && shape.cejc().apag.Count != 0))
		{
			this.WriteShapeRecords(shape);
			return;
		}
		// The 26-byte base (22 header + 4 closing zero bytes) must be set before the group box and
		// group writers, which add their sub-block sizes to it; WriteOleObject resets it to 26
		// itself.
		this.SetSize(26);
		MsoDrawingType drawingType = shape.MsoDrawingType;
		if (drawingType == MsoDrawingType.GroupBox)
		{
			this.WriteGroupBox((GroupBox)shape);
			return;
		}
		if (drawingType == MsoDrawingType.Group)
		{
			this.WriteGroup((GroupShape)shape);
			return;
		}
		if (drawingType == MsoDrawingType.OleObject)
		{
			this.WriteOleObject((OleObject)shape);
			return;
		}
		// Any other shape gets only the common header followed by 4 zero bytes.
		this.Data = new byte[(int)this.GetSize()];
		this.WriteCommonHeader(shape);
	}

	/// <summary>
	/// Size = 22 header bytes + stored raw bytes + every fragment, or + 4 zero bytes when there are
	/// no fragments; raw bytes then fragments are copied after the header. 10 raw bytes with
	/// fragments of 8 and 12 give 52.
	/// </summary>
	internal void WriteShapeRecords(Shape shape)
	{
		this.SetSize(22);
		if (shape.cegv.apaj != null)
		{
			this.SetSize((short)(this.GetSize() + (short)shape.cegv.apaj.Length));
		}
		if (shape.cejc().apag != null && shape.cejc().apag.Count != 0)
		{
			foreach (byte[] fragment in shape.cejc().apag)
			{
				this.SetSize((short)(this.GetSize() + (short)fragment.Length));
			}
		}
		else
		{
			this.SetSize((short)(this.GetSize() + 4));
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(shape);
		if (shape.cegv.apaj != null)
		{
			Array.Copy(shape.cegv.apaj, 0, this.Data, offset, shape.cegv.apaj.Length);
			offset += shape.cegv.apaj.Length;
		}
		if (shape.cejc().apag != null && shape.cejc().apag.Count != 0)
		{
			foreach (byte[] fragment in shape.cejc().apag)
			{
				Array.Copy(fragment, 0, this.Data, offset, fragment.Length);
				offset += fragment.Length;
			}
		}
	}

	internal void WriteGroupBox(GroupBox groupBox)
	{
		// Adds 10 to the size already set (26 from WriteShapeByType), giving 36: header 22, one
		// 10-byte sub-block, 4 closing zero bytes.
		this.SetSize((short)(this.GetSize() + 10));
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(groupBox);
		this.Data[offset] = 15;
		this.Data[offset + 2] = 6;
		offset += 4;
		if (!groupBox.Shadow)
		{
			// Byte 4 of the 6-byte payload is 1 only when the box has no shadow.
			this.Data[offset + 4] = 1;
		}
		offset += 6;
	}

	internal void WriteGroup(GroupShape group)
	{
		// 26 + 6 = 32: header 22, a 6-byte sub-block whose 2-byte payload stays zero, then 4
		// closing zero bytes.
		this.SetSize((short)(this.GetSize() + 6));
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(group);
		this.Data[offset] = 6;
		this.Data[offset + 2] = 2;
		offset += 6;
	}

	internal void WriteRadioButton(RadioButton radioButton)
	{
		// 72 = header 22 + 16 (type 10) + 10 (type 11) + 12 (type 18) + 8 (type 17) + 4 closing
		// zero bytes; a link formula adds the 11 + length bytes WriteCheckFormula writes, and raw
		// bytes and fragments add their lengths.
		this.SetSize(72);
		byte[] linkFormula = radioButton.cehk;
		if (linkFormula != null)
		{
			this.SetSize((short)(this.GetSize() + (short)(11 + linkFormula.Length)));
		}
		if (radioButton.cegv.apaj != null)
		{
			this.SetSize((short)(this.GetSize() + (short)radioButton.cegv.apaj.Length));
		}
		if (radioButton.cejc().apag != null && radioButton.cejc().apag.Count > 0)
		{
			foreach (byte[] fragment in radioButton.cejc().apag)
			{
				this.SetSize((short)(this.GetSize() + (short)fragment.Length));
			}
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(radioButton);
		this.Data[offset] = 10;
		this.Data[offset + 2] = 12;
		offset += 4;
		// The checked state shows up in three places: here, in the byte pair chosen below, and
		// again in the type 18 sub-block.
		if (radioButton.IsChecked)
		{
			this.Data[offset] = 1;
		}
		// With a link formula, bytes 2–5 of this payload are filled, and the formula itself
		// follows the type 11 sub-block.
		if (linkFormula != null)
		{
			this.Data[offset + 2] = 12;
			this.Data[offset + 4] = 108;
			this.Data[offset + 5] = 1;
		}
		this.Data[offset + 10] = 3;
		offset += 12;
		this.Data[offset] = 11;
		this.Data[offset + 2] = 6;
		offset += 4;
		if (radioButton.IsChecked)
		{
			this.Data[offset] = 88;
			this.Data[offset + 1] = 14;
		}
		else
		{
			this.Data[offset] = 240;
			this.Data[offset + 1] = 37;
		}
		this.Data[offset + 2] = 202;
		this.Data[offset + 3] = 1;
		this.Data[offset + 4] = 1;
		offset += 6;
		if (linkFormula != null)
		{
			offset += this.WriteCheckFormula(offset, linkFormula);
		}
		this.Data[offset] = 18;
		this.Data[offset + 2] = 8;
		offset += 4;
		if (radioButton.IsChecked)
		{
			this.Data[offset] = 1;
		}
		// Shadow stores 2 at payload byte 6 and no shadow stores 3; the check box writer uses the
		// same pair.
		if (radioButton.Shadow)
		{
			this.Data[offset + 6] = 2;
		}
		else
		{
			this.Data[offset + 6] = 3;
		}
		offset += 8;
		this.Data[offset] = 17;
		this.Data[offset + 2] = 4;
		offset += 4;
		this.Data[offset + 2] = 1;
		offset += 4;
		// Stored raw bytes and fragments follow the fixed sub-blocks; the size computed above
		// already counts them.
		if (radioButton.cegv.apaj != null)
		{
			Array.Copy(radioButton.cegv.apaj, 0, this.Data, offset, radioButton.cegv.apaj.Length);
			offset += radioButton.cegv.apaj.Length;
		}
		if (radioButton.cejc().apag != null && radioButton.cejc().apag.Count > 0)
		{
			foreach (byte[] fragment in radioButton.cejc().apag)
			{
				Array.Copy(fragment, 0, this.Data, offset, fragment.Length);
				offset += (short)fragment.Length;
			}
		}
	}

	internal void WriteCheckBox(CheckBox checkBox)
	{
		// Unlike the other control writers this adds 54 to the size already set instead of setting
		// it; 54 alone is header 22 + 16 (type 10) + 12 (type 18) + 4 closing zero bytes.
		this.SetSize((short)(this.GetSize() + 54));
		CheckValueType checkValue = checkBox.cdip();
		byte[] linkFormula = checkBox.cehk;
		if (linkFormula != null)
		{
			this.SetSize((short)(this.GetSize() + (short)(11 + linkFormula.Length)));
		}
		if (checkBox.cegv.apaj != null)
		{
			this.SetSize((short)(this.GetSize() + (short)checkBox.cegv.apaj.Length));
		}
		if (checkBox.cejc().apag != null && checkBox.cejc().apag.Count > 0)
		{
			foreach (byte[] fragment in checkBox.cejc().apag)
			{
				this.SetSize((short)(this.GetSize() + (short)fragment.Length));
			}
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(checkBox);
		this.Data[offset] = 10;
		this.Data[offset + 2] = 12;
		offset += 4;
		// The CheckValueType value is stored as a single byte, here and in the type 18 sub-block.
		this.Data[offset] = (byte)checkValue;
		if (linkFormula != null)
		{
			this.Data[offset + 2] = 12;
			this.Data[offset + 4] = 201;
			this.Data[offset + 5] = 1;
		}
		offset += 12;
		if (linkFormula != null)
		{
			offset += this.WriteCheckFormula(offset, linkFormula);
		}
		// Here the stored raw bytes sit between the formula and the type 18 sub-block, whereas the
		// radio button puts them after all fixed sub-blocks.
		if (checkBox.cegv.apaj != null)
		{
			Array.Copy(checkBox.cegv.apaj, 0, this.Data, offset, checkBox.cegv.apaj.Length);
			offset += checkBox.cegv.apaj.Length;
		}
		this.Data[offset] = 18;
		this.Data[offset + 2] = 8;
		offset += 4;
		this.Data[offset] = (byte)checkValue;
		if (checkBox.Shadow)
		{
			this.Data[offset + 6] = 2;
		}
		else
		{
			this.Data[offset + 6] = 3;
		}
		offset += 8;
		if (checkBox.cejc().apag != null && checkBox.cejc().apag.Count > 0)
		{
			foreach (byte[] fragment in checkBox.cejc().apag)
			{
				Array.Copy(fragment, 0, this.Data, offset, fragment.Length);
				offset += fragment.Length;
			}
		}
	}

	internal void WriteComboBox(ComboBox comboBox)
	{
		// 70 = header 22 + 24 drop-down scroll bytes + 24 list bytes (4 header, 4 count, 6
		// selection/flags, 10 drop-down lines) with no items or range; no closing bytes follow, so
		// the list items end the block.
		this.SetSize(70);
		if (comboBox.cegv.apaj != null)
		{
			this.SetSize((short)(this.GetSize() + (short)comboBox.cegv.apaj.Length));
		}
		if (comboBox.cejc().apag != null && comboBox.cejc().apag.Count > 0)
		{
			foreach (byte[] fragment in comboBox.cejc().apag)
			{
				this.SetSize((short)(this.GetSize() + (short)fragment.Length));
			}
		}
		byte[] linkFormula = comboBox.cehk;
		if (linkFormula != null)
		{
			this.SetSize((short)(this.GetSize() + (short)(11 + linkFormula.Length)));
		}
		int itemCount = 0;
		byte[] rangeFormula = comboBox.cehl;
		// A range formula replaces the 4-byte count slot in WriteListData with 4 + 4 + formula + 1
		// + 2 bytes, which is 7 + length more.
		if (rangeFormula != null)
		{
			itemCount = comboBox.cdjg();
			this.SetSize((short)(this.GetSize() + (short)(7 + rangeFormula.Length)));
		}
		short itemSize = 0;
		// Item i takes 3 + 2 × its character count bytes, so "Apple" takes 13; items are counted
		// only while the block stays within 8224 bytes. The first item that would cross the limit
		// stops the count, and WriteListData sends it and all later items to continuation records.
		if (comboBox.cdiw != null)
		{
			for (int i = 0; i < comboBox.cdiw.Length; i++)
			{
				itemSize = (short)(3 + comboBox.cdiw[i].Length * 2);
				if (this.GetSize() + itemSize > 8224)
				{
					break;
				}
				this.SetSize((short)(this.GetSize() + itemSize));
			}
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(comboBox);
		// Puts 0 into the Max slot and 8 into the PageChange slot of the shared scroll layout.
		offset += this.WriteDropDownScrollData(offset, 0, 8);
		if (comboBox.cegv.apaj != null)
		{
			Array.Copy(comboBox.cegv.apaj, 0, this.Data, offset, comboBox.cegv.apaj.Length);
			offset += comboBox.cegv.apaj.Length;
		}
		if (linkFormula != null)
		{
			offset += this.WriteScrollFormula(offset, linkFormula);
		}
		if (comboBox.cejc().apag != null && comboBox.cejc().apag.Count > 0)
		{
			foreach (byte[] fragment in comboBox.cejc().apag)
			{
				Array.Copy(fragment, 0, this.Data, offset, fragment.Length);
				offset += fragment.Length;
			}
		}
		// Items come last, so WriteListData can find the end of the main block by comparing its
		// offset with GetSize().
		offset += this.WriteListData(offset, rangeFormula, itemCount, comboBox.SelectedIndex, comboBox.Shadow, 0, comboBox.DropDownLines, null, comboBox.cdiw);
	}

	internal void WriteListBox(ListBox listBox)
	{
		// 60 = header 22 + 24 scroll bytes + 14 list bytes; no drop-down area is written because
		// -1 is passed for the line count.
		this.SetSize(60);
		byte[] linkFormula = listBox.cehk;
		if (linkFormula != null)
		{
			this.SetSize((short)(this.GetSize() + (short)(11 + linkFormula.Length)));
		}
		int itemCount = 0;
		byte[] rangeFormula = listBox.cehl;
		if (rangeFormula != null)
		{
			itemCount = listBox.ItemCount;
			this.SetSize((short)(this.GetSize() + (short)(7 + rangeFormula.Length)));
			// A multi-selection list adds one byte per item for the selection map written at the
			// end of WriteListData.
			if (listBox.SelectionType != 0)
			{
				this.SetSize((short)(this.GetSize() + (short)itemCount));
			}
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(listBox);
		offset += this.WriteScrollData(offset, listBox.cdun(), listBox.cdup(), listBox.cduq(), listBox.cdur(), listBox.PageChange, listBox.Shadow);
		if (linkFormula != null)
		{
			offset += this.WriteScrollFormula(offset, linkFormula);
		}
		// Items are passed as null, so a list box stores its entries only through the range
		// formula.
		offset += this.WriteListData(offset, rangeFormula, itemCount, listBox.SelectedIndex, listBox.Shadow, (byte)listBox.SelectionType, -1, listBox.cduo(), null);
	}

	internal void WriteScrollBarOrSpinner(Shape shape)
	{
		// 50 = header 22 + 24 scroll bytes + 4 closing zero bytes; the formula and stored raw
		// bytes are inserted before those closing bytes.
		this.SetSize(50);
		byte[] linkFormula = shape.cehk;
		if (linkFormula != null)
		{
			this.SetSize((short)(this.GetSize() + (short)(11 + linkFormula.Length)));
		}
		if (shape.cegv.apaj != null)
		{
			this.SetSize((short)(this.GetSize() + (short)shape.cegv.apaj.Length));
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(shape);
		if (shape.MsoDrawingType == MsoDrawingType.ScrollBar)
		{
			offset += this.WriteScrollBarData(offset, (ScrollBar)shape);
		}
		else
		{
			offset += this.WriteSpinnerData(offset, (Spinner)shape);
		}
		if (linkFormula != null)
		{
			offset += this.WriteScrollFormula(offset, linkFormula);
		}
		if (shape.cegv.apaj != null)
		{
			Array.Copy(shape.cegv.apaj, 0, this.Data, offset, shape.cegv.apaj.Length);
			offset += shape.cegv.apaj.Length;
		}
	}

	/// <summary>
	/// Writes a type 12 sub-block with a 20-byte payload: 4 zero bytes, then value, min, max,
	/// increment and page as 16-bit values (negatives wrap when cast to ushort), a horizontal byte,
	/// a fixed byte and a shadow byte (1 with shadow, 9 without). Returns the sub-block's byte
	/// count, not the new offset.
	/// </summary>
	private int WriteSpinnerData(int offset, Spinner spinner)
	{
		this.Data[offset] = 12;
		this.Data[offset + 2] = 20;
		offset += 4;
		offset += 4;
		Array.Copy(BitConverter.GetBytes((ushort)spinner.CurrentValue), 0, this.Data, offset, 2);
		Array.Copy(BitConverter.GetBytes((ushort)spinner.Min), 0, this.Data, offset + 2, 2);
		Array.Copy(BitConverter.GetBytes((ushort)spinner.Max), 0, this.Data, offset + 4, 2);
		Array.Copy(BitConverter.GetBytes((ushort)spinner.IncrementalChange), 0, this.Data, offset + 6, 2);
		// For spinners the page slot is filled from cepd().
		Array.Copy(BitConverter.GetBytes((ushort)spinner.cepd()), 0, this.Data, offset + 8, 2);
		if (spinner.IsHorizontal)
		{
			this.Data[offset + 10] = 1;
		}
		this.Data[offset + 12] = 16;
		if (spinner.Shadow)
		{
			this.Data[offset + 14] = 1;
		}
		else
		{
			this.Data[offset + 14] = 9;
		}
		return 24;
	}

	/// <summary>
	/// Same layout as WriteSpinnerData, with the page slot taken from PageChange.
	/// </summary>
	private int WriteScrollBarData(int offset, ScrollBar scrollBar)
	{
		this.Data[offset] = 12;
		this.Data[offset + 2] = 20;
		offset += 4;
		offset += 4;
		Array.Copy(BitConverter.GetBytes((ushort)scrollBar.CurrentValue), 0, this.Data, offset, 2);
		Array.Copy(BitConverter.GetBytes((ushort)scrollBar.Min), 0, this.Data, offset + 2, 2);
		Array.Copy(BitConverter.GetBytes((ushort)scrollBar.Max), 0, this.Data, offset + 4, 2);
		Array.Copy(BitConverter.GetBytes((ushort)scrollBar.IncrementalChange), 0, this.Data, offset + 6, 2);
		Array.Copy(BitConverter.GetBytes((ushort)scrollBar.PageChange), 0, this.Data, offset + 8, 2);
		if (scrollBar.IsHorizontal)
		{
			this.Data[offset + 10] = 1;
		}
		this.Data[offset + 12] = 16;
		if (scrollBar.Shadow)
		{
			this.Data[offset + 14] = 1;
		}
		else
		{
			this.Data[offset + 14] = 9;
		}
		return 24;
	}

	/// <summary>
	/// Against WriteScrollBarData's layout, maxValue fills the Max slot, 1 the increment slot,
	/// visibleLines the page slot and 1 the shadow slot; value, min and the horizontal byte stay
	/// zero.
	/// </summary>
	private int WriteDropDownScrollData(int offset, int maxValue, int visibleLines)
	{
		this.Data[offset] = 12;
		this.Data[offset + 2] = 20;
		offset += 4;
		Array.Copy(BitConverter.GetBytes((ushort)maxValue), 0, this.Data, offset + 8, 2);
		this.Data[offset + 10] = 1;
		Array.Copy(BitConverter.GetBytes((ushort)visibleLines), 0, this.Data, offset + 12, 2);
		this.Data[offset + 16] = 16;
		this.Data[offset + 18] = 1;
		return 24;
	}

	/// <summary>
	/// List-box version of the same layout; the horizontal byte is left zero.
	/// </summary>
	private int WriteScrollData(int offset, int value, int min, int max, int increment, int page, bool shadow)
	{
		this.Data[offset] = 12;
		this.Data[offset + 2] = 20;
		offset += 4;
		offset += 4;
		Array.Copy(BitConverter.GetBytes((ushort)value), 0, this.Data, offset, 2);
		Array.Copy(BitConverter.GetBytes((ushort)min), 0, this.Data, offset + 2, 2);
		Array.Copy(BitConverter.GetBytes((ushort)max), 0, this.Data, offset + 4, 2);
		Array.Copy(BitConverter.GetBytes((ushort)increment), 0, this.Data, offset + 6, 2);
		Array.Copy(BitConverter.GetBytes((ushort)page), 0, this.Data, offset + 8, 2);
		this.Data[offset + 12] = 16;
		if (shadow)
		{
			this.Data[offset + 14] = 1;
		}
		else
		{
			this.Data[offset + 14] = 9;
		}
		return 24;
	}

	/// <summary>
	/// Writes a type 14 sub-block: a length of 7 + formula length, then the formula length, 4 fixed
	/// bytes, the formula and one trailing zero byte. Both lengths are written as single bytes.
	/// Returns 11 + length, e.g. 18 for a 7-byte formula.
	/// </summary>
	private int WriteScrollFormula(int offset, byte[] formula)
	{
		this.Data[offset] = 14;
		this.Data[offset + 2] = (byte)(7 + formula.Length);
		offset += 4;
		this.Data[offset] = (byte)formula.Length;
		this.Data[offset + 2] = 104;
		this.Data[offset + 3] = 42;
		this.Data[offset + 4] = 202;
		this.Data[offset + 5] = 1;
		Array.Copy(formula, 0, this.Data, offset + 6, formula.Length);
		return 11 + formula.Length;
	}

	/// <summary>
	/// Writes the list sub-block and returns its byte count: 4-byte header, then the range formula
	/// part or a 4-byte slot holding the inline item count at its bytes 2–3, 6 bytes for selection
	/// and flags, 10 bytes for drop-down lines unless dropDownLines is -1, inline items, and the
	/// multi-selection map.
	/// </summary>
	private int WriteListData(int offset, byte[] rangeFormula, int itemCount, int selectedIndex, bool shadow, byte selectionType, int dropDownLines, ArrayList selectedItems, string[] items)
	{
		int start = offset;
		this.Data[offset] = 19;
		this.Data[offset + 2] = 238;
		this.Data[offset + 3] = 31;
		offset += 4;
		if (rangeFormula != null)
		{
			Array.Copy(BitConverter.GetBytes((ushort)(rangeFormula.Length + 7)), 0, this.Data, offset, 2);
			Array.Copy(BitConverter.GetBytes((ushort)rangeFormula.Length), 0, this.Data, offset + 2, 2);
			offset += 4;
			this.Data[offset++] = 104;
			this.Data[offset++] = 42;
			this.Data[offset++] = 192;
			this.Data[offset++] = 1;
			Array.Copy(rangeFormula, 0, this.Data, offset, rangeFormula.Length);
			offset += rangeFormula.Length;
			this.Data[offset++] = 240;
			// A zero item count is left as the zero bytes already in Data.
			if (itemCount != 0)
			{
				Array.Copy(BitConverter.GetBytes((ushort)itemCount), 0, this.Data, offset, 2);
			}
			offset += 2;
		}
		else
		{
			if (items != null)
			{
				Array.Copy(BitConverter.GetBytes((ushort)items.Length), 0, this.Data, offset + 2, 2);
			}
			offset += 4;
		}
		// Single selection stores the index 1-based, so index 2 becomes 3; -1 (nothing selected)
		// leaves 0.
		if (selectionType == 0 && selectedIndex != -1)
		{
			Array.Copy(BitConverter.GetBytes((ushort)(selectedIndex + 1)), 0, this.Data, offset, 2);
		}
		// Flags: selection type in the high nibble, 2 for items stored inline with no range, 8
		// when there is no shadow; type 1 without shadow gives 16 | 8 = 24.
		byte flags = (byte)(selectionType << 4);
		if (items != null && rangeFormula == null)
		{
			flags |= 2;
		}
		if (!shadow)
		{
			flags |= 8;
		}
		this.Data[offset + 2] = flags;
		offset += 6;
		if (dropDownLines != -1)
		{
			Array.Copy(BitConverter.GetBytes((ushort)dropDownLines), 0, this.Data, offset + 2, 2);
			offset += 6;
			offset += 4;
		}
		if (items != null)
		{
			for (int j = 0; j < items.Length; j++)
			{
				// Reaching GetSize() means this item was not counted under WriteComboBox's size
				// limit; all remaining items go to continuation records and the main block ends.
				if (offset >= (int)this.GetSize())
				{
					// The list sub-block's length field is rewritten from the main block's final
					// size, since its inline items stop here.
					Array.Copy(BitConverter.GetBytes(this.GetSize() - (start + 4) - 1), 0, this.Data, start + 2, 2);
					this.continueRecords = new ArrayList();
					// Each continuation buffer is 8228 bytes: byte 0 is 60, bytes 2–3 the payload
					// length, payload from byte 4; FlushTo later writes only length + 4 bytes of
					// it.
					byte[] record = new byte[8228];
					record[0] = 60;
					this.continueRecords.Add(record);
					int position = 4;
					while (j < items.Length)
					{
						// The room check uses the length of the current item, so a new
						// continuation record is started before the item could run past the
						// 8228-byte buffer.
						if (position + 3 + 2 * items[j].Length > record.Length)
						{
							Array.Copy(BitConverter.GetBytes(position - 4), 0, record, 2, 2);
							record = new byte[8228];
							record[0] = 60;
							this.continueRecords.Add(record);
							position = 4;
						}
						// Items use the same encoding as inline ones: 2-byte character count, a
						// byte set to 1, then UTF-16 characters.
						Array.Copy(BitConverter.GetBytes((ushort)items[j].Length), 0, record, position, 2);
						record[position + 2] = 1;
						Array.Copy(Encoding.Unicode.GetBytes(items[j]), 0, record, position + 3, items[j].Length * 2);
						position += 3 + items[j].Length * 2;
						j++;
					}
					// The last record's length is set here only when it holds at least one item.
					if (position > 4)
					{
						Array.Copy(BitConverter.GetBytes(position - 4), 0, record, 2, 2);
					}
					break;
				}
				Array.Copy(BitConverter.GetBytes((ushort)items[j].Length), 0, this.Data, offset, 2);
				this.Data[offset + 2] = 1;
				Array.Copy(Encoding.Unicode.GetBytes(items[j]), 0, this.Data, offset + 3, items[j].Length * 2);
				offset += 3 + items[j].Length * 2;
			}
		}
		// Each selected entry must be a boxed ushort, since unboxing to ushort throws for any
		// other boxed type; it sets byte offset + index to 1, and the map takes itemCount bytes.
		if (selectionType != 0 && selectedItems != null && selectedItems.Count != 0)
		{
			foreach (object item in selectedItems)
			{
				ushort selected = (ushort)item;
				this.Data[offset + (int)selected] = 1;
			}
			offset += itemCount;
		}
		return offset - start;
	}

	/// <summary>
	/// Same form as WriteScrollFormula but with type 20 and different fixed bytes; used by check
	/// boxes and radio buttons.
	/// </summary>
	private int WriteCheckFormula(int offset, byte[] formula)
	{
		this.Data[offset] = 20;
		this.Data[offset + 2] = (byte)(7 + formula.Length);
		offset += 4;
		this.Data[offset] = (byte)formula.Length;
		this.Data[offset + 2] = 184;
		this.Data[offset + 3] = 44;
		this.Data[offset + 4] = 202;
		this.Data[offset + 5] = 1;
		Array.Copy(formula, 0, this.Data, offset + 6, formula.Length);
		return 11 + formula.Length;
	}

	/// <summary>
	/// Size = 26 + 12 for two fixed sub-blocks + the picture sub-block (4-byte header +
	/// pictureDataSize), leaving 4 closing zero bytes. A link is written only when both cebv() and
	/// cebw() return something other than -1; otherwise the embedded form is used.
	/// </summary>
	internal void WriteOleObject(OleObject oleObject)
	{
		this.SetSize(26);
		int pictureDataSize = 0;
		byte[] progIdBytes = null;
		bool padded = false;
		byte[] linkData = null;
		bool isLink = oleObject.IsLink;
		if (isLink)
		{
			linkData = new byte[]
			{
				9,
				0,
				16,
				0,
				14,
				0,
				7,
				0,
				232,
				72,
				230,
				4,
				89,
				0,
				0,
				0,
				0,
				0,
				0,
				0
			};
			int sheetIndex = oleObject.cebv();
			if (sheetIndex != -1)
			{
				int linkIndex = oleObject.cebw();
				if (sheetIndex != -1 && linkIndex != -1)
				{
					Array.Copy(BitConverter.GetBytes(sheetIndex), 0, linkData, 13, 2);
					// The link index is stored one higher than cebw() returns.
					Array.Copy(BitConverter.GetBytes(linkIndex + 1), 0, linkData, 15, 2);
					// The 20-byte link block is its 4-byte header plus 16 bytes of payload.
					pictureDataSize = linkData.Length - 4;
				}
				else
				{
					isLink = false;
				}
			}
			else
			{
				isLink = false;
			}
		}
		if (!isLink)
		{
			progIdBytes = StringCodec.acha(oleObject.ProgID);
			// Embedded payload = 2 length + 12 fixed + 3 prog id header + encoded prog id + 4
			// trailing bytes = 21 + encoded length, rounded up to even; 12 encoded bytes give 33,
			// padded to 34.
			pictureDataSize = 21 + ((progIdBytes == null) ? 0 : progIdBytes.Length);
			padded = pictureDataSize % 2 != 0;
			if (padded)
			{
				pictureDataSize++;
			}
		}
		this.SetSize((short)(this.GetSize() + (short)(12 + pictureDataSize + 4)));
		if (oleObject.cegv.apaj != null)
		{
			this.SetSize((short)(this.GetSize() + (short)oleObject.cegv.apaj.Length));
		}
		if (oleObject.cegv.apag != null && oleObject.cegv.apag.Count != 0)
		{
			foreach (byte[] fragment in oleObject.cegv.apag)
			{
				this.SetSize((short)(this.GetSize() + (short)fragment.Length));
			}
		}
		this.Data = new byte[(int)this.GetSize()];
		int offset = this.WriteCommonHeader(oleObject);
		this.Data[offset] = 7;
		this.Data[offset + 2] = 2;
		this.Data[offset + 4] = 2;
		offset += 6;
		this.Data[offset] = 8;
		this.Data[offset + 2] = 2;
		// The value from cebi() fills the payload of the second fixed sub-block, cut to 16 bits.
		Array.Copy(BitConverter.GetBytes((short)oleObject.cebi()), 0, this.Data, offset + 4, 2);
		offset += 6;
		if (isLink)
		{
			Array.Copy(linkData, 0, this.Data, offset, linkData.Length);
			offset += linkData.Length;
		}
		else if (oleObject.cebh() || oleObject.cear != null)
		{
			this.Data[offset] = 9;
			Array.Copy(BitConverter.GetBytes((ushort)pictureDataSize), 0, this.Data, offset + 2, 2);
			offset += 4;
			Array.Copy(BitConverter.GetBytes((ushort)(pictureDataSize - 6)), 0, this.Data, offset, 2);
			offset += 2;
			byte[] formulaHeader = new byte[]
			{
				5,
				0,
				148,
				14,
				202,
				1,
				2,
				220,
				19,
				168,
				1,
				3
			};
			Array.Copy(formulaHeader, 0, this.Data, offset, formulaHeader.Length);
			offset += formulaHeader.Length;
			Array.Copy(BitConverter.GetBytes((ushort)oleObject.ProgID.Length), 0, this.Data, offset, 2);
			if (progIdBytes != null)
			{
				// The byte after the character count is 1 when the encoded byte count differs from
				// the character count, else 0.
				this.Data[offset + 2] = (byte)((progIdBytes.Length != oleObject.ProgID.Length) ? 1 : 0);
			}
			offset += 3;
			if (progIdBytes != null)
			{
				Array.Copy(progIdBytes, 0, this.Data, offset, progIdBytes.Length);
				offset += progIdBytes.Length;
			}
			if (padded)
			{
				offset++;
			}
			// The last 4 bytes of the picture sub-block hold cecc().
			Array.Copy(BitConverter.GetBytes(oleObject.cecc()), 0, this.Data, offset, 4);
			offset += 4;
		}
		if (oleObject.cegv.apaj != null)
		{
			Array.Copy(oleObject.cegv.apaj, 0, this.Data, offset, oleObject.cegv.apaj.Length);
			offset += oleObject.cegv.apaj.Length;
		}
		if (oleObject.cegv.apag != null && oleObject.cegv.apag.Count != 0)
		{
			foreach (byte[] fragment in oleObject.cejc().apag)
			{
				Array.Copy(fragment, 0, this.Data, offset, fragment.Length);
				offset += fragment.Length;
			}
		}
	}

	/// <summary>
	/// Writes the 22-byte common header (type 21, length 18) at the start of Data and returns 22,
	/// where type-specific data begins; its payload holds the object type, the 16-bit object id at
	/// bytes 2–3 and flag bytes at 4 and 5.
	/// </summary>
	internal int WriteCommonHeader(Shape shape)
	{
		this.Data[0] = 21;
		this.Data[2] = 18;
		int offset = 4;
		MsoDrawingType drawingType = shape.MsoDrawingType;
		if (drawingType == MsoDrawingType.OleObject)
		{
			this.Data[offset] = 8;
		}
		else if ((int)drawingType < 31 || (int)drawingType > 35)
		{
			this.Data[offset] = (byte)shape.MsoDrawingType;
		}
		else
		{
			byte defaultType = 30;
			if (shape.ceij())
			{
				int count = shape.cejb().rug().axwt((ushort)16644, 0);
				this.Data[offset] = ((count > 0) ? (byte)8 : defaultType);
			}
			else
			{
				this.Data[offset] = defaultType;
			}
		}
		// With a control stream, ids above 1024 on shapes with cehp set are stored relative to the
		// base from nsi(); if that gives zero or less, only the low 8 bits of the id are kept. Id
		// 1030 with base 1025 stores 5; with base 1030 it stores 6.
		if (this.controlStream != null && shape.ceiz() > 1024 && shape.cehp != null)
		{
			int relativeId = shape.ceiz() - shape.ceiy().cekw().nsi();
			if (relativeId > 0)
			{
				Array.Copy(BitConverter.GetBytes((ushort)relativeId), 0, this.Data, offset + 2, 2);
			}
			else
			{
				Array.Copy(BitConverter.GetBytes((ushort)(shape.ceiz() & 255)), 0, this.Data, offset + 2, 2);
			}
		}
		else
		{
			// Otherwise the id is cut to 16 bits.
			Array.Copy(BitConverter.GetBytes((ushort)shape.ceiz()), 0, this.Data, offset + 2, 2);
		}
		// Flag byte 4 takes bit 1 for locked and bit 16 for printable; byte 5 takes bits 1, 32 and
		// 64 from the three cejc() checks below.
		if (shape.IsLocked)
		{
			this.Data[offset + 4] |= 1;
		}
		if (shape.IsPrintable)
		{
			this.Data[offset + 4] |= 16;
		}
		if (shape.cejc().apat())
		{
			this.Data[offset + 5] |= 1;
		}
		if (shape.cejc().apar())
		{
			this.Data[offset + 5] |= 32;
		}
		if (shape.cejc().apas())
		{
			this.Data[offset + 5] |= 64;
		}
		return offset + 18;
	}

	/// <summary>
	/// Builds a cell-range token: with a sheet index, 11 bytes starting with 59 and the 16-bit
	/// index; with -1, 9 bytes starting with 37. Rows take 2 bytes each, columns 1 byte each plus a
	/// zero byte, so columns above 255 are cut. Rows 0–4, columns 1–2, no sheet give
	/// 37,0,0,4,0,1,0,2,0.
	/// </summary>
	internal byte[] BuildCellRange(int sheetIndex, CellArea area)
	{
		byte[] result = null;
		int offset = 1;
		if (sheetIndex != -1)
		{
			result = new byte[11];
			result[0] = 59;
			Array.Copy(BitConverter.GetBytes((ushort)sheetIndex), 0, result, 1, 2);
			offset = 3;
		}
		else
		{
			result = new byte[9];
			result[0] = 37;
		}
		Array.Copy(BitConverter.GetBytes((ushort)area.StartRow), 0, result, offset, 2);
		Array.Copy(BitConverter.GetBytes((ushort)area.EndRow), 0, result, offset + 2, 2);
		result[offset + 4] = (byte)area.StartColumn;
		result[offset + 6] = (byte)area.EndColumn;
		return result;
	}

	/// <summary>
	/// Writes tag, size and Data as one record, then each continuation record trimmed to its stored
	/// length + 4. A writer must have filled Data first; every writer allocates Data from
	/// GetSize(), so the size field matches the payload.
	/// </summary>
	internal void FlushTo(BinaryStreamWriter writer)
	{
		byte[] record = new byte[this.Data.Length + 4];
		Array.Copy(BitConverter.GetBytes(this.GetTag()), 0, record, 0, 2);
		Array.Copy(BitConverter.GetBytes(this.GetSize()), 0, record, 2, 2);
		Array.Copy(this.Data, 0, record, 4, this.Data.Length);
		writer.WriteBytes(record);
		if (this.continueRecords == null)
		{
			return;
		}
		for (int i = 0; i < this.continueRecords.Count; i++)
		{
			byte[] continueRecord = (byte[])this.continueRecords[i];
			int length = (int)BitConverter.ToInt16(continueRecord, 2);
			writer.WriteBytesCount(continueRecord, length + 4);
		}
	}

	/// <summary>
	/// Sink for ActiveX control bytes; BuildActiveXData appends to it and records its length before
	/// each append.
	/// </summary>
	private Stream controlStream;

	/// <summary>
	/// Null until list items overflow the main block; WriteListData replaces it with a new list
	/// each time that happens.
	/// </summary>
	private ArrayList continueRecords;
}
