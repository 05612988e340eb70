/*
 * Loads the backup log, partitions, virtual directories and header of a workbook's PowerPivot data
 * model from XML readers into the shared PivotDataModel taken from the workbook at construction.
 * Each Read* method expects the reader on its element. A container method steps inside the element
 * and hands each known child to a narrower reader; leaf values are read with ReadString and passed
 * with Skip, and unknown elements are skipped. Read looks in a raw byte buffer for one UTF-16 XML
 * fragment at the data offset that ReadHeader stores. It then prints that fragment to the console,
 * so ReadHeader should run first.
 */
using System;
using System.Text;
using System.Globalization;
using Aspose.Cells.Pivot;
using Aspose.Cells.Rendering;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Geometries;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
	/// <summary>
	/// Every parsed value goes into the single PivotDataModel held in dataModel; the class does not
	/// build a separate model.
	/// </summary>
	internal class ImpPivotDataModel
	{
		#region Fields definition

		/// <summary>
		/// Import context; only its Workbook is used, and only in the constructor.
		/// </summary>
		DataImpWhole _impData = null;

		#endregion

		#region Construction

		/// <summary>
		/// Captured once from Worksheets.PowerPivotData; ReadLog, ReadPartions, ReadDirs,
		/// ReadHeader and Read all read or write this same object.
		/// </summary>
		PivotDataModel dataModel = null;

		internal ImpPivotDataModel(DataImpWhole impData)
		{
			_impData = impData;

			this.dataModel = this._impData.Workbook.Worksheets.PowerPivotData;
		}

		#endregion

		#region Methods
		/// <summary>
		/// Returns the index just past the '&gt;' that closes the element starting at offset, or
		/// data.Length if it never closes. Bytes are taken as UTF-16 little-endian, so the
		/// character after '&lt;' sits two bytes on. The depth counter starts at 0, so offset must
		/// point at '&lt;'. Trace for "&lt;a/&gt;" as bytes '&lt;',0,'a',0,'/',0,'&gt;',0: index 0
		/// raises depth to 1, index 4 sees "/" with '&gt;' at 6 and drops it to 0, and 7 is
		/// returned.
		/// </summary>
		private int SearchXml(byte[] data, int offset)
		{
			int start = 0;
			for (int i = offset; i < data.Length; i++)
			{
				if (data[i] == '<')
				{
					// Jumps over the zero high byte to the tag's first character: '/' marks a
					// closing tag, anything else an opening one.
					i += 2;
					if (i >= data.Length)
						break;
					if (data[i] == '/')
						start--;
					else
						start++;

				}
				else if (data[i] == '/' && i + 2 < data.Length && data[i + 2] == '>')
				{
					start--;
				}
				// Once the depth is back to 0, the scan moves ahead to the next '>' byte and
				// returns the position just after it.
				if (start == 0)
				{
					for (; i < data.Length; i++)
					{
						if (data[i] == '>')
						{
							return i + 1;
						}
					}
				}
			}
			// Reached when the tags never balance before the buffer ends.
			return data.Length;
		}

		/// <summary>
		/// Locates the XML fragment at the model's data offset, decodes it as UTF-16 and prints it
		/// to the console; nothing is stored in the model.
		/// </summary>
		internal void Read(byte[] data)
		{
			int offset = 72;

			int dataOffset = 0;

			// A data offset of 0, as before ReadHeader has set it, falls back to 0x1000.
			long dataStart = this.dataModel.BackupLogHeader.m_cbOffsetData == 0 ? 0x1000 : this.dataModel.BackupLogHeader.m_cbOffsetData;
			// Returns when the two bytes skipped next would run past the buffer, or the offset is
			// negative.
			if (data == null || dataStart < 0 || dataStart + 2 >= data.Length)
				return;

			offset = (int)dataStart;

			// skip ubom
			offset += 2;

			// dataOffset is the index just past the closing '>' byte, which is the zero high byte
			// of that character.
			dataOffset = SearchXml(data, offset);
			// The +1 takes in that zero byte so the last UTF-16 unit is whole; Math.Min keeps the
			// count inside the buffer when SearchXml returns data.Length.
			int count = Math.Min(dataOffset - offset + 1, data.Length - offset);
			Console.WriteLine(Encoding.Unicode.GetString(data, offset, count));
		}

		/// <summary>
		/// Fills the model's BackupLog from a BackupLog element; an empty element leaves the log
		/// untouched.
		/// </summary>
		internal void ReadLog(XmlTextReader rdr)
		{
			if (rdr == null) return;

			SdfBackupLogType log = this.dataModel.BackupLog;
			
			//<BackupLog>
			rdr.MoveToContent();
			if (rdr.IsEmptyElement)
			{
				return;
			}

			// Steps from the start tag onto the first child, so the loop visits children and not
			// the BackupLog element itself.
			rdr.Read();//Skip()
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				switch (rdr.LocalName)
				{
					case "BackupRestoreSyncVersion":
						log.BackupRestoreSyncVersion = OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					case "ServerRoot":
						log.ServerRoot = rdr.ReadString();
						rdr.Skip();
						break;
					// Flags differ in their default: SvrEncryptPwdFlag and CompressionFlag are
					// true only for the exact text "true". ServerEnableCompression, EncryptionFlag
					// and OlapInfo are true for anything but the exact text "false", so "0" or ""
					// gives true.
					case "SvrEncryptPwdFlag":
						if (rdr.ReadString() == "true")
						{
							log.SvrEncryptPwdFlag = true;
						}
						else
							log.SvrEncryptPwdFlag = false;
						rdr.Skip();
						break;
					case "ServerEnableBinaryXML":
						log.ServerEnableBinaryXML = rdr.GetBooleanValue(false);
						rdr.Skip();
						break;
					case "ServerEnableCompression":
						if (rdr.ReadString() == "false")
						{
							log.ServerEnableCompression = false;
						}
						else
							log.ServerEnableCompression = true;
						rdr.Skip();
						break;
					case "CompressionFlag":
						if (rdr.ReadString() == "true")
						{

							log.CompressionFlag = true;
						}
						else
							log.CompressionFlag = false;
						rdr.Skip();
						break;
					case "EncryptionFlag":
						if (rdr.ReadString() == "false")
						{
							log.EncryptionFlag = false;
						}
						else
							log.EncryptionFlag = true;
						rdr.Skip();
						break;
					case "ObjectName":
						log.ObjectName = rdr.ReadString();
						rdr.Skip();
						break;
					case "ObjectId":
						log.ObjectId = rdr.ReadString();
						rdr.Skip();
						break;
					case "Write":
						log.Write = PivotDataModelUtil.StrToWriteEnum(rdr.ReadString());
						rdr.Skip();
						break;
					case "OlapInfo":
						if (rdr.ReadString() == "false")
						{
							log.OlapInfo = false;
						}
						else
							log.OlapInfo = true;
						rdr.Skip();
						break;
					// Nested lists are read by helpers that consume their whole element, so no
					// Skip follows them here.
					case "Collations":
						ReadCollations(rdr, log);

						break;
					case "Languages":
						ReadLanguages(rdr, log);
						break;
					case "FileGroups":
						ReadFileGroups(rdr, log);
						break;
					// Unknown children are skipped whole, subtree included, so new elements do not
					// break the loop.
					default:

						rdr.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Checks IsEmptyElement before MoveToContent because ReadLog already leaves the reader on
		/// the FileGroups start tag; an empty element is skipped so the parent loop moves on.
		/// </summary>
		internal void ReadFileGroups(XmlTextReader rdr, SdfBackupLogType log)
		{

			//<FileGroups>
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			rdr.MoveToContent();
			rdr.Read();//skip

			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "FileGroup":
						ReadFileGroup(rdr, log);
						break;
					default:
						rdr.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Reads one FileGroup; an empty element adds no entry.
		/// </summary>
		internal void ReadFileGroup(XmlTextReader rdr, SdfBackupLogType log)
		{
			//<FileGroup>

			rdr.MoveToContent();
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			// The group is added before its children are read, so it stays in the list even when
			// some children are missing.
			SdfFileGroupType fileGroup = new SdfFileGroupType();
			log.FileGroupsList.Add(fileGroup);

			rdr.Read();//skip

			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "Class":
						// Class is stored as an int and mapped to the enum by PivotDataModelUtil.
						int tmp = OpenXMLUtil.ParseInt(rdr.ReadString());
						
						fileGroup.ClassObject = PivotDataModelUtil.IntToSdfFileGroupClassEnum(tmp);
						rdr.Skip();
						break;
					case "ID":
						fileGroup.ID = rdr.ReadString();
						rdr.Skip();
						break;
					case "Name":
						fileGroup.Name = rdr.ReadString();
						rdr.Skip();
						break;
					case "ObjectVersion":
						fileGroup.ObjectVersion = OpenXMLUtil.ParseInt(rdr.ReadString());
						rdr.Skip();
						break;
					case "PersistLocation":
						fileGroup.PersistLocation = OpenXMLUtil.ParseInt(rdr.ReadString());
						rdr.Skip();
						break;
					case "PersistLocationPath":
						fileGroup.PersistLocationPath = rdr.ReadString();
						rdr.Skip();
						break;
					case "StorageLocationPath":
						fileGroup.StorageLocationPath = rdr.ReadString();
						rdr.Skip();
						break;
					case "ObjectID":
						fileGroup.ObjectID = rdr.ReadString();
						rdr.Skip();
						break;
					case "FileList":
						ReadFileList(rdr, fileGroup);

						break;
					default:
						rdr.Skip();
						break;
				}
			}
		}
		/// <summary>
		/// Hands each BackupFile child to ReadBackupFileInFileList, which adds its own entry to the
		/// group's BackupFileList.
		/// </summary>
		internal void ReadFileList(XmlTextReader rdr, SdfFileGroupType fileGroup)
		{
			//<FileList>
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}

			rdr.MoveToContent();
			rdr.Read();

			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "BackupFile":
						ReadBackupFileInFileList(rdr,fileGroup);
						break;
					default:
						rdr.Skip();
						break;
				}
			}

		}
		/// <summary>
		/// Reads one file entry of a file group; an empty BackupFile element adds nothing.
		/// </summary>
		internal void ReadBackupFileInFileList(XmlTextReader rdr, SdfFileGroupType fileGroup)
		{
			//<BackupFile>
			rdr.MoveToContent();
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}

			SdFileListBackupFileType tmpBackupFile = new SdFileListBackupFileType();

			fileGroup.BackupFileList.Add(tmpBackupFile);
			rdr.Read();//skip

			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "Path":
						tmpBackupFile.Path = rdr.ReadString();
						rdr.Skip();
						break;
					case "StoragePath":
						tmpBackupFile.StoragePath = rdr.ReadString();
						rdr.Skip();
						break;
					case "LastWriteTime":
						// Parsed as double and then cast, so a fractional value is truncated
						// toward zero.
						tmpBackupFile.LastWriteTime = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					case "Size":
						tmpBackupFile.Size = OpenXMLUtil.ParseInt(rdr.ReadString());
						rdr.Skip();
						break;
					default:
						rdr.Skip();
						break;
				}
			}

		}

		/// <summary>
		/// Appends each Language code as an int in document order; duplicates are kept.
		/// </summary>
		internal void ReadLanguages(XmlTextReader rdr, SdfBackupLogType log)
		{
			//<Languages>
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			rdr.MoveToContent();
			rdr.Read();//skip

			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "Language":
						int tmp = OpenXMLUtil.ParseInt(rdr.ReadString());
						log.LanguagesList.Add(tmp);
						rdr.Skip();
						break;
					default:
						rdr.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Collation names are kept as strings in document order, duplicates included.
		/// </summary>
		internal void ReadCollations(XmlTextReader rdr, SdfBackupLogType log)
		{
			//<Collations>
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			rdr.MoveToContent();
			rdr.Read();//skip

			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "Collation":
						log.CollationsList.Add(rdr.ReadString());
						rdr.Skip();
						break;
					default:
						rdr.Skip();
						break;
				}
			}
		}


		/// <summary>
		/// Adds one SdfPartitionType to the model's Partions collection for each non-empty
		/// Partition child.
		/// </summary>
		internal void ReadPartions(XmlTextReader rdr)
		{
			SdfPartitionTypeCollection partions = this.dataModel.Partions;

			if (rdr == null) return;
			//<Partitions>
			rdr.MoveToContent();
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			rdr.Read();//skip

			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "Partition":
						ReadPartion(rdr,partions);
						break;
					default:
						rdr.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// The partition is added before its fields are read, so partly filled entries still appear
		/// in the collection.
		/// </summary>
		internal void ReadPartion(XmlTextReader rdr, SdfPartitionTypeCollection partions)
		{
			//<Partition>
			rdr.MoveToContent();
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}

			SdfPartitionType sdf = new SdfPartitionType();
			partions.Add(sdf);

			rdr.Read();//skip
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "ObjectPath":
						sdf.ObjectPath = rdr.ReadString();
						rdr.Skip();
						break;
					case "Name":
						sdf.Name = rdr.ReadString();
						rdr.Skip();
						break;
					case "DataSize":
						sdf.DataSize = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					case "Location":
						sdf.Location = rdr.ReadString();
						rdr.Skip();
						break;
					case "DataSourceID":
						sdf.DataSourceID = rdr.ReadString();
						rdr.Skip();
						break;
					case "DataSourceName":
						sdf.DataSourceName = rdr.ReadString();
						rdr.Skip();
						break;
					case "ConnectionString":
						sdf.ConnectionString = rdr.ReadString();
						rdr.Skip();
						break;
					default:
						rdr.Skip();
						break;
				}
			}
		}
		/// <summary>
		/// Fills the model's VirtualDirectories from BackupFile children; this BackupFile reader
		/// differs from the one used inside FileList.
		/// </summary>
		internal void ReadDirs(XmlTextReader rdr)
		{

			VirtualDirectoryBackupFileTypeCollection dirs = this.dataModel.VirtualDirectories;
			if (rdr == null) return;

			rdr.MoveToContent();

			//<VirtualDirectories>
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}
			rdr.Read();//Skip()

			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "BackupFile":
						ReadBackupFile(rdr,dirs);
						break;
					default:
						rdr.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Reads one virtual-directory file entry; sizes, offsets and times are parsed as double
		/// and cast to long.
		/// </summary>
		internal void ReadBackupFile(XmlTextReader rdr, VirtualDirectoryBackupFileTypeCollection dirs)
		{
			//<BackupFile>

			rdr.MoveToContent();
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}

			VirtualDirectoryBackupFileType virtualDirectoryBackupFileType = new VirtualDirectoryBackupFileType();
			dirs.Add(virtualDirectoryBackupFileType);

			rdr.Read();//Skip()
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "Path":
						virtualDirectoryBackupFileType.Path = rdr.ReadString();
						rdr.Skip();
						break;
					case "Size":
						virtualDirectoryBackupFileType.Size = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					case "m_cbOffsetHeader":
						virtualDirectoryBackupFileType.m_cbOffsetHeader = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					case "Delete":
						if (rdr.ReadString() == "false")
						{
							virtualDirectoryBackupFileType.Delete = false;
						}
						else
							virtualDirectoryBackupFileType.Delete = true;
						rdr.Skip();
						break;
					case "CreatedTimestamp":
						// Tries an exact invariant-culture integer parse first, so large whole
						// numbers keep every digit; other text such as "123.9" falls back to the
						// double parse, and the cast gives 123.
						string timestamp = rdr.ReadString();
						long created;
						virtualDirectoryBackupFileType.CreatedTimestamp = long.TryParse(timestamp, NumberStyles.Integer, CultureInfo.InvariantCulture, out created) ? created : (long)OpenXMLUtil.ParseDouble(timestamp);
						rdr.Skip();
						break;
					case "Access":
						virtualDirectoryBackupFileType.Access = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					case "LastWriteTime":
						virtualDirectoryBackupFileType.LastWriteTime = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					default:
						rdr.Skip();
						break;
				}
			}
		}

		/// <summary>
		/// Fills the model's BackupLogHeader; the m_cbOffsetData it stores is the offset that Read
		/// uses later.
		/// </summary>
		internal void ReadHeader(XmlTextReader rdr)
		{
			BackupLogHeaderType header = this.dataModel.BackupLogHeader;

			if (rdr == null) return;

			//<Header>
			rdr.MoveToContent();
			if (rdr.IsEmptyElement)
			{
				rdr.Skip();
				return;
			}

			rdr.Read();//Skip()
			while (PalXmlUtil.MoveToNextElement(rdr))
			{
				rdr.MoveToContent();
				switch (rdr.LocalName)
				{
					case "BackupRestoreSyncVersion":
						header.BackupRestoreSyncVersion = OpenXMLUtil.ParseInt(rdr.ReadString());
						rdr.Skip();
						break;
					case "Fault":
						if (rdr.ReadString() == "false")
						{
							header.Fault = false;
						}
						else
							header.Fault = true;
						rdr.Skip();
						break;
					case "faultcode":
						header.faultCode = OpenXMLUtil.ParseUInt(rdr.ReadString());
						rdr.Skip();
						break;
					case "ErrorCode":
						if (rdr.ReadString() == "false")
						{
							header.ErrorCode = false;
						}
						else
							header.ErrorCode = true;
						rdr.Skip();
						break;
					case "EncryptionFlag":
						if (rdr.ReadString() == "false")
						{
							header.EncryptionFlag = false;
						}
						else
							header.EncryptionFlag = true;
						rdr.Skip();
						break;
					case "EncryptionKey":
						header.EncryptionKey = OpenXMLUtil.ParseInt(rdr.ReadString());
						rdr.Skip();
						break;
					case "ApplyCompression":
						if (rdr.ReadString() == "false")
						{
							header.ApplyCompression = false;
						}
						else
							header.ApplyCompression = true;
						rdr.Skip();
						break;
					case "m_cbOffsetHeader":
						header.m_cbOffsetHeader = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					case "DataSize":
						header.DataSize = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					case "Files":
						// ReadIntElement, with 0 as the default, is the only call for this
						// element; no Skip follows it.
						header.FileCount = rdr.ReadIntElement(0);
						break;
					case "ObjectID":
						header.ObjectID = rdr.ReadString();
						rdr.Skip();
						break;
					
					// When this element is absent the value is left as it was; if that is 0, Read
					// falls back to offset 0x1000.
					case "m_cbOffsetData":
						header.m_cbOffsetData = (long)OpenXMLUtil.ParseDouble(rdr.ReadString());
						rdr.Skip();
						break;
					
					default:
						rdr.Skip();
						break;
				}
			}
		}

		#endregion
	}
}
