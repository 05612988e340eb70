/*
 * Writes a VbaProject into compound storage, with the constructor finding or creating a child
 * storage of the root. The root receives a key=value text stream, a stream of module name pairs,
 * and a storage per module that has cink data. The child receives a binary record stream passed
 * through VbaModuleEncoder.ExpandStream, one stream per module named by cimy, and a fixed
 * seven-byte stream when none exists. Text uses the project's cioa encoding or UTF-16.
 */
using System;
using System.IO;
using System.Text;

internal sealed class VbaStorageWriter
{
	private CompoundStorage vbaStorage;

	private Aspose.Cells.Vba.VbaProject project;

	private CompoundStorage rootStorage;

	internal VbaStorageWriter(Aspose.Cells.Vba.VbaProject c, CompoundStorage e)
	{
		project = c;
		rootStorage = e;
		// Reuses the child storage when the lookup finds one; otherwise an empty one is created
		// and attached to the root.
		vbaStorage = e.anyh(StringTable.xjd(-301950062));
		if (vbaStorage == null)
		{
			vbaStorage = new CompoundStorage(Guid.Empty);
			e.anyf(StringTable.xjd(-301950062), vbaStorage);
		}
	}

	internal void BuildVbaStreams()
	{
		WriteProjectStream();
		WriteProjectWmStream();
		EnsureVbaProjectStream();
		WriteDirStream();
		WriteModuleStreams();
	}

	private void WriteDirStream()
	{
		// Each record is a two-byte id, a four-byte size and then the payload; the WriteRecord
		// overloads build the common shapes.
		MemoryStream memoryStream = new MemoryStream();
		WriteRecord(memoryStream, 1, (Int32)project.cinz);
		WriteRecord(memoryStream, 74, (Int32)project.cinz);
		WriteRecord(memoryStream, 2, 1033);
		WriteRecord(memoryStream, 20, 1033);
		WriteRecord(memoryStream, 3, (Int16)project.cioa.CodePage);
		WriteRecord(memoryStream, 4, project.cioc, useCodePage: true);
		WriteRecord(memoryStream, 5, project.ciod, useCodePage: true);
		// Several values are written twice, once in cioa bytes and once as UTF-16, under paired
		// ids: 5/64, 12/60 and, per module, 25/71, 26/50 and 28/72.
		WriteRecord(memoryStream, 64, project.ciod, useCodePage: false);
		WriteRecord(memoryStream, 6, project.cioe, useCodePage: true);
		WriteRecord(memoryStream, 61, project.ciof, useCodePage: true);
		WriteRecord(memoryStream, 7, project.ciog);
		WriteRecord(memoryStream, 8, project.cioh);
		// Built by hand because its size field says 4 while six payload bytes follow: cioi in four
		// bytes and cioj in two.
		Byte[] array = new Byte[12];
		array[0] = 9;
		array[2] = 4;
		Array.Copy(BitConverter.GetBytes(project.cioi), 0, array, 6, 4);
		Array.Copy(BitConverter.GetBytes(project.cioj), 0, array, 10, 2);
		memoryStream.Write(array, 0, array.Length);
		WriteRecord(memoryStream, 12, project.ciok, useCodePage: true);
		WriteRecord(memoryStream, 60, project.ciok, useCodePage: false);
		if (project.ciol != null)
		{
			foreach (Aspose.Cells.Vba.VbaProjectReference projRef in project.ciol)
			{
				WriteReference(memoryStream, projRef);
			}
		}
		WriteRecord(memoryStream, 15, (Int16)project.Modules.Count);
		WriteRecord(memoryStream, 19, project.Modules.cinp);
		foreach (Aspose.Cells.Vba.VbaModule vbaModule in project.Modules)
		{
			WriteRecord(memoryStream, 25, vbaModule.cimw, useCodePage: true);
			WriteRecord(memoryStream, 71, vbaModule.cimw, useCodePage: false);
			WriteRecord(memoryStream, 26, vbaModule.cimy, useCodePage: true);
			WriteRecord(memoryStream, 50, vbaModule.cimy, useCodePage: false);
			WriteRecord(memoryStream, 28, vbaModule.cimz, useCodePage: true);
			WriteRecord(memoryStream, 72, vbaModule.cimz, useCodePage: false);
			WriteRecord(memoryStream, 49, vbaModule.cina);
			WriteRecord(memoryStream, 30, vbaModule.cinb);
			WriteRecord(memoryStream, 44, (Int16)vbaModule.cinc);
			// Each module gets id 34 when cind is nonzero and 33 otherwise. It gets 37 and 40 only
			// when their flags are set and ends with an empty id-43 record; id 16 closes the list.
			WriteRecord(memoryStream, (vbaModule.cind != 0) ? 34 : 33);
			if (vbaModule.cine)
			{
				WriteRecord(memoryStream, 37);
			}
			if (vbaModule.cinf)
			{
				WriteRecord(memoryStream, 40);
			}
			WriteRecord(memoryStream, 43);
		}
		WriteRecord(memoryStream, 16);
		memoryStream.Flush();
		// Rewound so ExpandStream reads from the first record.
		memoryStream.Seek(0L, SeekOrigin.Begin);
		Stream c = VbaModuleEncoder.ExpandStream(memoryStream, 0);
		vbaStorage.Add(StringTable.xjd(-301254704), c);
	}

	private void WriteReference(Stream c, Aspose.Cells.Vba.VbaProjectReference e)
	{
		// The name is written in both encodings first. Reference types other than the three listed
		// add nothing more.
		WriteRecord(c, 22, e.Name, useCodePage: true);
		WriteRecord(c, 62, e.Name, useCodePage: false);
		switch (e.cipg)
		{
		case Aspose.Cells.Vba.VbaProjectReferenceType.Registered:
			WriteReferenceRecord(c, e, 13, e.Libid);
			break;
		case Aspose.Cells.Vba.VbaProjectReferenceType.Project:
			WriteReferenceRecord(c, e, 14, e.Libid);
			break;
		case Aspose.Cells.Vba.VbaProjectReferenceType.Control:
			// A Control reference writes each of its three libids only when that libid is not
			// null.
			if (e.Libid != null)
			{
				WriteReferenceRecord(c, e, 51, e.Libid);
			}
			if (e.Twiddledlibid != null)
			{
				WriteReferenceRecord(c, e, 47, e.Twiddledlibid);
			}
			if (e.ExtendedLibid != null)
			{
				WriteReferenceRecord(c, e, 48, e.ExtendedLibid);
			}
			break;
		}
	}

	/// <summary>
	/// Works out the total length num before filling one buffer. Example: id 13 with a 10-byte
	/// libid gives 6 + 4 + 10 + 6 = 26 bytes and size field 20, with the length at offset 6, the
	/// libid at 10 and six zero bytes at 20. Id 51 drops the length prefix and trailing bytes,
	/// giving 16 bytes. Id 14 adds a length-prefixed RelativeLibid and fills the trailing six with
	/// cioi and cioj. Id 48 adds 20 bytes for cipl and cipm.
	/// </summary>
	private void WriteReferenceRecord(Stream c, Aspose.Cells.Vba.VbaProjectReference e, Int32 g, String i)
	{
		Int32 num = 6;
		Byte[] array = project.cioa.GetBytes(i);
		num += 4 + array.Length;
		if (g == 51)
		{
			num -= 4;
		}
		else
		{
			num += 6;
		}
		Byte[] array2 = null;
		if (g == 14)
		{
			array2 = project.cioa.GetBytes(e.RelativeLibid);
			num += 4 + array2.Length;
		}
		if (g == 48)
		{
			num += 20;
		}
		Byte[] array3 = new Byte[num];
		Int32 num2 = 0;
		// Only the first id byte is set, so ids must fit in one byte; the second stays zero.
		array3[0] = (Byte)g;
		num2 += 2;
		Array.Copy(BitConverter.GetBytes(num - 6), 0, array3, num2, 4);
		num2 += 4;
		if (g != 51)
		{
			Array.Copy(BitConverter.GetBytes(array.Length), 0, array3, num2, 4);
			num2 += 4;
		}
		Array.Copy(array, 0, array3, num2, array.Length);
		num2 += array.Length;
		if (g == 14)
		{
			Array.Copy(BitConverter.GetBytes(array2.Length), 0, array3, num2, 4);
			num2 += 4;
			Array.Copy(array2, 0, array3, num2, array2.Length);
			num2 += array2.Length;
			Array.Copy(BitConverter.GetBytes(project.cioi), 0, array3, num2, 4);
			num2 += 4;
			Array.Copy(BitConverter.GetBytes(project.cioj), 0, array3, num2, 2);
			num2 += 2;
		}
		else
		{
			num2 += 6;
			if (g == 48)
			{
				Array.Copy(e.cipl, 0, array3, num2, 16);
				num2 += 16;
				Array.Copy(BitConverter.GetBytes(e.cipm), 0, array3, num2, 4);
				num2 += 4;
			}
		}
		c.Write(array3, 0, num);
	}

	/// <summary>
	/// Header-only record: the id and a zero size.
	/// </summary>
	private void WriteRecord(Stream c, Int32 e)
	{
		Byte[] array = new Byte[6];
		Array.Copy(BitConverter.GetBytes(e), 0, array, 0, 2);
		c.Write(array, 0, 6);
	}

	/// <summary>
	/// Size field 2, then the 16-bit value at offset 6, giving 8 bytes; the Int32 overload below
	/// uses size 4 and 10 bytes.
	/// </summary>
	private void WriteRecord(Stream c, Int32 e, Int16 g)
	{
		Byte[] array = new Byte[8];
		Array.Copy(BitConverter.GetBytes(e), 0, array, 0, 2);
		array[2] = 2;
		Array.Copy(BitConverter.GetBytes(g), 0, array, 6, 2);
		c.Write(array, 0, array.Length);
	}

	private void WriteRecord(Stream c, Int32 e, Int32 g)
	{
		Byte[] array = new Byte[10];
		Array.Copy(BitConverter.GetBytes(e), 0, array, 0, 2);
		array[2] = 4;
		Array.Copy(BitConverter.GetBytes(g), 0, array, 6, 4);
		c.Write(array, 0, array.Length);
	}

	/// <summary>
	/// A null or empty string gives a 6-byte record with size 0. Otherwise the size is the encoded
	/// byte count, e.g. "Ab" as UTF-16 gives size 4 and a 10-byte record.
	/// </summary>
	private void WriteRecord(Stream c, Int32 e, String g, Boolean useCodePage)
	{
		Byte[] array = null;
		Byte[] array2 = null;
		if (!String.IsNullOrEmpty(g))
		{
			if (useCodePage)
			{
				array2 = project.cioa.GetBytes(g);
			}
			else
			{
				array2 = Encoding.Unicode.GetBytes(g);
			}
		}
		array = new Byte[(array2 == null) ? 6 : (6 + array2.Length)];
		Array.Copy(BitConverter.GetBytes(e), 0, array, 0, 2);
		if (array2 != null)
		{
			Array.Copy(BitConverter.GetBytes(array2.Length), 0, array, 2, 4);
			Array.Copy(array2, 0, array, 6, array2.Length);
		}
		c.Write(array, 0, array.Length);
	}

	private void WriteModuleStreams()
	{
		foreach (Aspose.Cells.Vba.VbaModule vbaModule in project.Modules)
		{
			Stream stream = null;
			// Raw cing bytes are stored unchanged. Otherwise source text is rebuilt from the
			// module, kept in cinh, encoded with cioa, rewound and passed through ExpandStream.
			if (vbaModule.cing != null)
			{
				stream = new MemoryStream(vbaModule.cing);
			}
			else
			{
				vbaModule.cinh = VbaModuleEncoder.BuildModuleCode(vbaModule);
				stream = new MemoryStream();
				StreamWriter streamWriter = new StreamWriter(stream, project.cioa);
				streamWriter.Write(vbaModule.cinh);
				streamWriter.Flush();
				stream.Seek(0L, SeekOrigin.Begin);
				stream = VbaModuleEncoder.ExpandStream(stream, 0);
			}
			vbaStorage.Add(vbaModule.cimy, stream);
			// Only modules with cink data get a root storage. It is built from those bytes plus a
			// stream of cinn encoded with cioa, under the same cimy name as the module stream.
			if (vbaModule.cink == null)
			{
				continue;
			}
			MemoryStream memoryStream = new MemoryStream(vbaModule.cink);
			try
			{
				EncryptionContext context = new EncryptionContext(memoryStream);
				context.udu().anyf(StringTable.xjd(-301950811), new MemoryStream(project.cioa.GetBytes(vbaModule.cinn)));
				rootStorage.anyf(vbaModule.cimy, context.udu());
			}
			finally
			{
				memoryStream.Dispose();
			}
		}
	}

	/// <summary>
	/// The stream is attached to the root before any text is written. The writer is only flushed,
	/// never closed.
	/// </summary>
	private void WriteProjectStream()
	{
		Stream stream = new MemoryStream();
		rootStorage.Add(StringTable.xjd(-301950072), stream);
		Encoding cioa = project.cioa;
		StreamWriter writer = new StreamWriter(stream, cioa);
		NamePairCollection pairs = new NamePairCollection();
		// Pairs are collected first, then written in insertion order as key=value lines. Several
		// values are wrapped on both sides by the same StringTable string.
		pairs.Add(StringTable.xjd(-301405704), StringTable.xjd(-301352431) + project.cioq + StringTable.xjd(-301352431));
		for (Int32 i = 0; i < project.Modules.Count; i++)
		{
			Aspose.Cells.Vba.VbaModule vbaModule = project.Modules[i];
			// Each module adds one pair keyed by its type. Class and Designer give cimw,
			// Procedural gives Name, and any other type gives cimw joined to a formatted cimx.
			switch (vbaModule.cind)
			{
			default:
				pairs.Add(StringTable.xjd(-301402723), vbaModule.cimw + StringTable.xjd(-301950826) + NumberFormatter.apel(vbaModule.cimx));
				break;
			case Aspose.Cells.Vba.VbaModuleType.Class:
				pairs.Add(StringTable.xjd(-301147181), vbaModule.cimw);
				break;
			case Aspose.Cells.Vba.VbaModuleType.Designer:
				pairs.Add(StringTable.xjd(-301950168), vbaModule.cimw);
				break;
			case Aspose.Cells.Vba.VbaModuleType.Procedural:
			{
				String name = vbaModule.Name;
				pairs.Add(StringTable.xjd(-301950147), name);
				break;
			}
			}
		}
		// Pairs from ciou follow the module pairs, then cioe and ciob only when present.
		if (project.ciou != null)
		{
			pairs.AddRange(project.ciou);
		}
		if (!String.IsNullOrEmpty(project.cioe))
		{
			pairs.Add(StringTable.xjd(-301950004), StringTable.xjd(-301352431) + project.cioe + StringTable.xjd(-301352431));
		}
		if (project.ciob != null)
		{
			pairs.Add(StringTable.xjd(-301950184), project.ciob);
		}
		pairs.Add(StringTable.xjd(-301357869), StringTable.xjd(-301352431) + project.Name + StringTable.xjd(-301352431));
		pairs.Add(StringTable.xjd(-301950836), StringTable.xjd(-301352431) + NumberFormatter.aped(project.ciog) + StringTable.xjd(-301352431));
		pairs.Add(StringTable.xjd(-301950117), StringTable.xjd(-301352431) + project.cior + StringTable.xjd(-301352431));
		Byte[] array = new Byte[4];
		// Only the low three bits of cios are kept, e.g. 13 gives 5. This value and the next two
		// are hex-encoded with cioq; without ciot, a single zero byte is encoded.
		array[0] = (Byte)(project.cios & 7);
		pairs.Add(StringTable.xjd(-301950143), StringTable.xjd(-301352431) + VbaModuleEncoder.EncryptToHex(array, project.cioq) + StringTable.xjd(-301352431));
		array = ((project.ciot == null) ? new Byte[1] : project.ciot.blno());
		pairs.Add(StringTable.xjd(-301950785), StringTable.xjd(-301352431) + VbaModuleEncoder.EncryptToHex(array, project.cioq) + StringTable.xjd(-301352431));
		array = new Byte[1];
		array[0] = (Byte)(project.cipc() ? 255 : 0);
		pairs.Add(StringTable.xjd(-301949995), StringTable.xjd(-301352431) + VbaModuleEncoder.EncryptToHex(array, project.cioq) + StringTable.xjd(-301352431));
		for (Int32 j = 0; j < pairs.Count; j++)
		{
			StringPair3 pair = pairs[j];
			writer.Write(pair.First);
			writer.Write('=');
			writer.Write(pair.Second);
			writer.Write(StringTable.xjd(-301352363));
		}
		// An extra line end closes the first section. The optional ciov section has its own header
		// line and the same key=value form.
		writer.Write(StringTable.xjd(-301352363));
		pairs = project.ciov;
		if (pairs != null && pairs.Count > 0)
		{
			writer.Write(StringTable.xjd(-301949958));
			writer.Write(StringTable.xjd(-301352363));
			for (Int32 k = 0; k < pairs.Count; k++)
			{
				StringPair3 pair2 = pairs[k];
				writer.Write(pair2.First);
				writer.Write('=');
				writer.Write(pair2.Second);
				writer.Write(StringTable.xjd(-301352363));
			}
		}
		writer.Write(StringTable.xjd(-301352363));
		// Written only when Modules.cinr() is true, and only modules with cini get a line. Each
		// line is cimw=state, with a second state from cinj when present.
		if (project.Modules.cinr())
		{
			writer.Write(StringTable.xjd(-301949977));
			writer.Write(StringTable.xjd(-301352363));
			for (Int32 l = 0; l < project.Modules.Count; l++)
			{
				CellArea2 area = project.Modules[l].cini;
				if (area != null)
				{
					StringBuilder stringBuilder = new StringBuilder();
					String cimw = project.Modules[l].cimw;
					stringBuilder.Append(cimw);
					stringBuilder.Append('=');
					AppendWindowState(stringBuilder, area);
					area = project.Modules[l].cinj;
					if (area != null)
					{
						stringBuilder.Append(StringTable.xjd(-301355181));
						AppendWindowState(stringBuilder, area);
					}
					writer.Write(stringBuilder.ToString());
					writer.Write(StringTable.xjd(-301352363));
				}
			}
		}
		writer.Write(StringTable.xjd(-301352363));
		writer.Flush();
	}

	private void AppendWindowState(StringBuilder c, CellArea2 e)
	{
		c.Append(NumberFormatter.aped(e.aiti));
		c.Append(StringTable.xjd(-301355181));
		c.Append(NumberFormatter.aped(e.LastRow));
		c.Append(StringTable.xjd(-301355181));
		c.Append(NumberFormatter.aped(e.aitk));
		c.Append(StringTable.xjd(-301355181));
		c.Append(NumberFormatter.aped(e.aitl));
		c.Append(StringTable.xjd(-301355181));
		switch (e.aitm)
		{
		case CellFlags.Maximized:
			c.Append('Z');
			break;
		case CellFlags.Minimized:
			c.Append('I');
			break;
		default:
			c.Append('C');
			break;
		}
	}

	private void WriteProjectWmStream()
	{
		Stream stream = new MemoryStream();
		rootStorage.Add(StringTable.xjd(-301950795), stream);
		Byte[] buffer = new Byte[2];
		Encoding cioa = project.cioa;
		// For each module, writes Name in cioa bytes and one zero byte, then cimw in UTF-16 and
		// two zero bytes. Two more zero bytes end the stream; the untouched buffer only supplies
		// zeros.
		for (Int32 i = 0; i < project.Modules.Count; i++)
		{
			Aspose.Cells.Vba.VbaModule vbaModule = project.Modules[i];
			String name = vbaModule.Name;
			Byte[] bytes = cioa.GetBytes(name);
			stream.Write(bytes, 0, bytes.Length);
			stream.Write(buffer, 0, 1);
			Byte[] bytes2 = Encoding.Unicode.GetBytes(vbaModule.cimw);
			stream.Write(bytes2, 0, bytes2.Length);
			stream.Write(buffer, 0, 2);
		}
		stream.Write(buffer, 0, 2);
	}

	private void EnsureVbaProjectStream()
	{
		// Added only when absent, so a stream already in the storage is kept.
		if (!vbaStorage.ContainsKey(StringTable.xjd(-301950736)))
		{
			Stream initialData = new MemoryStream(new Byte[7] { 204, 97, 255, 255, 0, 1, 0 });
			vbaStorage.Add(StringTable.xjd(-301950736), initialData);
		}
	}
}
