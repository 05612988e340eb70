/*
 * Writes a property report as three blocks through the owner: a property block holding an XML
 * payload, an application block and a reference block. WriteReport draws a fresh id from the
 * wrapped writer, writes it into the first block and passes it to WriteTrailer for the last one.
 * BuildXml assembles the payload in memory from the default font, the document dictionaries,
 * document info, and the pages with their hyperlinks.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;

internal sealed class PropertyReportWriter : DocumentWrapper
{
	public PropertyReportWriter(PageWriter2 writer) : base(writer)
	{
	}

	/// <summary>
	/// Each block sits between a bare header.yuh() and a yuh call that carries its block flag. The
	/// same id appears in both the property block and the reference block.
	/// </summary>
	public void WriteReport()
	{
		short id = GetWrapped().NextId();
		RecordHeaderWriter header = new RecordHeaderWriter(GetWrapped());
		header.yuh();
		GetOwner().iid((int) id);
		GetOwner().iie(0);
		GetOwner().iic(BuildXml());
		header.yuh(EntryFlag2.PropertyBlock);
		this.WriteTrailer(id);
	}

	private byte[] BuildXml()
	{
		byte[] result;
		using (MemoryStream stream = new MemoryStream())
		{
			// UTF8Encoding(false) writes no byte-order mark, so the bytes begin with the XML
			// itself.
			XmlDocumentWriter writer = new XmlDocumentWriter(stream, new UTF8Encoding(false), false);
			writer.StartElement(StringTable.GetString2(-231346436));
			writer.WriteString(StringTable.GetString2(-231346445));
			writer.WriteString(StringTable.GetString2(-231346495));
			writer.WriteNamedAttribute(StringTable.GetString2(-231423706), StringTable.GetString2(-231346474));
			writer.WriteNamedAttribute(StringTable.GetString2(-231470953), GetWrapped().GetDefaultFont().see() + StringTable.GetString2(-231346518));

			WriteDictionary(writer, StringTable.GetString2(-231346500), GetWrapped().GetDocument().vlc());
			WriteDictionary(writer, StringTable.GetString2(-231346510), GetWrapped().GetDocument().vld());
			WriteDictionary(writer, StringTable.GetString2(-231346559), GetWrapped().GetDocument().vle());
			WriteDictionary(writer, StringTable.GetString2(-231346542), GetWrapped().GetDocument().vlf());
			WriteDictionary(writer, StringTable.GetString2(-231346819), GetWrapped().GetDocument().vlg());

			// Each WriteString here is matched by a later EndElement, so it opens an element.
			// These two calls close the two opened above, which leaves the StartElement element
			// open for document info and pages until CloseDocument.
			writer.EndElement();
			writer.EndElement();
			this.WriteDocumentInfo(writer);
			GetWrapped().GetWriter().zcg(writer);

			// One element per page, with width and height attributes. Every value in GetExtras()
			// must be a ShapeHyperlink, or the cast throws.
			for (int index = 0; index < GetWrapped().GetPages().Count; index++)
			{
				EmbeddedDataWriter page = (EmbeddedDataWriter) (GetWrapped().GetPages()[index]);
				writer.WriteString(StringTable.GetString2(-231346829));
				writer.WriteNamedAttribute(StringTable.GetString2(-231430631), page.Width().ToString());
				writer.WriteNamedAttribute(StringTable.GetString2(-231430419), page.Height().ToString());
				foreach (DictionaryEntry entry in page.GetExtras())
				{
					ShapeHyperlink link = (ShapeHyperlink) entry.Value;
					string address;
					// An internal address loses its leading and trailing '#', so "#Intro" becomes
					// the label key "Intro". An external link gets an empty key.
					if (!link.IsInternal())
					{
						address = string.Empty;
					}
					else
					{
						address = link.Address().Trim('#');
					}

					string target = address;
					// External links are always written. An internal link is written only when its
					// key is found in GetLabels(), so links to unknown labels are left out.
					if (!link.IsInternal() || GetWrapped().GetLabels()[target] != null)
					{
						writer.WriteString(StringTable.GetString2(-231346874));
						writer.WriteNamedAttribute(StringTable.GetString2(-231419561), entry.Key.ToString());
						writer.WriteNamedAttribute(StringTable.GetString2(-231346858), link.IsInternal().ToString());
						// The text is the label's value for an internal link and the untouched
						// address for an external one.
						writer.GetWriter().iyh(link.IsInternal() ? GetWrapped().GetLabels()[target].ToString() : link.Address());
						writer.EndElement();
					}
				}

				writer.EndElement();
			}

			writer.CloseDocument();
			result = DataConversionHelper.ReadAllBytes(stream);
		}

		return result;
	}

	private void WriteDocumentInfo(XmlDocumentWriter writer)
	{
		writer.WriteString(StringTable.GetString2(-231346908));

		WriteProperty(writer, StringTable.GetString2(-231346887), GetWrapped().GetDocument().vko().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231346938), GetWrapped().GetDocument().vkp().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231346708), GetWrapped().GetDocument().vkq().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231346691), GetWrapped().GetDocument().vkr().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231346737), GetWrapped().GetDocument().vks().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231346732), GetWrapped().GetDocument().vkt().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231346777), GetWrapped().GetDocument().vku().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231346801), GetWrapped().GetDocument().vkv().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231346789), GetWrapped().GetDocument().vkw().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231347101), GetWrapped().GetDocument().vkx().ToString(), true);
		WriteProperty(writer, StringTable.GetString2(-231347122), GetWrapped().GetDocument().vky().ToString(), true);

		// Optional byte data is written as Base64 with isText false. A null value omits the
		// property, while an empty array still gives an empty property.
		if (GetWrapped().GetDocument().vkz() != null)
		{
			WriteProperty(writer, StringTable.GetString2(-231347111), Convert.ToBase64String(GetWrapped().GetDocument().vkz()), false);
		}

		if (DataConversionHelper.HasContent(GetWrapped().GetDocument().vla()))
		{
			WriteProperty(writer, StringTable.GetString2(-231347159), GetWrapped().GetDocument().vla(), true);
		}

		writer.EndElement();
	}

	/// <summary>
	/// isText goes through bool.ToString, so the attribute reads True or False.
	/// </summary>
	private static void WriteProperty(XmlDocumentWriter writer, string name, string value, bool isText)
	{
		writer.WriteString(StringTable.GetString2(-231472824));
		writer.WriteNamedAttribute(StringTable.GetString2(-231423706), name);
		writer.WriteNamedAttribute(StringTable.GetString2(-231347144), isText.ToString());
		writer.GetWriter().iyh(value);
		writer.EndElement();
	}

	/// <summary>
	/// Keys and values are cast to string, so entries of other types throw. Entries whose value
	/// fails HasContent are left out, and output follows Hashtable enumeration order. The wrapping
	/// element is written even when no entry qualifies.
	/// </summary>
	private static void WriteDictionary(XmlDocumentWriter writer, string name, Hashtable values)
	{
		writer.WriteString(StringTable.GetString2(-231347196));
		writer.WriteNamedAttribute(StringTable.GetString2(-231423706), name);

		foreach (DictionaryEntry entry in values)
		{
			string value;
			string key = (string) entry.Key;
			value = (string) entry.Value;
			if (DataConversionHelper.HasContent(value))
			{
				writer.WriteString(StringTable.GetString2(-231347175));
				writer.WriteNamedAttribute(StringTable.GetString2(-231419561), key);
				writer.WriteNamedAttribute(StringTable.GetString2(-231346964), value);
				writer.EndElement();
			}
		}

		writer.EndElement();
	}

	/// <summary>
	/// The same fixed string is written in both blocks, and the reference block carries 1 followed
	/// by the report id.
	/// </summary>
	private void WriteTrailer(short id)
	{
		RecordHeaderWriter header = new RecordHeaderWriter(GetWrapped());
		header.yuh();
		GetOwner().iie(1);
		GetOwner().iic(StringTable.GetString2(-231346970));
		GetOwner().iic(ccg.vdr());
		header.yuh(EntryFlag2.ApplicationBlock);
		header.yuh();
		GetOwner().iid(1);
		GetOwner().iid((int) id);
		GetOwner().iic(StringTable.GetString2(-231346970));
		header.yuh(EntryFlag2.ReferenceBlock);
	}
}
