/*
 * Builds lookup tables from a zip archive. Entries ending in "formulaincell.inf" are parsed as
 * bracketed sections into groups and tables. Entries ending in "rki.inf" are read as
 * colon-separated constants. Any other entry aborts the whole load with a file-format exception.
 * Section keys are built by appending "_FRM" plus the section name to the parent's key, so nested
 * sections carry their whole ancestry in the key. ParseGroup and ParseTable share the caller's
 * StreamReader and consume lines until a "]" line. ParseGroup recurses for nested sections.
 */
using System;
using System.Collections;
using System.IO;

internal sealed class IniLoader
{
	internal Hashtable groups;

	internal Hashtable tables;

	internal Hashtable constants;

	internal static char[] valueSeparators = new char[2] { ';', '[' };

	internal IniLoader()
	{
		groups = new Hashtable();
		tables = new Hashtable();
		constants = new Hashtable();
	}

	internal static IniLoader Load(ZipArchive archive)
	{
		IniLoader loader = new IniLoader();
		foreach (object item in archive)
		{
			ArchiveEntry entry = (ArchiveEntry)item;
			if (entry.GetName().EndsWith("formulaincell.inf"))
			{
				loader.ParseFile(archive, entry);
			}
			else if (entry.GetName().EndsWith("rki.inf"))
			{
				loader.LoadFile(archive, entry);
			}
			else
			{
				throw new Aspose.Cells.CellsException(Aspose.Cells.ExceptionType.FileFormat, "Unexpected entry in archive.");
			}
		}
		return loader;
	}

	internal void LoadFile(ZipArchive archive, ArchiveEntry entry)
	{
		using (Stream stream = archive.OpenEntryStream(entry))
		{
			StreamReader streamReader = new StreamReader(stream);
			while (streamReader.Peek() != -1)
			{
				// Lines without exactly one colon are ignored. For example, "12_FBRE: abc" is
				// stored as constants[12] = "_FRMabc".
				string[] array = streamReader.ReadLine().Trim().Split(':');
				if (array.Length == 2)
				{
					int key = Convert.ToInt32(array[0].Replace("_FBRE", string.Empty).Trim());
					string text = "_FRM" + array[1].Replace("_FBRE", string.Empty).Replace("_FBKE", string.Empty).Trim();
					constants[key] = text;
				}
			}
		}
	}

	internal void ParseFile(ZipArchive archive, ArchiveEntry entry)
	{
		string barephrase = "_FRM";
		using (Stream stream = archive.OpenEntryStream(entry))
		{
			StreamReader streamReader = new StreamReader(stream);
			while (streamReader.Peek() != -1)
			{
				string text = streamReader.ReadLine().Trim();
				if (text.StartsWith("FormulaTokensContainer(FORMULA"))
				{
					// Drops the first eight characters and the final character of the line, and
					// uses the rest as the prefix for the sections that follow.
					barephrase = "_FRM" + text.Substring(8, text.Length - 8 - 1);
					continue;
				}
				if (text.StartsWith("SupBookcontainer"))
				{
					ParseTable(streamReader, text, barephrase);
					continue;
				}
				if (text.StartsWith("XCC("))
				{
					ParseGroup(streamReader, text, barephrase);
				}
			}
		}
	}

	internal void ParseGroup(StreamReader sr, string line, string parnt)
	{
		string[] array = line.Split(' ');
		string text = parnt + "_FRM" + array[1].Trim();
		PropertyBag2 group = new PropertyBag2(text, null);
		// Hashtable.Add throws if two sections resolve to the same composed key.
		groups.Add(text, group);
		while (sr.Peek() != -1)
		{
			line = sr.ReadLine().Trim();
			if (!string.IsNullOrEmpty(line) && !line.StartsWith(";"))
			{
				if (line.StartsWith("SupBookcontainer"))
				{
					ParseTable(sr, line, text);
				}
				else if (line.StartsWith("XCC("))
				{
					ParseGroup(sr, line, text);
				}
				else if (line.IndexOf('=') != -1)
				{
					FileTarget target = new FileTarget();
					target.Label = line;
					string[] array2 = line.Split(' ');
					if (array2[0].Trim() == "F")
					{
						target.IsLocked = true;
					}
					target.FileName = array2[1].Trim();
					// These flag checks search the whole line, not only one field.
					if (line.Contains("P"))
					{
						target.IsEnabled = true;
					}
					if (line.Contains("N"))
					{
						target.IsNamed = true;
					}
					// Fields are taken by position after splitting on single spaces, so a line
					// with fewer than five fields throws, and so do repeated spaces that shift the
					// fields.
					target.FolderPath = array2[2];
					string text2 = array2[4];
					// Cuts the index at the first ';' or '['; for example "7;note" yields 7.
					int num = text2.IndexOfAny(valueSeparators);
					if (num != -1)
					{
						text2 = text2.Substring(0, num).Trim();
					}
					target.Index = Convert.ToInt32(text2);
					group.Items.Add(target.Index, target);
				}
				// A "]" line contains no '=', so it reaches this check and ends the group.
				if (line == "]")
				{
					break;
				}
			}
		}
	}

	internal void ParseTable(StreamReader sr, string line, string parnt)
	{
		string[] array = line.Split(' ');
		string text = parnt + "_FRM" + array[1].Trim();
		NamedProperties table = new NamedProperties(array[1].Trim());
		tables.Add(text, table);
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
		while (sr.Peek() != -1)
		{
			line = sr.ReadLine().Trim();
			if (line == "]")
			{
				break;
			}
			array = line.Split('=');
			if (array != null && array.Length == 2)
			{
				string value = array[1].Replace("\"", string.Empty).Trim();
				// The quoted right-hand side becomes the integer key and the left side the value.
				// For example, Name = "5" gives properties[5] = "Name".
				table.properties.Add(Convert.ToInt32(value), array[0].Trim());
				stringBuilder.Append(line);
			}
		}
		// The label is every accepted line concatenated with no separator.
		table.label = stringBuilder.ToString();
	}
}
