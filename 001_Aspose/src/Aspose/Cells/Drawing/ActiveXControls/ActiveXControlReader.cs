/*
 * Turns the binary persistence data of embedded ActiveX form controls into typed control objects
 * carrying colors, sizes, captions, pictures and font settings. LoadData pulls a control's XML
 * part and its related binary parts out of the workbook's kept original zip and wraps them in an
 * UnknownControl. Read then maps the leading 16-byte GUID of StreamInit data to a control type and
 * dispatches to a per-type block reader. The block readers share recordData, offset and
 * startOffset: the main, text-property and column blocks hold a 2-byte size at startOffset+2 and
 * then a property mask that decides which optional fields are present, with field alignment
 * measured from startOffset. After each block startOffset moves past it, so the stream pictures
 * and then the text properties are read from there, which makes the order of calls significant.
 */
using System;
using System.Collections;
using System.IO;
using Aspose.Cells.Zip;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Xml;
using Aspose.Cells.Helper;

namespace Aspose.Cells.Drawing.ActiveXControls
{
	/// <summary>
	/// Defines the structure of an .ocx control
	/// </summary>
	internal class ActiveXControlReader
	{
		/// <summary>
		/// Raw persisted bytes of the control being parsed; set by Read before any block reader
		/// runs, and shared by every reader method of this instance.
		/// </summary>
		byte[] recordData;
		/// <summary>
		/// Block readers move this past each finished block (by 4 plus the block's declared size),
		/// and ReadStdPicture sets it to the end of the picture it copied, so each later reader
		/// starts where the previous one stopped.
		/// </summary>
		int startOffset; //Control data block offset
		int offset; //Data offset
		/// <summary>
		/// Control produced by Create for the current data; the block readers fill its DataBlock,
		/// DataPropMask and Font.
		/// </summary>
		ActiveXControl control;

		/// <summary>
		/// Reads a string whose length word was already read from the block: the top bit is the
		/// flag handed to GetBiff8StringWithoutHeader and the low 31 bits are a byte count. With
		/// the flag set the full count is passed as the length, otherwise half of it, so 0x0000000A
		/// passes 5 and 0x8000000A passes 10; offset always advances by the 10 bytes, then gets the
		/// 4-alignment padding measured from startOffset.
		/// </summary>
		internal static string ReadString(byte[] recordData, ref int offset, int startOffset, int countOfBytesWithCompressionFlag) {
			bool is16Bit = (countOfBytesWithCompressionFlag & 0x80000000u) != 0;
			int countOfBytes = countOfBytesWithCompressionFlag & 0x7fffffff;
			string str = BiffStringHelper.GetBiff8StringWithoutHeader(recordData, offset, is16Bit, is16Bit ? countOfBytes : (countOfBytes >> 1));
			offset += countOfBytes;
			offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			return str;
		}

		/// <summary>
		/// Variant used for string arrays, where each string carries its own 4-byte length word.
		/// Here the low 31 bits are passed unchanged as the length, and offset advances by that
		/// count when the top bit is set but by twice it when clear, so a prefix of 3 without the
		/// flag consumes 6 bytes before padding.
		/// </summary>
		internal static string ReadString(byte[] recordData, ref int offset, int startOffset) {
			int textProps = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			bool is16Bit = (textProps & 0x80000000u) != 0;
			int countOfBytes = textProps & 0x7fffffff;
			string str = BiffStringHelper.GetBiff8StringWithoutHeader(recordData, offset, is16Bit, countOfBytes);
			offset += countOfBytes + (is16Bit ? 0 : countOfBytes);
			offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			return str;
		}

		internal ActiveXControlReader() { }

		/// <summary>
		/// Builds the typed control object from the first 16 bytes of the data, which are taken as
		/// the class GUID; data shorter than 16 bytes makes Array.Copy throw.
		/// </summary>
		internal static ActiveXControl Create(UnknownControl uc, Shape shape) {
			byte[] recordData = uc.Data;
			byte[] guid = new byte[16];
			Array.Copy(recordData, 0, guid, 0, 16);
			ControlType type = ActiveXUtil.ToActiveType(guid);
			// The type may come back as Unknown, in which case Read returns this object without
			// parsing any block.
			ActiveXControl ctl = ActiveXControlBase.Create(type, uc, shape);
			ctl.Guid = guid;
			return ctl;
		}

		/// <summary>
		/// Fills kc.m_ActiveXControl with an UnknownControl built from the kept original package;
		/// if the entry name, the kept data, the XML part, the ocx root or the resolved bytes are
		/// missing, kc is left unchanged.
		/// </summary>
		internal static void LoadData(DataKeepControl kc, Shape shape, Workbook workbook) {
			string s1 = (string)kc.ImpEntryName;
			if (s1 != null && workbook.OpenXMLKeepData != null && workbook.OpenXMLKeepData.OriginFile != null) {
				ZipFile zipFile = workbook.OpenXMLKeepData.OriginFile.zFile;
				string xlAxName = OpenXMLUtil.GetXlEntryName(s1);
				XmlTextReader xtr = PalXmlStreamUtil.CreateXmlReader(zipFile, xlAxName, true);
				if (xtr == null)
					return;
				xtr.MoveToContent();
				// Only an ocx root element is accepted; any other document closes the reader and
				// leaves the control unloaded.
				if (xtr.LocalName != "ocx") {
					xtr.Close();
					return;
				}
				if (xtr.LocalName == "ocx") {
					string classId = xtr.GetAttribute("classid", null);
					string id = xtr.GetAttribute("id", null);
					string p = xtr.GetAttribute("persistence", null);
					ActiveXPersistenceType perType = ActiveXPersistenceType.StreamInit;
					// Without a persistence attribute, an empty id means the data lives in the XML
					// itself (PropertyBag); otherwise the binary part named by id is used. An
					// unrecognized attribute value keeps the StreamInit default.
					if (p == null) {
						if (StringHelper.IsEmpty(id))
							perType = ActiveXPersistenceType.PropertyBag;
						else
							perType = ActiveXPersistenceType.StreamInit;
					}
					else {
						switch (p) {
							case "persistPropertyBag":
								perType = ActiveXPersistenceType.PropertyBag;
								break;
							case "persistStorage":
								perType = ActiveXPersistenceType.Storage;
								break;
							case "persistStream":
								perType = ActiveXPersistenceType.Stream;
								break;
							case "persistStreamInit":
								perType = ActiveXPersistenceType.StreamInit;
								break;
						}
					}
					xtr.Close();
					// The relationships part of the ocx part maps relationship ids to binary
					// parts; every target is loaded eagerly into a table keyed by id.
					string s2 = ImpRelationships.GetRelName(s1);
					s2 = OpenXMLUtil.GetXlEntryName(s2);
					ArrayList rels = null;
					Hashtable hash = null;
					xtr = PalXmlStreamUtil.CreateXmlReader(zipFile, s2, true);
					if (xtr != null) {
						rels = ImpRelationships.ReadToList(xtr, null, s2);
						hash = new Hashtable();
						foreach (DataRelationship rel in rels) {
							string target = rel.Target;
							// A leading slash marks a package-absolute target and is stripped;
							// other targets are resolved relative to the ocx part's own path.
							if (target.StartsWith("/"))
								target = target.Substring(1);
							else
								target = PartResolver.ResolvePath(xlAxName, target);

							// Hashtable.Add throws if two relationships share an id.
							hash.Add(rel.Id, ZipHelper.ReadEntryToArray(zipFile, target, false));
						}
						xtr.Close();
					}

					byte[] data = null;
					// Stream and storage persistence take their bytes from the part related
					// through the id attribute; property-bag and stream persistence read the ocx
					// XML part itself as the data.
					if (perType == ActiveXPersistenceType.StreamInit || perType == ActiveXPersistenceType.Storage)
						data = (hash == null ? null : (byte[])hash[id]);
					else
						data = ZipHelper.ReadEntryToArray(zipFile, xlAxName, false);

					if (data != null) {
						UnknownControl uc = new UnknownControl(shape, data, perType);
						// Non-StreamInit controls also keep every related part, so those bytes
						// stay available although they are not parsed here.
						if (perType != ActiveXPersistenceType.StreamInit)
							uc.Additionals = hash;
						kc.m_ActiveXControl = (ActiveXControl)uc;
						uc._classid = classId;
					}
				}
			}
			return;
		}
		/// <summary>
		/// Entry point for one kept control: loads it lazily, and only parses it when the loaded
		/// control is still of Unknown type with StreamInit persistence; forms controls and other
		/// persistence kinds are left as loaded.
		/// </summary>
		internal void Read(DataKeepControl kc, Shape shape, Workbook workbook) {
			if (kc.IsFormsControl)
				return;
			//If not read
			if (kc.m_ActiveXControl == null) {
				LoadData(kc, shape, workbook);
			}
			if (kc.m_ActiveXControl == null)
				return;
			if(kc.m_ActiveXControl.Type == ControlType.Unknown)
			{
				UnknownControl uc = (UnknownControl)kc.m_ActiveXControl;
				if(uc.m_PersistenceType == ActiveXPersistenceType.StreamInit)
					kc.m_ActiveXControl = Read(uc, shape);
			}
		}
		/// <summary>
		/// Creates the typed control, points the shared state at its bytes and runs the reader that
		/// matches its type; types without a case in the switch are returned with nothing beyond
		/// the GUID read.
		/// </summary>
		ActiveXControl Read(UnknownControl uc, Shape shape) {
			control = ActiveXControlReader.Create(uc, shape);
			if (control.Type == ControlType.Unknown)
				return control;
			byte[] uData = uc.Data;
			recordData = uData;
			// The main block starts right after the 16-byte GUID.
			this.startOffset = 16;
			// Read control data block based on the type of the control
			switch (control.Type) {
				case ControlType.ComboBox:
				case ControlType.CheckBox:
				case ControlType.ListBox:
				case ControlType.TextBox:
				case ControlType.RadioButton:
				case ControlType.ToggleButton:
					ReadMorphControlData();
					break;
				case ControlType.Image:
					ReadImageControlData();
					break;
				case ControlType.CommandButton:
				case ControlType.Label:
					ReadLabelControlData();
					break;
				case ControlType.ScrollBar:
				case ControlType.SpinButton:
					ReadScrollBarData();
					break;
			}
			return control;
		}

		/// <summary>
		/// Reads a 32-bit value at offset, first padding to a 4-byte boundary relative to
		/// startOffset when asked.
		/// </summary>
		int ReadInt(ActiveXDataMaskType type, bool padding) {
			if (padding)
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			int result = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			return result;
		}

		/// <summary>
		/// Same as ReadInt for 16-bit values, widening either as unsigned or as sign-extended.
		/// </summary>
		int ReadShort(ActiveXDataMaskType type, bool isUnsigned, bool padding) {
			if (padding)
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
			int result = isUnsigned ? (int)BitConverter.ToUInt16(recordData, offset) : BitConverter.ToInt16(recordData, offset);
			offset += 2;
			return result;
		}
		/// <summary>
		/// Pads to the given alignment when asked, returns the single byte there, and then advances
		/// offset by four rather than one.
		/// </summary>
		byte ReadByte(ActiveXDataMaskType type, bool padding, int bytes) {
			if (padding) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, bytes);
			}
			byte result = recordData[offset];
			offset += 4;
			return result;
		}

		/// <summary>
		/// Reads only the header and mask of a form block, moves startOffset past the block by its
		/// declared size and then reads the mouse icon picture when the mask has it.
		/// </summary>
		void ReaFormData() {
			FormControlData data = (FormControlData)control.DataBlock;
			offset = startOffset + 2;
			int unknown = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			//Read data property mask
			control.DataPropMask = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			// Block size excludes the 4 header bytes, so a size of 40 at startOffset 16 puts the
			// next block at 60.
			startOffset += 4 + unknown;

			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				data.m_MouseIcon = ReadStdPicture();
			}
		}

		/// <summary>
		/// Reads a tab strip block. Most leading fields are read unconditionally in a fixed order;
		/// the mask only decides whether size, the string arrays, the mouse icon and the per-tab
		/// data flags are read.
		/// </summary>
		void ReaTabStripData() {
			TabStripControlData data = (TabStripControlData)control.DataBlock;
			offset = startOffset + 2;
			int unknown = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			//Read data property mask
			control.DataPropMask = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			data.m_LastIndex = ReadInt(ActiveXDataMaskType.LastIndex, false);
			data.m_BackColor = ReadInt(ActiveXDataMaskType.BackColor, false);
			data.m_ForeColor = ReadInt(ActiveXDataMaskType.ForeColor, false);
			// The counts read here are kept until the extra-data section below, where each one
			// sizes its string array.
			int itemsCount = ReadInt(ActiveXDataMaskType.TabItems, false);
			data.m_MousePointer = recordData[offset++];
			data.m_TabOrientation = ReadByte(ActiveXDataMaskType.TabOrientation, true, 4);
			data.m_TabStyle = ReadByte(ActiveXDataMaskType.TabStyle, true, 4);
			data.m_TabFixedWidth = ReadInt(ActiveXDataMaskType.LastIndex, true);
			data.m_TabFixedHeight = ReadInt(ActiveXDataMaskType.LastIndex, true);
			int tipCount = ReadByte(ActiveXDataMaskType.TabTips, true, 4);
			int nameCount = ReadByte(ActiveXDataMaskType.TabNames, true, 4);
			data.m_VariousPropertyBits = ReadInt(ActiveXDataMaskType.VariousPropertyBits, true);
			data.m_TabsAllocated = ReadInt(ActiveXDataMaskType.TabsAllocated, true);
			int tagCount = ReadInt(ActiveXDataMaskType.TabTags, true);
			int tabDataCount = ReadInt(ActiveXDataMaskType.TabData, true);
			int accCount = ReadInt(ActiveXDataMaskType.Accelerator, true);
			ReadShort(ActiveXDataMaskType.MouseIcon, false, true);
			offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			// Size is two 32-bit values, width then height, read after the fixed fields have been
			// aligned to 4 bytes.
			if (control.IsDataSet(ActiveXDataMaskType.Size)) {
				data.m_Width = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				data.m_Height = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabItems)) {
				data.m_Items = ReadStringArray(itemsCount);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabTips)) {
				data.m_Tips = ReadStringArray(tipCount);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabNames)) {
				data.m_Names = ReadStringArray(nameCount);
			}
			if (control.IsDataSet(ActiveXDataMaskType.TabTags)) {
				data.m_Tags = ReadStringArray(tagCount);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Accelerator)) {
				data.m_Accelerators = ReadStringArray(accCount);
			}
			// After the strings the block is finished; the picture and text-property readers below
			// start from the advanced startOffset.
			startOffset += 4 + unknown;
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				data.m_MouseIcon = ReadStdPicture();
			}
			ReadTextProps(control.Font);
			// Per-tab flags follow the text properties and are read as tabDataCount 32-bit values
			// from wherever ReadTextProps left offset.
			if (control.IsDataSet(ActiveXDataMaskType.TabData)) {
				data.m_TabDataFlags = new int[tabDataCount];
				for (int i = 0; i < tabDataCount; i++) {
					data.m_TabDataFlags[i] = BitConverter.ToInt32(recordData, offset);
					offset += 4;
				}
			}
		}
		/// <summary>
		/// Reads count length-prefixed strings one after another from offset; each string needs at
		/// least its 4-byte prefix, so a count larger than the remaining bytes divided by 4, or a
		/// negative count, throws ArgumentException before any allocation.
		/// </summary>
		string[] ReadStringArray(int count) {
			if (count < 0 || count > (recordData.Length - offset) / 4)
				throw new ArgumentException("String array count exceeds the remaining control data.");
			string[] result = new string[count];
			for (int i = 0; i < count; i++) {
				result[i] = ReadString(recordData, ref offset, startOffset);
			}
			return result;
		}

		/// <summary>
		/// Reads the block for scroll bars and spin buttons; the two share most fields, but several
		/// are read only for the ScrollBar type, with different alignment and a different place for
		/// the mouse pointer.
		/// </summary>
		void ReadScrollBarData() {
			ScrollBarControlData data = (ScrollBarControlData)control.DataBlock;
			offset = startOffset + 2;
			int unknown = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			// True only for ScrollBar; for SpinButton the padding before Min to NextEnabled is
			// skipped, LargeChange and ProportionalThumb are not read, and the mouse pointer is
			// read later as a single byte.
			bool isSpbutton = control.Type == ControlType.ScrollBar;
			//Read data property mask
			control.DataPropMask = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			if (control.IsDataSet(ActiveXDataMaskType.ForeColor)) {
				data.m_ForeColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor)) {
				data.m_BackColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits)) {
				data.m_VariousPropertyBits = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			// For ScrollBar the mouse pointer takes one byte but advances offset by two.
			if (isSpbutton && control.IsDataSet(ActiveXDataMaskType.MousePointer)) {
				data.m_MousePointer = recordData[offset];
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Min)) {
				if (isSpbutton)
					offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_Min = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Max)) {
				if (isSpbutton)
					offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_Max = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Position)) {
				if (isSpbutton)
					offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_Position = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.PrevEnabled)) {
				if (isSpbutton)
					offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_PrevEnabled = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.NextEnabled)) {
				if (isSpbutton)
					offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_NextEnabled = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.SmallChange)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_SmallChange = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (isSpbutton && control.IsDataSet(ActiveXDataMaskType.LargeChange)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_LargeChange = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Orientation)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				int n = BitConverter.ToInt32(recordData, offset);
				// A stored orientation of -1 is kept as 3; every other value is truncated to a
				// byte, so 0 stays 0 and 1 stays 1.
				data.m_Orientation = (byte)(n == -1 ? 3 : n);
				offset += 4;
			}
			if (isSpbutton && control.IsDataSet(ActiveXDataMaskType.ProportionalThumb)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_ProportionalThumb = BitConverter.ToInt32(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Delay)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_Delay = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			// The main block only holds a 2-byte slot for the mouse icon; the picture itself is
			// read from the stream after the block.
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				offset += 2;
			}
			if (!isSpbutton && control.IsDataSet(ActiveXDataMaskType.MousePointer)) {
				data.m_MousePointer = recordData[offset];
				offset +=1;
			}
			// Size always starts on a 4-byte boundary relative to startOffset, whatever mix of 1-
			// and 2-byte fields came before.
			offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			if (control.IsDataSet(ActiveXDataMaskType.Size)) {
				data.m_Width = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				data.m_Height = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			// The mouse icon stream follows the block directly; ReadStdPicture starts at
			// startOffset, so this move has to happen first.
			startOffset += 4 + unknown;
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				data.m_MouseIcon = ReadStdPicture();
			}
		}
		/// <summary>
		/// Reads the main block of labels and command buttons, then their picture and mouse icon
		/// streams, then the text properties block.
		/// </summary>
		void ReadLabelControlData() {
			ActiveXControlData data = control.DataBlock;
			offset = startOffset + 2;
			int unknown = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			//Read data property mask
			control.DataPropMask = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			if (control.IsDataSet(ActiveXDataMaskType.ForeColor)) {
				data.m_ForeColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor)) {
				data.m_BackColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits)) {
				data.m_VariousPropertyBits = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			// The caption's length word is read among the fixed fields, but its characters come
			// only after the 4-byte alignment that follows all fixed fields.
			int countOfBytes = 0;
			if (control.IsDataSet(ActiveXDataMaskType.Caption)) {
				countOfBytes = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.PicturePosition)) {
				data.m_PicturePosition = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MousePointer)) {
				data.m_MousePointer = recordData[offset];
				offset += 1;
			}
			// Border color, border style and special effect are read only for Label; for a command
			// button the same mask bits are not consulted.
			if (control.Type == ControlType.Label) {
				if (control.IsDataSet(ActiveXDataMaskType.BorderColor)) {
					offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
					data.m_BorderColor = BitConverter.ToInt32(recordData, offset);
					offset += 4;
				}
				if (control.IsDataSet(ActiveXDataMaskType.BorderStyle)) {
					offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
					data.m_BorderStyle = recordData[offset];
					offset += 2;
				}
				if (control.IsDataSet(ActiveXDataMaskType.SpecialEffect)) {
					offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
					data.m_SpecialEffect = recordData[offset];
					offset += 2;
				}
			}
			// Picture and mouse icon occupy only 2-byte slots here; the bytes come from
			// ReadStreamData after the block.
			if (control.IsDataSet(ActiveXDataMaskType.Picture)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Accelerator)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_Accelerator = (char)BitConverter.ToUInt16(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				offset += 2;
			}
			// Fixed fields end here, and the caption and size form the extra-data section that
			// begins on a 4-byte boundary.
			offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			if (control.IsDataSet(ActiveXDataMaskType.Caption)) {
				data.m_Caption = ReadString(recordData, ref offset, startOffset, countOfBytes);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Size)) {
				data.m_Width = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				data.m_Height = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			// Order matters: ReadStreamData reads picture then mouse icon, each moving
			// startOffset, and ReadTextProps then starts from the position the last picture left.
			startOffset += 4 + unknown;
			ReadStreamData(control);
			ReadTextProps(control.Font);
		}

		/// <summary>
		/// Reads the shared block of combo box, check box, list box, text box, option and toggle
		/// controls, then their pictures, their text properties and, for combo and list boxes, a
		/// column-info block.
		/// </summary>
		void ReadMorphControlData() {
			MorphControlData data = (MorphControlData)control.DataBlock;
			offset = startOffset + 2;
			int unknown = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			//Read data property mask
			control.DataPropMask = BitConverter.ToInt32(recordData, offset);
			// The mask is followed by a second 32-bit word whose lowest bit records whether a
			// group name is present; offset skips both words.
			control.SetDataOption(ActiveXDataMaskType.GroupName, (recordData[offset + 4] & 0x1) != 0);
			offset += 8;
			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits)) {
				data.m_VariousPropertyBits = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor)) {
				data.m_BackColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.ForeColor)) {
				data.m_ForeColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MaxLength)) {
				data.m_MaxLength = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.BorderStyle)) {
				data.m_BorderStyle = recordData[offset];
				offset++;
			}
			if (control.IsDataSet(ActiveXDataMaskType.ScrollBars)) {
				data.m_ScrollBarType = recordData[offset];
				offset++;
			}
			if (control.IsDataSet(ActiveXDataMaskType.DisplayStyle)) {
				data.m_DisplayStyle = recordData[offset];
				offset++;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MousePointer)) {
				data.m_MousePointer = recordData[offset];
				offset++;
			}
			if (control.IsDataSet(ActiveXDataMaskType.PasswordChar)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_PasswordChar = (char)BitConverter.ToUInt16(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.ListWidth)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_ListWidth = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.BoundColumn)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_BoundColumn = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.TextColumn)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_TextColumn = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.ColumnCount)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_ColumnCount = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.ListRows)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_ListRows = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.CColumnInfo)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_CColumnInfo = BitConverter.ToUInt16(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MatchEntry)) {
				data.m_MatchEntry = recordData[offset];
				offset++;
			}
			if (control.IsDataSet(ActiveXDataMaskType.ListStyle)) {
				data.m_ListStyle = recordData[offset];
				offset++;
			}
			if (control.IsDataSet(ActiveXDataMaskType.ShowDropButtonWhen)) {
				data.m_ShowDropButtonWhen = recordData[offset];
				offset++;
			}
			if (control.IsDataSet(ActiveXDataMaskType.DropButtonStyle)) {
				data.m_DropButtonStyle = recordData[offset];
				offset++;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MultiSelect)) {
				data.m_MultiSelect = recordData[offset];
				offset++;
			}
			// Value, caption and group name lengths are collected here and their strings are read
			// in that order after the size.
			int valueCountOfBytes = 0;
			int captionCountOfBytes = 0;
			int groupNameCountOfBytes = 0;
			if (control.IsDataSet(ActiveXDataMaskType.Value)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				valueCountOfBytes = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Caption)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				captionCountOfBytes = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.PicturePosition)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_PicturePosition = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.BorderColor)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_BorderColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.SpecialEffect)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_SpecialEffect = recordData[offset];
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Picture)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Accelerator)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				data.m_Accelerator = (char)BitConverter.ToUInt16(recordData, offset);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.GroupName)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				groupNameCountOfBytes = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			// Aligns the end of the fixed fields to 4 bytes so the size and the strings start on a
			// boundary.
			offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			if (control.IsDataSet(ActiveXDataMaskType.Size)) {
				data.m_Width = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				data.m_Height = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Value)) {
				data.m_Value = ReadString(recordData, ref offset, startOffset, valueCountOfBytes);
			}
			if (control.IsDataSet(ActiveXDataMaskType.Caption)) {
				data.m_Caption = ReadString(recordData, ref offset, startOffset, captionCountOfBytes);
			}
			if (control.IsDataSet(ActiveXDataMaskType.GroupName)) {
				data.m_GroupName = ReadString(recordData, ref offset, startOffset, groupNameCountOfBytes);
			}
			// The assignment after it replaces the position just computed, so the stream pictures
			// are taken to start exactly where the last string ended.
			startOffset += 4 + unknown;
			startOffset = offset;
			// Unlike labels and images, this reads the mouse icon before the picture.
			ReadStreamData1(control);
			ReadTextProps(control.Font);
			// A column-info block is read only for combo and list boxes and only while bytes
			// remain; it has the same size/mask header and only the column width is taken from it.
			if(startOffset < recordData.Length && (control.Type == ControlType.ComboBox || control.Type == ControlType.ListBox))
			{
				offset = startOffset + 2;
				unknown = BitConverter.ToInt16(recordData, offset);
				offset += 2;

				//Read data property mask
				data.m_ColumnInfoPropMask = BitConverter.ToInt32(recordData, offset);
				offset += 4;

				if (data.IsColumnInfoSet(ActiveXDataMaskType.ColumnInfoWidth))
				{
					data.m_ColumnWidth = BitConverter.ToInt32(recordData, offset);
					offset += 4;
				}
				startOffset += 4 + unknown;
			}
		}
		/// <summary>
		/// Reads the image control's main block, whose byte fields are packed without padding, then
		/// the picture and mouse icon streams; no text properties are read for images.
		/// </summary>
		void ReadImageControlData() {
			ActiveXControlData data = control.DataBlock;
			offset = startOffset + 2;
			int unknown = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			control.DataPropMask = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			if (control.IsDataSet(ActiveXDataMaskType.BorderColor)) {
				data.m_BorderColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.BackColor)) {
				data.m_BackColor = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.BorderStyle)) {
				data.m_BorderStyle = recordData[offset];
				offset +=1;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MousePointer)) {
				data.m_MousePointer = recordData[offset];
				offset +=1;
			}
			if (control.IsDataSet(ActiveXDataMaskType.PictureSizeMode)) {
				data.m_PictureSizeMode = recordData[offset];
				offset +=1;
			}
			if (control.IsDataSet(ActiveXDataMaskType.SpecialEffect)) {
				data.m_SpecialEffect = recordData[offset];
				offset +=1;
			}
			if (control.IsDataSet(ActiveXDataMaskType.Picture)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				offset += 2;
			}
			if (control.IsDataSet(ActiveXDataMaskType.PictureAlignment)) {
				data.m_PictureAlignment = recordData[offset];
				offset +=1;
			}
			if (control.IsDataSet(ActiveXDataMaskType.VariousPropertyBits)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
				data.m_VariousPropertyBits = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				offset += 2;
			}
			offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			if (control.IsDataSet(ActiveXDataMaskType.Size)) {
				data.m_Width = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				data.m_Height = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			startOffset += 4 + unknown;
			// Picture and mouse icon are read in that order, each only when its mask bit is set.
			ReadStreamData(control);
		}

		/// <summary>
		/// Reads picture then mouse icon, as used by label, command button and image blocks.
		/// </summary>
		void ReadStreamData(ActiveXControl control) {
			if (control.IsDataSet(ActiveXDataMaskType.Picture)) {
				control.DataBlock.m_Picture = ReadStdPicture();
			}
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				control.DataBlock.m_MouseIcon = ReadStdPicture();
			}
		}

		/// <summary>
		/// Reverse order of ReadStreamData, used by the shared block read in ReadMorphControlData.
		/// </summary>
		void ReadStreamData1(ActiveXControl control) {
			if (control.IsDataSet(ActiveXDataMaskType.MouseIcon)) {
				control.DataBlock.m_MouseIcon = ReadStdPicture();
			}
			if (control.IsDataSet(ActiveXDataMaskType.Picture)) {
				control.DataBlock.m_Picture = ReadStdPicture();
			}
		}

		/// <summary>
		/// Copies one picture from the stream at startOffset: 20 bytes are skipped, a 32-bit length
		/// follows, then that many bytes. With startOffset 100 and a length of 50, bytes 124 to 173
		/// are copied and startOffset becomes 174, so consecutive pictures chain without further
		/// bookkeeping.
		/// </summary>
		byte[] ReadStdPicture() {
			offset = startOffset;
			offset += 20;
			int countOfBytes = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			// A negative length or one that runs past the end of recordData throws
			// ArgumentException instead of reading out of range.
			if (countOfBytes < 0 || countOfBytes > recordData.Length - offset)
				throw new ArgumentException("Picture data length exceeds the remaining control data.");
			byte[] stdPicData = new byte[countOfBytes];
			Array.Copy(recordData, offset, stdPicData, 0, countOfBytes);
			offset += countOfBytes;
			startOffset = offset;
			return stdPicData;
		}

		/// <summary>
		/// Reads the text properties block at startOffset into the given font, plus the paragraph
		/// alignment into the control's data block, then moves startOffset past the block.
		/// </summary>
		void ReadTextProps(Font font) {
			offset = startOffset + 2;
			int unknown = BitConverter.ToInt16(recordData, offset);
			offset += 2;
			//Read data property mask
			int textPropMask = BitConverter.ToInt32(recordData, offset);
			offset += 4;
			int cb = 0;
			// Only the name's length word is here; the name characters are read after the 4-byte
			// alignment at the end of the fixed fields.
			if ((textPropMask & ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontName)) != 0) {
				cb = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if ((textPropMask & ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontEffects)) != 0) {
				int dwFontEffects = BitConverter.ToInt32(recordData, offset);
				offset += 4;
				// Effects are bit flags: 1 bold, 2 italic, 4 underline, 8 strikeout; for example
				// 0x5 gives bold with single underline and clears italic and strikeout.
				font.IsBold = (dwFontEffects & 0x1) != 0;
				font.IsItalic = (dwFontEffects & 0x2) != 0;
				// Underline is only set when bit 4 is present; a clear bit leaves the font's
				// existing underline setting unchanged.
				if ((dwFontEffects & 0x4) != 0) {
					font.Underline = FontUnderlineType.Single;
				}
				font.IsStrikeout = (dwFontEffects & 0x8) != 0;
			}
			if ((textPropMask & ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontHeight)) != 0) {
				font.FontHeight = BitConverter.ToInt32(recordData, offset);
				offset += 4;
			}
			if ((textPropMask & ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontCharset)) != 0) {
				font.Charset = recordData[offset];
				offset += 1;
			}
			if ((textPropMask & ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontPitchAndFamily)) != 0) {
				font.Family = recordData[offset];
				offset += 1;
			}
			if ((textPropMask & ActiveXUtil.ToFontMask(ActiveXDataMaskType.ParagraphAlignment)) != 0) {
				control.DataBlock.m_ParagraphAlign = recordData[offset];
				offset += 1;
			}
			if ((textPropMask & ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontWeight)) != 0) {
				offset += ActiveXUtil.GetPadding(offset - startOffset, 2);
				font.Weight = BitConverter.ToInt16(recordData, offset);
				offset += 2;
			}
			// The font name, if any, begins on a 4-byte boundary measured from the block start.
			offset += ActiveXUtil.GetPadding(offset - startOffset, 4);
			if ((textPropMask & ActiveXUtil.ToFontMask(ActiveXDataMaskType.FontName)) != 0) {
				font.Name = ReadString(recordData, ref offset, startOffset, cb);
			}
			// Uses the block's declared size rather than offset, so any bytes after the font name
			// inside the block are skipped.
			startOffset += 4 + unknown;
		}
	}
}
