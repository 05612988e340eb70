using System;
using System.Collections;
using System.Text;
using System.Xml;

/// <summary>
/// Writes the fields of a model as an XML document.
/// </summary>
internal sealed class XmlDocumentWriter
{
	/// <summary>
	/// Writes the detail fields of the model.
	/// </summary>
	internal static void WriteModelDetails(ManifestBuilder builder, XmlTextWriter xmlTextWriter)
	{
		// Create an ArrayList to hold the fields that will be written
		ArrayList xmlTags = new ArrayList();

		// Ids are numbered in the order fields are added, so an optional field shifts no earlier
		// id and takes the next free number.
		int idcounter = 1;
		ResourcePath key = null;
		key = new ResourcePath(StringTable2.GetString(1901558768) + idcounter++, StringTable2.GetString(1901533609), StringTable2.GetString(1901533440), null);
		xmlTags.Add(key);

		key = new ResourcePath(StringTable2.GetString(1901558768) + idcounter++, StringTable2.GetString(1901533494), StringTable2.GetString(1901533330), null);
		xmlTags.Add(key);

		key = new ResourcePath(StringTable2.GetString(1901558768) + idcounter++, StringTable2.GetString(1901533322), StringTable2.GetString(1901533288), null);
		xmlTags.Add(key);

		// This field is written only when the builder has data entries; otherwise it is left out
		// and no id is spent on it.
		if (builder.HasDataEntries)
		{
			key = new ResourcePath(StringTable2.GetString(1901558768) + idcounter++, StringTable2.GetString(1901533185), StringTable2.GetString(1901529085), null);
			xmlTags.Add(key);
		}

		// The language field uses a fixed id instead of the counter and is added only for a
		// non-empty language.
		if (builder.model.GetLanguage() != null && builder.model.GetLanguage().Length > 0)
		{
			key = new ResourcePath(StringTable2.GetString(1901528983), StringTable2.GetString(1901529008), StringTable2.GetString(1901528958), null);
			xmlTags.Add(key);
		}

		// Create the XML out of the fields
		WriteDocument(xmlTextWriter, xmlTags);

	}

	/// <summary>
	/// Writes the header fields of the model.
	/// </summary>
	internal static void WriteModelHeader(ManifestBuilder builder, XmlTextWriter xmlTextWriter)
	{
		// Create an ArrayList to hold the fields that will be written
		ArrayList xmlTags = new ArrayList();

		// The header uses fixed ids instead of a counter, so the optional data entry field does
		// not change the ids of the fields after it.
		ResourcePath key = new ResourcePath(StringTable2.GetString(1901528861), StringTable2.GetString(1901533322), StringTable2.GetString(1901533288), null);
		xmlTags.Add(key);

		if (builder.HasDataEntries)
		{
			key = new ResourcePath(StringTable2.GetString(1901528838), StringTable2.GetString(1901533185), StringTable2.GetString(1901529085), null);
			xmlTags.Add(key);
		}

		key = new ResourcePath(StringTable2.GetString(1901528883), StringTable2.GetString(1901533494), StringTable2.GetString(1901533330), null);
		xmlTags.Add(key);

		key = new ResourcePath(StringTable2.GetString(1901528892), StringTable2.GetString(1901533609), StringTable2.GetString(1901528873), null);
		xmlTags.Add(key);

		// Create the XML out of the fields
		WriteDocument(xmlTextWriter, xmlTags);

	}

	/// <summary>
	/// Writes the document with all the given fields.
	/// </summary>
	internal static void WriteDocument(System.Xml.XmlTextWriter xmlTextWriter, ArrayList xmlTags)
	{
		// Passing true writes standalone="yes" into the XML declaration.
		xmlTextWriter.WriteStartDocument(true);
		xmlTextWriter.WriteStartElement(StringTable2.GetString(1901528799));

		// The null prefix and namespace write this attribute on the root element with no prefix.
		xmlTextWriter.WriteAttributeString(null, StringTable2.GetString(1901549226), null, StringTable2.GetString(1901528819));

		for (int i = 0; i < xmlTags.Count; i++)
		{
			ResourcePath field = (ResourcePath)xmlTags[i];
			WriteField(xmlTextWriter, field);
		}

		// Close the root element
		xmlTextWriter.WriteEndElement();
		// WriteEndDocument closes any element still open, so an unbalanced WriteField would be
		// closed here and not fail.
		xmlTextWriter.WriteEndDocument();

		// Flush pushes the buffered text to the stream; closing the writer is left to the caller.
		xmlTextWriter.Flush();

	}

	/// <summary>
	/// Writes a single field as an element with attributes.
	/// </summary>
	internal static void WriteField(System.Xml.XmlTextWriter xmlTextWriter, ResourcePath field)
	{
		xmlTextWriter.WriteStartElement(StringTable2.GetString(1901528756));
		xmlTextWriter.WriteAttributeString(StringTable2.GetString(1901528745), field.AssemblyName);
		xmlTextWriter.WriteAttributeString(StringTable2.GetString(1901561598), field.Version);
		xmlTextWriter.WriteAttributeString(StringTable2.GetString(1901528656), field.Location);

		// The kind attribute is written only when it is non-empty, while the other three are
		// always written, even when empty.
		if (field.Kind != null && field.Kind.Length != 0)
			xmlTextWriter.WriteAttributeString(StringTable2.GetString(1901528671), field.Kind);

		xmlTextWriter.WriteEndElement();
	}


}
