/*
 * Reads a workbook's Power Query content. It scans custom XML parts for the first one whose root
 * is DataMashup, base64-decodes its text and splits that binary into size-prefixed parts. The
 * first part is opened as a zip package, and Formulas/Section1.m is parsed into a formula
 * collection. The third part is metadata XML, which attaches stable entries and folder names to
 * formulas and builds a folder tree from GUID records. GroupFormulas then reorders the formulas by
 * folder. The fields mashup, formulas, rootFolder and foldersById are filled by earlier steps and
 * read by later ones, so the call order in ReadMashup matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Text;
using Aspose.Cells;
using Aspose.Cells.Markup;
using Aspose.Cells.QueryTables;

internal sealed class DataMashupReader
{
	[FieldFlag]
	private Workbook workbook;

	private DataMashup mashup;

	private PowerQueryFormulaCollection formulas;

	private QueryNode rootFolder;

	private Hashtable foldersById;

	internal DataMashupReader(Workbook workbook)
	{
		this.workbook = workbook;
	}

	internal DataMashup ReadMashup()
	{
		CustomXmlPartCollection customXmlParts = workbook.cisi;
		if (customXmlParts == null)
		{
			return null;
		}
		for (int i = 0; i < customXmlParts.Count; i++)
		{
			CustomXmlPart customXmlPart = customXmlParts[i];
			byte[] data = customXmlPart.Data;
			if (data == null)
			{
				continue;
			}
			using (MemoryStream input = new MemoryStream(data))
			{
				new StreamReader(input);
				XmlTokenReader reader = new XmlTokenReader(input);
				// Parts whose buffered content does not start with '<' are skipped as non-XML.
				if (reader.buffer[0] != '<')
				{
					continue;
				}
				reader.MoveToContent();
				if (reader.GetQualifiedName() == "DataMashup")
				{
					mashup = new DataMashup();
					mashup.cgym = reader.GetAttributeValue("sqmid", null);
					mashup.cgyn = reader.GetAttributeValue("minVersion", null);
					string s = reader.ReadElementText();
					customXmlPart.cfwp = true;
					// ReadParts must come first because it fills the byte arrays that ReadPackage
					// and ReadMetadata open. Metadata sets the folder names and the folder tree
					// that GroupFormulas relies on. Only the first DataMashup part is processed.
					ReadParts(Convert.FromBase64String(s));
					ReadPackage();
					ReadMetadata();
					GroupFormulas();
					return mashup;
				}
			}
		}
		return null;
	}

	private void ReadMetadata()
	{
		using (MemoryStream input = new MemoryStream(mashup.cgyg))
		{
			XmlTokenReader reader = new XmlTokenReader(input);
			reader.MoveToContent();
			reader.Read();
			reader.Read();
			// Only Metadata elements are read; other siblings are skipped whole.
			while (DocumentHelpers.AdvanceToStart(reader))
			{
				if (reader.GetQualifiedName() == "Metadata")
				{
					ReadMetadataItem(reader);
				}
				else
				{
					reader.SkipElementContent();
				}
			}
		}
	}

	private void GroupFormulas()
	{
		// Without child folders the formulas keep their original order.
		if (rootFolder.Children.Count == 0)
		{
			return;
		}
		PowerQueryFormulaCollection allFormulas = mashup.PowerQueryFormulas;
		// Drains the collection from the front, moving each formula into the folder named by cgyw.
		// A formula with no folder name, or with a name that has no known folder, goes to the
		// root.
		while (allFormulas.Count > 0)
		{
			PowerQueryFormula powerQueryFormula = allFormulas[0];
			if (powerQueryFormula.cgyw == null)
			{
				rootFolder.awdr.Add(powerQueryFormula);
			}
			else
			{
				QueryNode folder = (QueryNode)foldersById[powerQueryFormula.cgyw];
				if (folder != null)
				{
					powerQueryFormula.cgyy = folder.FullPath;
					folder.awdr.Add(powerQueryFormula);
				}
				else
				{
					rootFolder.awdr.Add(powerQueryFormula);
				}
			}
			allFormulas.RemoveAt(0);
		}
		// Rebuilds the collection from the tree in AddFormulas order.
		mashup.cgyk = new PowerQueryFormulaCollection(mashup);
		AddFormulas(rootFolder, mashup.cgyk);
	}

	private void AddFormulas(QueryNode folder, PowerQueryFormulaCollection target)
	{
		// Child folders are emitted before a folder's own formulas, so root-level formulas come
		// last.
		foreach (QueryNode child in folder.Children)
		{
			AddFormulas(child, target);
		}
		foreach (PowerQueryFormula formula in folder.awdr)
		{
			target.cgzg(formula);
		}
	}

	private void BuildFolderTree(List<MetadataEntry> entries)
	{
		foldersById = new Hashtable();
		rootFolder = new QueryNode(null);
		string text = null;
		foreach (MetadataEntry item in entries)
		{
			// If several entries carry this tag, the last one wins; its first character is dropped
			// before base64 decoding.
			if (item.acxa == "PowerQueryFormulas")
			{
				text = item.acxb.Substring(1);
			}
		}
		if (text == null)
		{
			return;
		}
		byte[] data = Convert.FromBase64String(text);
		int offset = 0;
		// Layout is a 4-byte header, then records made of a skipped 4-byte value, a 16-byte GUID,
		// an ASCII name with a one-byte length, a skipped field with a one-byte length, a parent
		// flag, an optional 16-byte parent GUID and a 4-byte order.
		BitConverter.ToInt32(data, offset);
		offset += 4;
		while (offset < data.Length)
		{
			BitConverter.ToInt32(data, offset);
			offset += 4;
			byte[] guidBytes = new byte[16];
			Array.Copy(data, offset, guidBytes, 0, 16);
			Guid guid = new Guid(guidBytes);
			string key = guid.ToString();
			offset += 16;
			int length = data[offset];
			offset++;
			QueryNode node = new QueryNode(Encoding.ASCII.GetString(data, offset, length));
			offset += length;
			length = data[offset];
			offset += 1 + length;
			bool hasParent = data[offset] != 0;
			offset++;
			if (hasParent)
			{
				guidBytes = new byte[16];
				Array.Copy(data, offset, guidBytes, 0, 16);
				guid = new Guid(guidBytes);
				string parentId = guid.ToString();
				offset += 16;
				// Title temporarily holds the parent key; linking waits until every node exists,
				// because a parent may be recorded after its child.
				node.Title = parentId;
			}
			else
			{
				rootFolder.InsertChild(node);
			}
			int order = BitConverter.ToInt32(data, offset);
			node.awdo = order;
			offset += 4;
			// The "XL" prefix makes keys match the folder names assigned to formulas through cgyw.
			foldersById["XL" + key] = node;
		}
		foreach (QueryNode value in foldersById.Values)
		{
			if (value.Title != null)
			{
				((QueryNode)foldersById["XL" + value.Title]).InsertChild(value);
			}
		}
		// Path computation runs only after the whole tree has been linked.
		rootFolder.UpdatePath(null);
	}

	private void ReadMetadataItem(XmlTokenReader reader)
	{
		List<MetadataEntry> list = new List<MetadataEntry>();
		string[] location = new string[2];
		reader.Read();
		string name = null;
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			switch (reader.GetQualifiedName())
			{
			case "Item":
				ReadItemLocation(reader, location);
				break;
			case "StableEntries":
				name = ReadStableEntries(reader, list);
				break;
			default:
				reader.SkipElementContent();
				break;
			}
		}
		// A NamedRange item carries the folder records rather than a single formula's metadata.
		if (location[0] == "NamedRange")
		{
			mashup.cgyj = list;
			BuildFolderTree(list);
			return;
		}
		// The path is split on '/', and its second segment, after FormulaParser5.ltt, must equal a
		// formula name. A two-segment path also assigns the folder name, while a three-segment
		// path attaches the entries only when the formula has an item whose name matches the third
		// segment.
		string[] parts = location[1].Split(new char[1] { '/' });
		parts[1] = FormulaParser5.ltt(parts[1]);
		for (int i = 0; i < mashup.PowerQueryFormulas.Count; i++)
		{
			PowerQueryFormula powerQueryFormula = mashup.PowerQueryFormulas[i];
			if (!(powerQueryFormula.Name == parts[1]))
			{
				continue;
			}
			if (parts.Length == 2)
			{
				powerQueryFormula.cgyv = list;
				powerQueryFormula.cgyw = name;
				break;
			}
			foreach (PowerQueryFormulaItem powerQueryFormulaItem in powerQueryFormula.PowerQueryFormulaItems)
			{
				if (powerQueryFormulaItem.Name == parts[2])
				{
					powerQueryFormula.cgyv = list;
					return;
				}
			}
		}
	}

	private string ReadStableEntries(XmlTokenReader reader, List<MetadataEntry> entries)
	{
		// An empty element yields no entries and a null name.
		if (reader.IsEmptyElement())
		{
			reader.SkipElementContent();
			return null;
		}
		reader.Read();
		string result = null;
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			if (reader.GetQualifiedName() == "StableEntry")
			{
				MetadataEntry item = new MetadataEntry();
				if (reader.HasAttributes())
				{
					while (reader.MoveToNextAttribute())
					{
						switch (reader.GetQualifiedName())
						{
						case "Tag":
							item.acxa = reader.ReadValueString();
							break;
						case "Value":
							item.acxb = reader.ReadValueString();
							break;
						}
					}
				}
				// Returns the Value of the entry tagged "Name"; later ones overwrite earlier ones.
				if (item.acxa == "Name")
				{
					result = item.acxb;
				}
				entries.Add(item);
			}
			else
			{
				reader.SkipElementContent();
			}
		}
		return result;
	}

	private void ReadItemLocation(XmlTokenReader reader, string[] location)
	{
		reader.Read();
		while (DocumentHelpers.AdvanceToStart(reader))
		{
			switch (reader.GetQualifiedName())
			{
			case "ItemType":
				location[0] = reader.ReadElementText();
				break;
			case "ItemPath":
				// An empty ItemPath leaves location[1] null.
				if (reader.IsEmptyElement())
				{
					reader.SkipElementContent();
				}
				else
				{
					location[1] = reader.ReadElementText();
				}
				break;
			default:
				reader.SkipElementContent();
				break;
			}
		}
	}

	private void ReadPackage()
	{
		using (MemoryStream input = new MemoryStream(mashup.cgye))
		{
			ZipArchive archive = ZipArchive.Open(input);
			byte[] data = PackageEntryHelper.ReadEntryBytesByName(archive, "Formulas/Section1.m", false);
			// The new collection is also set on the mashup, so the parsed formulas become its
			// PowerQueryFormulas.
			formulas = mashup.cgyk = new PowerQueryFormulaCollection(mashup);
			LoadFormulaBlob(data);
			formulas.cgze = PackageEntryHelper.ReadEntryBytesByName(archive, "/DocumentProperties/Properties_imashup_powerpivot", false);
		}
	}

	internal void LoadFormulaBlob(byte[] data)
	{
		using (MemoryStream stream = new MemoryStream(data))
		{
			PowerQueryReader reader = new PowerQueryReader(formulas);
			reader.Load(stream);
		}
	}

	private void ReadParts(byte[] data)
	{
		int offset = 0;
		// Layout is a skipped 4-byte value, then size-prefixed blocks. Between the second and
		// third blocks, 8 bytes are skipped.
		BitConverter.ToInt32(data, offset);
		offset += 4;
		int size = BitConverter.ToInt32(data, offset);
		offset += 4;
		CheckPartSize(data, offset, size);
		mashup.cgye = new byte[size];
		Array.Copy(data, offset, mashup.cgye, 0, size);
		offset += size;
		size = BitConverter.ToInt32(data, offset);
		offset += 4;
		CheckPartSize(data, offset, size);
		mashup.cgyf = new byte[size];
		Array.Copy(data, offset, mashup.cgyf, 0, size);
		offset += size;
		BitConverter.ToInt32(data, offset);
		offset += 8;
		size = BitConverter.ToInt32(data, offset);
		offset += 4;
		CheckPartSize(data, offset, size);
		mashup.cgyg = new byte[size];
		Array.Copy(data, offset, mashup.cgyg, 0, size);
		offset += size;
		size = BitConverter.ToInt32(data, offset);
		offset += 4;
		CheckPartSize(data, offset, size);
		mashup.cgyh = new byte[size];
		Array.Copy(data, offset, mashup.cgyh, 0, size);
		offset += size;
		size = BitConverter.ToInt32(data, offset);
		offset += 4;
		CheckPartSize(data, offset, size);
		mashup.cgyi = new byte[size];
		Array.Copy(data, offset, mashup.cgyi, 0, size);
		offset += size;
	}

	private static void CheckPartSize(byte[] data, int offset, int size)
	{
		// The check uses size > data.Length - offset instead of offset + size so a large size
		// cannot overflow the sum.
		if (size < 0 || offset > data.Length || size > data.Length - offset)
		{
			throw new ArgumentException("Invalid DataMashup part size.");
		}
	}
}
