/*
 * Writes an XML document element by element. WritePoint starts the document and a root element
 * carrying x and y, the item methods add child elements, and WriteStreams adds a group of font
 * entries. WriteEnd closes the root and the document, so it must come last and only after
 * WritePoint.
 */
using System.Globalization;
using System.IO;

internal sealed class XmlSvgWriter : XmlWriterBase
{
	public void WritePoint(float x, float y)
	{
		Writer.WriteStartDocument();
		Writer.WriteStartElement(StringTable5.Lookup(-844416509));
		// Both coordinates go through XmlValueFormatter rather than the default string conversion.
		Writer.WriteAttributeString(StringTable5.Lookup(-844957284), XmlValueFormatter.Format(x));
		Writer.WriteAttributeString(StringTable5.Lookup(-844683427), XmlValueFormatter.Format(y));
	}

	public void WriteEnd()
	{
		Writer.WriteEndElement();
		Writer.WriteEndDocument();
	}

	public void WriteIndexedItem(uint index, string value)
	{
		Writer.WriteStartElement(StringTable5.Lookup(-844702541));
		// The index is written with the invariant culture, so its text does not depend on the
		// current culture.
		Writer.WriteAttributeString(StringTable5.Lookup(-844728622), index.ToString(CultureInfo.InvariantCulture));
		Writer.WriteAttributeString(StringTable5.Lookup(-844416490), value);
		Writer.WriteEndElement();
	}

	/// <summary>
	/// Same shape as WriteIndexedItem; only the element name differs.
	/// </summary>
	public void WriteOrderedItem(uint index, string value)
	{
		Writer.WriteStartElement(StringTable5.Lookup(-844416484));
		Writer.WriteAttributeString(StringTable5.Lookup(-844728622), index.ToString(CultureInfo.InvariantCulture));
		Writer.WriteAttributeString(StringTable5.Lookup(-844416490), value);
		Writer.WriteEndElement();
	}

	public void WriteStreams(FontCache2 cache, ShapeWriter shapeWriter, ArchiveEntry2 entry)
	{
		bool flag = false;
		// Checked first so that no empty wrapper element is written when every stream is null.
		foreach (Stream item in cache.GetStreams())
		{
			if (item != null)
			{
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			return;
		}
		Writer.WriteStartElement(StringTable5.Lookup(-844416478));
		// Family names are read with the same index as the streams, so the two lists must line up
		// by position.
		for (int i = 0; i < cache.GetStreams().Count; i++)
		{
			if (cache.GetStreams()[i] != null)
			{
				Writer.WriteStartElement(StringTable5.Lookup(-844748956));
				Writer.WriteAttributeString(StringTable5.Lookup(-844416450), cache.GetFamilyNames()[i]);
				ArchiveEntry2 createdEntry;
				// Each non-null stream gets a new archive entry from shapeWriter. The stream's
				// data is written into that entry, and the reference it returns becomes an
				// attribute.
				string reference = shapeWriter.AddEntry(entry, out createdEntry);
				createdEntry.Write(cache.GetStreams()[i]);
				Writer.WriteAttributeString(StringTable5.Lookup(-844416490), reference);
				Writer.WriteEndElement();
			}
		}
		Writer.WriteEndElement();
	}

	public override string GetElementName()
	{
		return StringTable5.Lookup(-844416318);
	}
}
