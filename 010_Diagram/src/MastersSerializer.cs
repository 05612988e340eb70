/*
 * Serializes a master collection into a binary block and builds the matching record tree.
 * WriteMasters sorts the masters and lays out one 18-byte header slot per ID up to the highest
 * one, plus an optional base-master slot. It then appends the master IDs and writes the whole
 * buffer to the writer. BuildMasterRecord produces each master's own bytes by running a
 * MasterSerializer into memory, and the resulting records collect in records. BuildShapeTree
 * separately rebuilds a tree from rootShape and returns null while rootShape is unset.
 */
using System;
using System.IO;

using Aspose.Diagram;

internal sealed class MastersSerializer
{
	// FieldOfs
	private MasterCollection masters;
	private FormulaParser parser;
	private RecordWriter2 writer;
	internal RecordNode rootShape;
	internal System.Collections.Generic.List<BinaryRecord> records = new System.Collections.Generic.List<BinaryRecord>();
	
	// Constructors
	public MastersSerializer(MasterCollection masters, RecordWriter2 utf8XmlProcessor, FormulaParser parser)
	{
		this.masters = masters;
		writer = utf8XmlProcessor;
		this.parser = parser;
	}
	
	// Functions
	internal void WriteMasters()
	{
		System.Collections.ArrayList orderedMaster = new System.Collections.ArrayList();
		foreach (Master ent in masters)
		{
			orderedMaster.Add(ent);
		}
		// num becomes the last sorted master's ID plus one, the number of ID slots; one more slot
		// is reserved when any master has a base master.
		orderedMaster.Sort(new MasterComparer());
		int num = 0;
		if (orderedMaster.Count > 0)
		{
			num = ((Master)orderedMaster[orderedMaster.Count - 1]).ID + 1;
		}
		int count = masters.Count;
		System.Collections.ArrayList list = CollectBaseMasters(orderedMaster);
		if (list.Count > 0)
		{
			num++;
		}
		byte[] array = null;
		if (num > 0)
		{
			// Worked size: masters with IDs 0, 1 and 4 and no base masters give num 5, so 5*18 +
			// 48 + 3*4 + 4 = 154 bytes; with no masters the buffer is 40 bytes.
			array = new byte[num * 18 + 48 + count * 4 + 4];
		}
		else
		{
			array = new byte[40];
		}
		array[0] = 40;
		// The master count sits at offset 36; when there are slots, the slot count goes at 40 and
		// headers start at 48.
		int num2 = 36;
		System.Array.Copy(System.BitConverter.GetBytes(count), 0, array, num2, 4);
		if (num > 0)
		{
			num2 = 40;
			System.Array.Copy(System.BitConverter.GetBytes(num), 0, array, num2, 4);
			num2 += 8;
		}
		BinaryRecord rec = null;
		int num3 = -1;
		for (int i = 0; i < orderedMaster.Count; i++)
		{
			Master master = (Master)orderedMaster[i];
			int iD = master.ID;
			// Each missing ID gets an empty placeholder record, and its 18-byte slot is skipped
			// and left zero. For IDs 0, 1 and 4, headers land at 48 and 66, placeholders take 84
			// and 102, and ID 4 lands at 120.
			if (num3 + 1 != iD)
			{
				for (int j = 0; j < iD - 1 - num3; j++)
				{
					rec = new BinaryRecord();
					rec.Set(new ShapeRecord6(0, 0, 0, 0, 0));
					records.Add(rec);
					num2 += 18;
				}
			}
			rec = BuildMasterRecord(master, null);
			records.Add(rec);
			DiagramRecordBuilder.WriteRecordHeader(array, rec.GetHeader(), num2);
			num2 += 18;
			num3 = iD;
		}
		// The base-master list becomes one extra record whose header goes in the slot after the
		// last ID.
		if (list.Count > 0)
		{
			byte[] filteredListData = DiagramRecordBuilder.SerializeItemList(list);
			rec = DiagramRecordBuilder.CreateRecord(filteredListData, 201, 66);
			records.Add(rec);
			DiagramRecordBuilder.WriteRecordHeader(array, rec.GetHeader(), num2);
			num2 += 18;
		}
		foreach (Master master in masters)
		{
			// The trailing ID list is written only while four bytes still fit; in the 154-byte
			// example the IDs fill bytes 138 to 149.
			if (num2 + 4 <= array.Length)
			{
				System.Array.Copy(System.BitConverter.GetBytes(master.ID), 0, array, num2, 4);
				num2 += 4;
			}
		}
		writer.Write(array, 0, array.Length);
		writer.Flush();
	}
	
	internal BinaryRecord BuildShapeTree()
	{
		BinaryRecord rec = null;
		if (rootShape != null)
		{
			rec = new BinaryRecord();
			rec.Set(0);
			rec.Set(rootShape.GetHeader());
			ByteBuffer fill = rootShape.GetReader();
			if (fill != null && fill.ToBytes() != null && fill.ToBytes().Length > 0)
			{
				rec.Set(((PayloadReader) (object) fill).Payload());
				rec.SetData(fill.ToBytes());
				// Bytes 4 to 7 of the data just copied from the reader are zeroed.
				System.Array.Copy(System.BitConverter.GetBytes(0), 0, rec.GetData(), 4, 4);
				rec.SetKey(((PayloadReader) (object) fill).Key());
				rec.Set(((PayloadReader) (object) fill).IsFinished());
				int num = 0;
				foreach (RecordNode shapeSheet in rootShape.GetChildren())
				{
					switch (shapeSheet.GetHeader().GetFormatCode())
					{
					// The first fifteen children with format code 30 are rebuilt from masters in
					// collection order, masters[0], masters[1] and so on, not by ID; later ones
					// are copied as plain chunk trees.
					case 30:
						{
							if (num <= 14)
							{
								BinaryRecord rec2 = BuildMasterRecord(masters[num++], shapeSheet);
								rec.GetChildren().Add(rec2);
							}
							else
							{
								BinaryRecord rec3 = DiagramWriter4.BuildChunkTree(shapeSheet, 0);
								rec.GetChildren().Add(rec3);
							}
							break;
						}
					default:
						{
							BinaryRecord rec4 = DiagramWriter4.BuildChunkTree(shapeSheet, 0);
							// Children with format code 23, 33 or 36 get flag 4.
							if (shapeSheet.GetHeader().GetFormatCode() == 23 || shapeSheet.GetHeader().GetFormatCode() == 33 || shapeSheet.GetHeader().GetFormatCode() == 36)
							{
								rec4.SetFlags(4);
							}
							rec.GetChildren().Add(rec4);
							break;
						}
					}
				}
			}
			// The root gets flag 4 only when its header is compressed, its major version is not 82
			// and the built record's format code is not 83.
			if (rootShape.GetHeader().IsCompressedFormat() && rootShape.GetHeader().GetMajorVersion() != 82 && rec.GetHeader().GetFormatCode() != 83)
			{
				rec.SetFlags(4);
			}
		}
		return rec;
	}
	
	private System.Collections.ArrayList CollectBaseMasters(System.Collections.ArrayList orderedMaster)
	{
		System.Collections.ArrayList newBaseMaster = new System.Collections.ArrayList();
		{
			foreach (Master ent in orderedMaster)
			{
				if (ent.BaseMasterId != -1)
				{
					// Each master whose BaseMasterId is not -1 contributes one entry of its ID,
					// base ID and base type.
					newBaseMaster.Add(new RgbColor(ent.ID, ent.BaseMasterId, ent.BaseMasterType));
				}
			}
		}
		return newBaseMaster;
	}
	
	private BinaryRecord BuildMasterRecord(Master iMaster, RecordNode pageFormula)
	{
		BinaryRecord rec = new BinaryRecord();
		rec.Set(0);
		rec.Set(new ShapeRecord6(30, 0, 0, 0, 83));
		
		MemoryStream byteArrayOutputStream = new MemoryStream();
		
		RecordWriter2 tempUtf8Xml = new RecordWriter2(byteArrayOutputStream);
		MasterSerializer masterUtil = new MasterSerializer(iMaster, tempUtf8Xml, parser);
		masterUtil.source = pageFormula;
		masterUtil.WriteMaster();
		rec.SetData(byteArrayOutputStream.ToArray());
		// The encoded offset bytes are placed before the serialized master data. The combined
		// buffer goes through LzssCodec.DecompressBytes, the result is stored on the record, and
		// the MasterSerializer's records are attached with Set.
		byte[] n = DiagramRecordBuilder.EncodeOffset(rec.GetHeader(), rec.GetData().Length, 0);
		byte[] newContent = new byte[n.Length + rec.GetData().Length];
		Array.Copy(n, 0, newContent, 0, n.Length);
		Array.Copy(rec.GetData(), 0, newContent, n.Length, rec.GetData().Length);
		LzssCodec codec = new LzssCodec();
		rec.Set(codec.DecompressBytes(new MemoryStream(newContent)));
		rec.Set(masterUtil.records);
		return rec;
	}
}
