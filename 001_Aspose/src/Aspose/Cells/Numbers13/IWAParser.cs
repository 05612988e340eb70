/*
 * Loads one .iwa entry from the document's index folder, decompresses it with Snappy and walks the
 * sequence of archive records it contains. ReadArchiveInfo decodes each record's header into an id
 * and message descriptors (type, version, payload length). The payloads that follow the header are
 * read in descriptor order and attached to those descriptors. Records are registered by id in the
 * shared Numbers13Data.ArchiveInfos and tagged with the component they came from.
 */
using System;
using Aspose.Cells.Internal.Porting;
using Aspose.Cells.Protobufs;
using Aspose.Cells.Snappy;
using Aspose.Cells.Tables;
using Aspose.Cells.Zip;

namespace Aspose.Cells.Numbers13
{
	internal class IwaParser
	{
		/// <summary>
		/// Read(string) needs the document data and component reference supplied by this
		/// constructor.
		/// </summary>
		internal IwaParser(Numbers13Data numbers35Data, TspComponentInfo refComponentInfo)
		{
			this.numbers35Data = numbers35Data;
			this.refComponentInfo = refComponentInfo;
		}

		/// <summary>
		/// Wraps an existing reader for callers that decode headers directly through
		/// ReadArchiveInfo.
		/// </summary>
		internal IwaParser(ImpProtobuf protobuf)
		{
			this.impProtobuf = protobuf;
		}

		internal void Read(string name)
		{
			// A missing entry is not an error; the method returns without adding anything.
			string entryName = "index/" + name + ".iwa";
			ZipEntry entry = this.numbers35Data._IndexedZipFile.GetEntry(entryName);
			if (entry == null)
			{
				return;
			}
			System.IO.Stream inputStream = this.numbers35Data._IndexedZipFile.GetInputStream(entry);
			try
			{
				// The whole entry is decompressed into memory before parsing, and the stream is
				// closed even if decompression or parsing throws.
				byte[] data = new SnappyDecompressor().UncompressIwa(inputStream);
				this.Read(data);
			}
			finally
			{
				inputStream.Close();
			}
		}

		private void Read(byte[] data)
		{
			// Replaces impProtobuf, so every helper below reads from the decompressed buffer.
			this.impProtobuf = new ImpProtobuf(data, null);
			while (!this.impProtobuf.IsEnd)
			{
				TspArchiveInfo tspArchiveInfo = this.ReadArchiveInfo();
				tspArchiveInfo.TSPComponentInfo = this.refComponentInfo;
				// Ids must be unique across everything loaded into this Numbers13Data, so a
				// repeated id, whether from this file or an earlier one, is reported as
				// corruption.
				if (this.numbers35Data.ArchiveInfos.ContainsKey(tspArchiveInfo.Id))
				{
					throw new CellsException(ExceptionType.IO, "Corrupted file.");
				}
				this.numbers35Data.ArchiveInfos.Add(tspArchiveInfo.Id, tspArchiveInfo);
				if (tspArchiveInfo.tspMessageInfos.Count != 0)
				{
					foreach (object item in tspArchiveInfo.tspMessageInfos)
					{
						TspMessageInfo tspMessageInfo = (TspMessageInfo)item;
						int length = tspMessageInfo.Length;
						int type = tspMessageInfo.Type;
						// Payloads follow the header back to back in descriptor order, so each
						// Length is consumed in turn; a zero length leaves Data unset.
						if (length != 0)
						{
							tspMessageInfo.Data = this.impProtobuf.ReadBytes(length);
						}
					}
				}
			}
		}

		internal TspArchiveInfo ReadArchiveInfo()
		{
			TspArchiveInfo tspArchiveInfo = new TspArchiveInfo();
			// The header is length-prefixed and oriSize keeps that prefix; reading stops at a
			// field index of 0.
			tspArchiveInfo.oriSize = this.impProtobuf.ReadLength();
			for (;;)
			{
				ProtobufTag protobufTag = this.impProtobuf.ReadTag();
				int fieldIndex = protobufTag.FieldIndex;
				if (fieldIndex == 0)
				{
					break;
				}
				if (fieldIndex != 1)
				{
					if (fieldIndex != 2)
					{
						this.impProtobuf.SkipField(protobufTag.WireType);
					}
					else
					{
						this.ReadMessageInfos(tspArchiveInfo);
					}
				}
				else
				{
					// Field 1 is read as a 64-bit value and cast to int for use as the dictionary
					// key.
					tspArchiveInfo.Id = (int)this.impProtobuf.ReadInt64();
				}
			}
			return tspArchiveInfo;
		}

		private void ReadMessageInfos(TspArchiveInfo archiveInfo)
		{
			// Each field-2 occurrence adds one descriptor, so a record with several messages gets
			// several entries in header order.
			TspMessageInfo item = new TspMessageInfo();
			archiveInfo.tspMessageInfos.Add(item);
			this.impProtobuf.ReadLength();
			for (;;)
			{
				ProtobufTag protobufTag = this.impProtobuf.ReadTag();
				switch (protobufTag.FieldIndex)
				{
				case 0:
					return;
				case 1:
					item.Type = this.impProtobuf.ReadInt32();
					break;
				case 2:
					// version is read as a uint32 array.
					item.version = this.impProtobuf.ReadUInt32Array();
					break;
				case 3:
					item.Length = this.impProtobuf.ReadInt32();
					break;
				case 4:
					// Field-info contents, and the arrays in fields 5 and 6, are read only to
					// advance the reader; nothing from them is stored.
					this.ReadFieldsInfos();
					break;
				case 5:
					this.impProtobuf.ReadInt64Array();
					break;
				case 6:
					this.impProtobuf.ReadInt64Array();
					break;
				default:
					this.impProtobuf.SkipField(protobufTag.WireType);
					break;
				}
			}
		}

		private void ReadFieldsInfos()
		{
			this.impProtobuf.ReadLength();
			for (;;)
			{
				ProtobufTag protobufTag = this.impProtobuf.ReadTag();
				int fieldIndex = protobufTag.FieldIndex;
				if (fieldIndex == 0)
				{
					break;
				}
				switch (fieldIndex)
				{
				case 1:
					this.ReadFieldPathes();
					break;
				case 2:
					this.impProtobuf.ReadEnum();
					break;
				case 3:
					this.impProtobuf.ReadEnum();
					break;
				case 4:
					this.impProtobuf.ReadInt64Array();
					break;
				case 5:
					this.impProtobuf.ReadInt64Array();
					break;
				default:
					this.impProtobuf.SkipField(protobufTag.WireType);
					break;
				}
			}
		}

		private void ReadFieldPathes()
		{
			this.impProtobuf.ReadLength();
			for (;;)
			{
				ProtobufTag protobufTag = this.impProtobuf.ReadTag();
				int fieldIndex = protobufTag.FieldIndex;
				if (fieldIndex == 0)
				{
					break;
				}
				if (fieldIndex != 1)
				{
					this.impProtobuf.SkipField(protobufTag.WireType);
				}
				else
				{
					this.impProtobuf.ReadInt32Array();
				}
			}
		}

		/// <summary>
		/// Shared by all read methods; each call continues from where the previous one stopped.
		/// </summary>
		private ImpProtobuf impProtobuf;

		[CXXRawPointerMember]
		private Numbers13Data numbers35Data;

		[CXXRawPointerMember]
		private TspComponentInfo refComponentInfo;
	}
}
