/*
 * Turns a parsed document's objects into an XmlDocument and saves it to the constructor's stream.
 * WriteXml walks the cross-reference table, emits one element per present object through
 * WriteField, and then writes the first trailer's dictionary. WriteValue sends each value to a
 * type-specific writer. Dictionaries, arrays and stream dictionaries call back into WriteValue for
 * their members, so nesting in the XML follows nesting in the objects.
 */
using System;
using System.IO;
using System.Xml;

/// <summary>
/// Конвертировать PDF в XML.
/// </summary>
internal sealed class DocumentXmlWriter
{
	private DraneZo.Document document;

	private Stream stream;

	public DocumentXmlWriter(DraneZo.Document a, Stream b)
	{
		document = a;
		stream = b;
	}

	/// <summary>
	/// Only entries with a stream dictionary can be skipped. The entry is skipped when that
	/// dictionary has one particular key whose value is a name equal to one particular decoded
	/// name; if any step is missing, the result is false.
	/// </summary>
	private bool ShouldSkip(IChannelState a)
	{
		if (a.GetAbma() != null && ((INamedValueMap)a.GetAbma()).ContainsKey(StringDecoder2.GetString(1580725613)) && ((INamedValueMap)a.GetAbma())[StringDecoder2.GetString(1580725613)].GetYuv() != null && ((INamedValueMap)a.GetAbma())[StringDecoder2.GetString(1580725613)].GetYuv().GetKey() == StringDecoder2.GetString(1581158882))
		{
			return true;
		}
		return false;
	}

	public void WriteXml()
	{
		XmlDocument xmlDocument = new XmlDocument();
		// CreateXmlDeclaration receives a version and an encoding here, and no standalone value.
		XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration(StringDecoder2.GetString(1580670058), StringDecoder2.GetString(1580291700), null);
		xmlDocument.AppendChild(xmlDeclaration);
		XmlNode xmlNode = xmlDocument.CreateElement(StringDecoder2.GetString(1580720089));
		xmlDocument.AppendChild(xmlNode);
		XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringDecoder2.GetString(1580670036));
		xmlAttribute.Value = document.Version;
		xmlNode.Attributes.Append(xmlAttribute);
		XmlNode xmlNode2 = xmlDocument.CreateElement(StringDecoder2.GetString(1580409332));
		xmlNode.AppendChild(xmlNode2);
		XrefTable table = document.rawDocument.GetStorage().GetObjectTable() as XrefTable;
		// The bound includes GetEnd(), and only generation 0 is requested for each number. A
		// number with no header, no sliced entry or a skip match produces no element.
		for (int i = 0; i <= table.GetEnd(); i++)
		{
			RecordHeader6 header = table.GetNode(i, 0);
			if (header != null)
			{
				IChannelState entry = table.Slice(header);
				if (entry != null && !ShouldSkip(entry))
				{
					WriteField(xmlNode2, entry);
				}
			}
		}
		XmlNode xmlNode3 = xmlDocument.CreateElement(StringDecoder2.GetString(1580248164));
		xmlNode.AppendChild(xmlNode3);
		// Only the first trailer of the xref section is written.
		WriteDictionary(xmlNode3, document.rawDocument.GetFileReader().GetXrefSection().GetTrailers()[0].GetTrailerObject().GetNamedValueMap());
		xmlDocument.Save(stream);
	}

	/// <summary>
	/// Writes a wrapper element that carries the object number and generation as attributes, with
	/// the resolved value nested inside it.
	/// </summary>
	public void WriteField(XmlNode a, IChannelState b)
	{
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580443982));
		XmlAttribute xmlAttribute = a.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1580718051));
		XmlAttribute xmlAttribute2 = xmlAttribute;
		int num = b.GetObjectNumber();
		xmlAttribute2.Value = num.ToString();
		XmlAttribute xmlAttribute3 = a.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1580956000));
		XmlAttribute xmlAttribute4 = xmlAttribute3;
		num = b.Generation();
		xmlAttribute4.Value = num.ToString();
		xmlNode.Attributes.Append(xmlAttribute);
		xmlNode.Attributes.Append(xmlAttribute3);
		a.AppendChild(xmlNode);
		WriteValue(xmlNode, b.Resolve());
	}

	/// <summary>
	/// The first non-null accessor decides the type, checked in this fixed order; a value that
	/// matches none of them throws.
	/// </summary>
	private void WriteValue(XmlNode a, IStreamObject b)
	{
		if (b.GetWav() != null)
		{
			// A reference is written only as its number and generation and is not resolved, so
			// objects that point at each other do not recurse here.
			WriteReference(a, b.GetWav());
			return;
		}
		if (b.GetValueBox() != null)
		{
			WriteNull(a, b.GetValueBox());
			return;
		}
		if (b.GetFwk() != null)
		{
			WriteBoolean(a, b.GetFwk());
			return;
		}
		if (b.GetYuv() != null)
		{
			WriteName(a, b.GetYuv());
			return;
		}
		if (b.GetSm() != null)
		{
			WriteNumber(a, b.GetSm());
			return;
		}
		if (b.GetEpg() != null)
		{
			WriteString(a, b.GetEpg());
			return;
		}
		if (b.GetAbma() != null)
		{
			WriteStream(a, b.GetAbma());
			return;
		}
		if (b.GetNamedValueMap() != null)
		{
			WriteDictionary(a, b.GetNamedValueMap());
			return;
		}
		if (b.GetSdl() != null)
		{
			WriteArray(a, b.GetSdl());
			return;
		}
		throw new Exception(StringDecoder2.GetString(1580339314));
	}

	private void WriteReference(XmlNode a, IChannelState b)
	{
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580688899));
		a.AppendChild(xmlNode);
		XmlAttribute xmlAttribute = a.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1580718051));
		XmlAttribute xmlAttribute2 = xmlAttribute;
		int num = b.GetObjectNumber();
		xmlAttribute2.Value = num.ToString();
		XmlAttribute xmlAttribute3 = a.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1580956000));
		XmlAttribute xmlAttribute4 = xmlAttribute3;
		num = b.Generation();
		xmlAttribute4.Value = num.ToString();
		xmlNode.Attributes.Append(xmlAttribute);
		xmlNode.Attributes.Append(xmlAttribute3);
	}

	/// <summary>
	/// Entries follow the order Keys() yields. Each one becomes an element with the key as an
	/// attribute and its value nested beneath.
	/// </summary>
	private void WriteDictionaryEntries(XmlNode a, INamedValueMap b)
	{
		foreach (string text in b.Keys())
		{
			XmlElement xmlElement = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580956112));
			a.AppendChild(xmlElement);
			XmlAttribute xmlAttribute = a.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1580437557));
			xmlAttribute.Value = text;
			xmlElement.Attributes.Append(xmlAttribute);
			WriteValue(xmlElement, b[text]);
		}
	}

	private void WriteDictionary(XmlNode a, INamedValueMap b)
	{
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580235422));
		a.AppendChild(xmlNode);
		WriteDictionaryEntries(xmlNode, b);
	}

	/// <summary>
	/// Array items use the same element name as dictionary entries but carry their zero-based
	/// position instead of a key.
	/// </summary>
	private void WriteArray(XmlNode a, IMutableNodeList b)
	{
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580956101));
		a.AppendChild(xmlNode);
		for (int i = 0; i < b.GetCount(); i++)
		{
			IStreamObject item = b[i];
			XmlNode xmlNode2 = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580956112));
			xmlNode.AppendChild(xmlNode2);
			XmlAttribute xmlAttribute = a.OwnerDocument.CreateAttribute(StringDecoder2.GetString(1580710985));
			xmlAttribute.Value = i.ToString();
			xmlNode2.Attributes.Append(xmlAttribute);
			WriteValue(xmlNode2, item);
		}
	}

	/// <summary>
	/// The stream's dictionary entries go straight into the stream element, followed in the same
	/// element by its raw bytes as Base64 text. An empty stream gives an empty text node.
	/// </summary>
	private void WriteStream(XmlNode a, PdfStream b)
	{
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580706915));
		a.AppendChild(xmlNode);
		WriteDictionaryEntries(xmlNode, b.GetNamedValueMap());
		// Reads the whole stream from its start, repeating Read until the buffer is full.
		Stream contentStream = b.GetContent().GetStream();
		byte[] array = new byte[contentStream.Length];
		contentStream.Position = 0;
		int offset = 0;
		while (offset < array.Length)
		{
			int count = contentStream.Read(array, offset, array.Length - offset);
			if (count <= 0)
			{
				throw new EndOfStreamException();
			}
			offset += count;
		}
		XmlText newChild = a.OwnerDocument.CreateTextNode(Convert.ToBase64String(array));
		xmlNode.AppendChild(newChild);
	}

	/// <summary>
	/// The string is written as the text ReadToken returns, and the XML writer escapes it as
	/// needed.
	/// </summary>
	private void WriteString(XmlNode a, ITextCursor b)
	{
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1581229740));
		XmlText newChild = a.OwnerDocument.CreateTextNode(b.ReadToken());
		xmlNode.AppendChild(newChild);
		a.AppendChild(xmlNode);
	}

	private void WriteName(XmlNode a, INamedValue b)
	{
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580696750));
		XmlText newChild = a.OwnerDocument.CreateTextNode(b.GetKey());
		xmlNode.AppendChild(newChild);
		a.AppendChild(xmlNode);
	}

	private void WriteNumber(XmlNode a, INumericValue b)
	{
		double num = b.Precision();
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580719122));
		// Invariant formatting keeps the decimal separator a period under any culture, so 0.5
		// stays "0.5" rather than "0,5".
		XmlText newChild = a.OwnerDocument.CreateTextNode(num.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
		xmlNode.AppendChild(newChild);
		a.AppendChild(xmlNode);
	}

	private void WriteNull(XmlNode a, IValueBox b)
	{
		XmlNode newChild = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580709356));
		a.AppendChild(newChild);
	}

	private void WriteBoolean(XmlNode a, IFlagValue b)
	{
		XmlNode xmlNode = a.OwnerDocument.CreateElement(StringDecoder2.GetString(1580956127));
		a.AppendChild(xmlNode);
		XmlText newChild = a.OwnerDocument.CreateTextNode(b.GetFlag() ? StringDecoder2.GetString(1580669102) : StringDecoder2.GetString(1580717535));
		xmlNode.AppendChild(newChild);
	}
}
