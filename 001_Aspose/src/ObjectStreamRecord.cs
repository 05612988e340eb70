/*
 * Binary record with tag 2198 whose payload is a 16-byte header followed by a zip package.
 * WriteWorkbook builds that package in memory from a template archive plus one generated entry,
 * then stores it in Data only if the whole record fits. WriteHeader2 emits the tag, the size and
 * Data.
 */
using System;
using System.IO;
using System.Text;

internal sealed class ObjectStreamRecord : TaggedBlock
{
	internal ObjectStreamRecord()
	{
		SetTag((short)2198);
	}

	internal ObjectStreamRecord(int id)
	{
		SetTag((short)2198);
		SetSize((short)16);
		Data = new byte[16];
		// 150 and 8 are 2198 split low byte first (8 * 256 + 150), repeating the tag; the id goes
		// into bytes 12 to 15 in BitConverter order.
		Data[0] = 150;
		Data[1] = 8;
		Array.Copy(BitConverter.GetBytes(id), 0, Data, 12, 4);
	}

	private static XmlStreamWriter CreateEntryWriter(string entryName, ArchiveEntryStream archive)
	{
		archive.CreateEntry(entryName).vqt(DateTime.Now);
		XmlStreamWriter writer = new XmlStreamWriter(archive, Encoding.UTF8);
		writer.SetFormatting(IndentMode.Indented);
		return writer;
	}

	private void CopyEntries(ZipArchive source, ArchiveEntryStream target)
	{
		foreach (ArchiveEntry item in source)
		{
			// Entries for which vrh is true are left out of the copy.
			if (!item.vrh())
			{
				PackageEntryHelper.WriteEntryWithTimestamp(source, item, target, item.vqz());
			}
		}
	}

	internal void WriteWorkbook(Aspose.Cells.Workbook workbook, int id)
	{
		MemoryStream memoryStream = new MemoryStream();
		ArchiveEntryStream archive = new ArchiveEntryStream(memoryStream);
		MemoryStream templateStream = new MemoryStream();
		byte[] array = ResourceLoader3.ReadManifestBytes();
		templateStream.Write(array, 0, array.Length);
		templateStream.Seek(0L, SeekOrigin.Begin);
		ZipArchive template = ZipArchive.Open(templateStream);
		CopyEntries(template, archive);
		XmlStreamWriter writer = CreateEntryWriter(StringTable.xjd(-301179889), archive);
		new ChartPartWriter(workbook).WriteTo(writer);
		writer.Flush();
		archive.Finish();
		// A record above 8224 bytes leaves size and Data as they were.
		if (memoryStream.Length + 16 <= 8224)
		{
			SetSize((short)(memoryStream.Length + 16));
			Data = new byte[GetSize()];
			Data[0] = 150;
			Data[1] = 8;
			// An id of -1 leaves bytes 12 to 15 zero.
			if (id != -1)
			{
				Array.Copy(BitConverter.GetBytes(id), 0, Data, 12, 4);
			}
			Array.Copy(memoryStream.GetBuffer(), 0, Data, 16, (int)memoryStream.Length);
		}
	}

	internal void WriteHeader2(BinaryStreamWriter writer)
	{
		// A zero size writes nothing. Otherwise a 4-byte prefix precedes Data: the tag, then the
		// size, two bytes each.
		if (GetSize() != 0)
		{
			byte[] array = new byte[4];
			Array.Copy(BitConverter.GetBytes(GetTag()), 0, array, 0, 2);
			Array.Copy(BitConverter.GetBytes(GetSize()), 0, array, 2, 2);
			writer.WriteBytes(array);
			writer.WriteBytes(Data);
		}
	}
}
