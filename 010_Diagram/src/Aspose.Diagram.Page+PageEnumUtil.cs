/*
 * Writes a new XML part that lists the package's parts. Existing parts are sorted into default
 * entries, keyed by one part value, and override entries, keyed by another. The output then holds
 * a root element and attribute, the collected defaults, two fixed default entries and the
 * overrides, in that order.
 */
using Aspose.Diagram;

using System.Collections;
using System.Collections.Generic;
using System.Xml.XPath;

internal sealed class DocumentPropertyWriter
{
	private DocumentPropertyWriter()
	{
	}

	public static void WriteProperties(PackageReader2 package, bool flag)
	{
		EntryMap defaults = new EntryMap();
		EntryMap overrides = new EntryMap();
		// The part list is walked before the new part is added, so the new part gets no entry of
		// its own.
		foreach (ImagePart part in package.sbz())
		{
			string text = part.hps();
			if (text != null)
			{
				// The nine-entry table is built only while the shared LookupTables.abls is null,
				// and is reused after that.
				if (LookupTables.abls == null)
				{
					Dictionary<string, int> dictionary = new Dictionary<string, int>(9);
					dictionary.Add(StringTable.GetString2(-231414424), 0);
					dictionary.Add(StringTable.GetString2(-231351464), 1);
					dictionary.Add(StringTable.GetString2(-231351512), 2);
					dictionary.Add(StringTable.GetString2(-231351494), 3);
					dictionary.Add(StringTable.GetString2(-231459776), 4);
					dictionary.Add(StringTable.GetString2(-231351542), 5);
					dictionary.Add(StringTable.GetString2(-231414139), 6);
					dictionary.Add(StringTable.GetString2(-231351532), 7);
					dictionary.Add(StringTable.GetString2(-231351322), 8);
					LookupTables.abls = dictionary;
				}
				int value;
				if (LookupTables.abls.TryGetValue(text, out value))
				{
					switch (value)
					{
						case 0:
							// Table value 0 is the same string that the first fixed default entry
							// writes as its content type, so parts with it are left out entirely.
							continue;
						case 1:
						case 2:
						case 3:
						case 4:
						case 5:
						case 6:
						case 7:
						case 8:
							// Values 1 to 8 go into defaults through the indexer, keyed by hpt
							// with the part's value as content.
							defaults[part.hpt()] = part.hps();
							continue;
					}
				}
			}
			// Parts with a null or unlisted value fall through to here, and each one becomes an
			// override entry.
			overrides.Add(part.hpr(), part.hps());
		}
		ImagePart contentPart = new ImagePart(StringTable.GetString2(-231351391), string.Empty);
		package.sbz().wcy(contentPart);
		XmlDocumentWriter writer = new XmlDocumentWriter(contentPart.hpu(), flag);
		writer.StartElement(StringTable.GetString2(-231414957));
		writer.WriteNamedAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231415001));
		foreach (DictionaryEntry entry in defaults)
		{
			WriteDefaultEntry((string)entry.Key, (string)entry.Value, writer);
		}
		// The two fixed entries are written after the collected defaults and before any override.
		WriteDefaultEntry(StringTable.GetString2(-231414123), StringTable.GetString2(-231414424), writer);
		WriteDefaultEntry(StringTable.GetString2(-231414481), StringTable.GetString2(-231414495), writer);
		foreach (DictionaryEntry entry in overrides)
		{
			WriteOverrideEntry((string)entry.Key, (string)entry.Value, writer);
		}
		writer.CloseDocument();
	}

	private static void WriteDefaultEntry(string extension, string contentType, XmlDocumentWriter writer)
	{
		writer.WriteString(StringTable.GetString2(-231412740));
		writer.WriteNamedAttribute(StringTable.GetString2(-231414814), extension);
		writer.WriteNamedAttribute(StringTable.GetString2(-231414798), contentType);
		writer.EndElement();
	}

	private static void WriteOverrideEntry(string partName, string contentType, XmlDocumentWriter writer)
	{
		writer.WriteString(StringTable.GetString2(-231414820));
		writer.WriteNamedAttribute(StringTable.GetString2(-231414829), partName);
		writer.WriteNamedAttribute(StringTable.GetString2(-231414798), contentType);
		writer.EndElement();
	}
}
