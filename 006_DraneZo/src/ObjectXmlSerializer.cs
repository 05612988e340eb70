/*
 * Converts a tree of stream objects to XML text and back, carried as base64. SerializeToBase64
 * hands the root map to the recursive WriteElement, which writes one element per object and picks
 * its element name by which view of the object is present. DeserializeFromBase64 loads the XML,
 * and ReadElement walks it depth first: it builds an object for each known element, attaches it to
 * its parent by key attribute or by list position, then reads its children into it. Stream
 * elements are rebuilt from a length entry, a filter entry and a data element holding either
 * escaped text or hex.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo;

internal static class ObjectXmlSerializer
{
	public static string SerializeToBase64(IStreamObject obj)
	{
		MemoryStream memStream = new MemoryStream();
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memStream, Encoding.ASCII);
		INamedValueMap map = obj.GetNamedValueMap();
		// The root map must hold this one entry, or ArgumentException is thrown before anything is
		// written.
		if (!map.ContainsKey(StringDecoder2.GetString(1580565994)))
		{
			throw new ArgumentException(StringDecoder2.GetString(1581165865));
		}
		xmlTextWriter.Formatting = Formatting.Indented;
		// Indentation 0 keeps each element on its own line without leading spaces.
		xmlTextWriter.Indentation = 0;
		string name = StringDecoder2.GetString(1580665644);
		WriteElement(map, name, xmlTextWriter);
		xmlTextWriter.Flush();
		// The writer is flushed first so every byte is in the memory stream, then rewound so the
		// whole buffer is read.
		memStream.Seek(0L, SeekOrigin.Begin);
		byte[] array = new byte[memStream.Length];
		memStream.Read(array, 0, array.Length);
		// InsertLineBreaks splits the base64 text into lines of 76 characters.
		string result = Convert.ToBase64String(array, Base64FormattingOptions.InsertLineBreaks);
		xmlTextWriter.Close();
		memStream.Dispose();
		return result;
	}

	public static void DeserializeFromBase64(string data, INamedValueMap features)
	{
		MemoryStream memoryStream = new MemoryStream(Convert.FromBase64String(data));
		SafeXmlDocument xmlDocument = new SafeXmlDocument();
		xmlDocument.Load(memoryStream);
		XmlElement element = xmlDocument.DocumentElement;
		INamedValueMap parent = features;
		// The root element is read with the given map as its parent, so the rebuilt tree is added
		// to that map.
		ReadElement(element, parent);
		memoryStream.Dispose();
	}

	public static void ReadElement(XmlElement element, IStreamObject parent)
	{
		IStreamObject obj;
		// New nodes take the parent as their context; a parent of any other type makes this cast
		// throw InvalidCastException.
		DocumentContext context = (DocumentContext)parent;
		string name = element.Name;
		if (name == null)
		{
			return;
		}
		if (name == StringDecoder2.GetString(1581166036))
		{
			obj = new DictionaryNode(context);
		}
		else if (name == StringDecoder2.GetString(1581166071))
		{
			// Length, filter names and data all come from child elements of the stream element;
			// the result is wrapped in an object under a newly allocated object number with
			// generation 0.
			int length = ReadLength(element);
			List<string> filterNames = ReadFilterNames(element);
			IStreamFilter2 xref = CreateFilter(filterNames);
			INamedValueMap encoding = new DictionaryNode(context);
			byte[] data = ReadStreamData(element, filterNames, length);
			IStreamSession stm = PdfObjectFactory.CreateStreamContent(xref, encoding, data);
			obj = new LayeredContent(context, stm);
			obj = PdfObjectFactory.CreateDictionaryWithParent(context, context.GetObjectRegistry().AllocateObjectNumber(), 0, obj);
		}
		else if (name == StringDecoder2.GetString(1581165977))
		{
			obj = new JsonArrayNode(context);
		}
		else if (name == StringDecoder2.GetString(1581166057))
		{
			obj = new PathReference(element.Attributes[StringDecoder2.GetString(1581166011)].Value);
		}
		else if (name == StringDecoder2.GetString(1581165985) || name == StringDecoder2.GetString(1581165997))
		{
			// Both number element names go through the same invariant-culture double parse, so
			// integer and fractional values are rebuilt the same way.
			obj = new NumericValue4(double.Parse(element.Attributes[StringDecoder2.GetString(1581166011)].Value, CultureInfo.InvariantCulture.NumberFormat));
		}
		else if (name == StringDecoder2.GetString(1581165962))
		{
			obj = new EncodedText2(context, element.InnerText);
		}
		else if (name == StringDecoder2.GetString(1581166050))
		{
			obj = new PdfBoolean(bool.Parse(element.Attributes[StringDecoder2.GetString(1581166011)].Value));
		}
		else
		{
			// An unknown element name is skipped together with its whole subtree.
			return;
		}
		// The object is attached before its children are read, so each child is added into an
		// object already in the tree.
		AddToParent(obj, element, parent);
		if (!element.HasChildNodes)
		{
			return;
		}
		foreach (XmlNode childNode in element.ChildNodes)
		{
			// Text, comment and other non-element child nodes are ignored.
			if (childNode is XmlElement)
			{
				ReadElement((XmlElement)childNode, obj);
			}
		}
	}

	private static void AddToParent(IStreamObject obj, XmlElement element, IStreamObject parent)
	{
		string key = null;
		if (element.Attributes[StringDecoder2.GetString(1581165645)] != null)
		{
			key = element.Attributes[StringDecoder2.GetString(1581165645)].Value;
		}
		// An absent or empty key appends the object to the parent's list; any other key sets it in
		// the parent's map under that key.
		if (!string.IsNullOrEmpty(key))
		{
			parent.GetNamedValueMap().SetChild(key, obj);
		}
		else
		{
			parent.GetSdl().Add(obj);
		}
	}

	private static int ReadLength(XmlElement element)
	{
		XmlElement xmlElement = default(XmlElement);
		// The loop casts every child to XmlElement, so a child node that is not an element throws
		// InvalidCastException.
		foreach (XmlElement childNode in element.ChildNodes)
		{
			xmlElement = childNode;
			// A match needs the integer-number element name and the length key; a number child
			// with no key attribute throws NullReferenceException here.
			if (!(xmlElement.Name == StringDecoder2.GetString(1581165985)) || !(xmlElement.Attributes[StringDecoder2.GetString(1581165645)].Value == StringDecoder2.GetString(1580350018)))
			{
				continue;
			}
			// Parsed with the current culture, unlike the invariant-culture number parse in
			// ReadElement.
			int result = int.Parse(xmlElement.Attributes[StringDecoder2.GetString(1581166011)].Value);
			return result;
		}
		// No matching child means the stream has no length entry, which is an error.
		throw new PdfException(StringDecoder2.GetString(1581165639));
	}

	private static List<string> ReadFilterNames(XmlElement element)
	{
		XmlElement xmlElement = default(XmlElement);
		List<string> list = new List<string>();
		foreach (XmlElement childNode in element.ChildNodes)
		{
			xmlElement = childNode;
			XmlAttribute xmlAttribute = xmlElement.Attributes[StringDecoder2.GetString(1581165645)];
			// Only the first child whose key is the filter key is used; children without a key
			// attribute are passed over.
			if (xmlAttribute == null || !(xmlAttribute.Value == StringDecoder2.GetString(1580232699)))
			{
				continue;
			}
			if (xmlElement.Name == StringDecoder2.GetString(1581166057))
			{
				list.Add(xmlElement.Attributes[StringDecoder2.GetString(1581166011)].Value);
			}
			else
			{
				// An element of any other type under the filter key ends the search with an empty
				// list.
				if (!(xmlElement.Name == StringDecoder2.GetString(1581165977)))
				{
					break;
				}
				foreach (XmlElement childNode2 in xmlElement.ChildNodes)
				{
					list.Add(childNode2.Attributes[StringDecoder2.GetString(1581166011)].Value);
				}
			}
			break;
		}
		// An empty list is returned when no child carries the filter key.
		return list;
	}

	private static IStreamFilter2 CreateFilter(List<string> filterNames)
	{
		IStreamFilter2 result = null;
		// One name gives a single filter, several are chained in list order (for example two names
		// give a chain of two), and none gives a filter built from the default ObjectKind3 value.
		if (filterNames.Count == 1)
		{
			result = new ForwardingStream(filterNames[0]);
		}
		else if (filterNames.Count > 1)
		{
			IStreamFilter2[] array = new IStreamFilter2[filterNames.Count];
			for (int i = 0; i < filterNames.Count; i++)
			{
				array[i] = new ForwardingStream(filterNames[i]);
			}
			result = new ChainedFilter(array);
		}
		else
		{
			result = new ForwardingStream(default(ObjectKind3));
		}
		return result;
	}

	private static byte[] ReadStreamData(XmlElement element, IList<string> filterNames, int length)
	{
		XmlElement xmlElement = default(XmlElement);
		foreach (XmlElement childNode in element.ChildNodes)
		{
			xmlElement = childNode;
			if (!(xmlElement.Name == StringDecoder2.GetString(1581165573)))
			{
				continue;
			}
			// Both attributes must match the text-form values written by WriteElement; a data
			// element lacking either attribute throws NullReferenceException.
			if (xmlElement.Attributes[StringDecoder2.GetString(1581165598)].Value == StringDecoder2.GetString(1581165587) && xmlElement.Attributes[StringDecoder2.GetString(1580711644)].Value == StringDecoder2.GetString(1581165600))
			{
				byte[] array = Encoding.ASCII.GetBytes(xmlElement.InnerText);
				byte[] array2 = array;
				// The text bytes pass through one codec per filter name, in list order, each
				// taking the previous output.
				foreach (string filterName in filterNames)
				{
					ForwardingCodec codec = new ForwardingCodec(filterName);
					array2 = codec.ProcessBytes(array2, null);
				}
				return array2;
			}
			using XmlTextReader xmlTextReader = new XmlTextReader((TextReader)new StringReader(xmlElement.OuterXml))
			{
				DtdProcessing = DtdProcessing.Prohibit
			};
			// Moves the reader onto the data element itself so ReadBinHex decodes its content.
			xmlTextReader.Read();
			// The buffer is sized from the length entry; if the hex holds fewer bytes, the rest
			// stays zero.
			byte[] array3 = new byte[length];
			xmlTextReader.ReadBinHex(array3, 0, length);
			xmlTextReader.Close();
			return array3;
		}
		// A stream element with no data child is an error.
		throw new PdfException(StringDecoder2.GetString(1581165620));
	}

	public static void WriteElement(IStreamObject obj, string key, XmlWriter writer)
	{
		// Views are checked in a fixed order (stream, map, list, name, number, text, flag) and
		// only the first non-null one is written; an object with none writes nothing.
		PdfStream pdfStream = obj.GetAbma();
		INamedValueMap map = obj.GetNamedValueMap();
		IMutableNodeList list = obj.GetSdl();
		INamedValue namedValue = obj.GetYuv();
		INumericValue number = obj.GetSm();
		ITextCursor text = obj.GetEpg();
		IFlagValue flag = obj.GetFwk();
		if (pdfStream != null)
		{
			writer.WriteStartElement(StringDecoder2.GetString(1581166071));
			if (key != null)
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165645), key);
			}
			writer.WriteAttributeString(StringDecoder2.GetString(1581165815), string.Empty);
			// The stream's dictionary entries are written as child elements before the data
			// element, so ReadElement meets them first.
			foreach (KeyValuePair<string, IStreamObject> item in pdfStream)
			{
				IStreamObject value = item.Value;
				string itemKey = item.Key;
				WriteElement(value, itemKey, writer);
			}
			writer.WriteStartElement(StringDecoder2.GetString(1581165573));
			// A null result means the data holds control or non-ASCII bytes and cannot be written
			// as text, so it is written as hex instead.
			Stream stream = EscapeMarkup(pdfStream.Source().GetReadStream());
			if (stream == null)
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165598), StringDecoder2.GetString(1581165706));
				writer.WriteAttributeString(StringDecoder2.GetString(1580711644), StringDecoder2.GetString(1581165724));
				// Hex form: the raw buffer is written in chunks of up to 40 bytes, each followed
				// by the same separator string written before the first chunk.
				Stream stream2 = pdfStream.Source().GetBuffer();
				writer.WriteString(StringDecoder2.GetString(1580706464));
				byte[] array = new byte[40];
				// The do-while runs at least once, so an empty buffer still writes one empty chunk
				// and its separator.
				do
				{
					int count = stream2.Read(array, 0, 40);
					writer.WriteBinHex(array, 0, count);
					writer.WriteString(StringDecoder2.GetString(1580706464));
				}
				while (stream2.Position < stream2.Length);
			}
			else
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165598), StringDecoder2.GetString(1581165587));
				writer.WriteAttributeString(StringDecoder2.GetString(1580711644), StringDecoder2.GetString(1581165600));
				StreamReader streamReader = new StreamReader(stream);
				writer.WriteString(StringDecoder2.GetString(1580706464));
				// WriteRaw is needed because EscapeMarkup has already replaced markup characters;
				// WriteString would escape them again, turning an ampersand into a double-escaped
				// entity.
				writer.WriteRaw(streamReader.ReadToEnd());
			}
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
		else if (map != null)
		{
			writer.WriteStartElement(StringDecoder2.GetString(1581166036));
			if (key != null)
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165645), key);
			}
			foreach (KeyValuePair<string, IStreamObject> item2 in map)
			{
				WriteElement(item2.Value, item2.Key, writer);
			}
			writer.WriteEndElement();
		}
		else if (list != null)
		{
			writer.WriteStartElement(StringDecoder2.GetString(1581165977));
			if (key != null)
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165645), key);
			}
			foreach (IStreamObject item3 in list)
			{
				// List items are written with no key, which is how ReadElement knows to append
				// them to a list.
				WriteElement(item3, null, writer);
			}
			writer.WriteEndElement();
		}
		else if (namedValue != null)
		{
			writer.WriteStartElement(StringDecoder2.GetString(1581166057));
			if (key != null)
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165645), key);
			}
			writer.WriteAttributeString(StringDecoder2.GetString(1581166011), namedValue.GetValue());
			writer.WriteEndElement();
		}
		else if (number != null)
		{
			// A value whose double and int parts agree, such as 5.0, uses the integer element
			// name; 2.5 uses the other name.
			if (number.DoubleValue() - number.IntValue() == 0.0)
			{
				writer.WriteStartElement(StringDecoder2.GetString(1581165985));
			}
			else
			{
				writer.WriteStartElement(StringDecoder2.GetString(1581165997));
			}
			if (key != null)
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165645), key);
			}
			writer.WriteAttributeString(StringDecoder2.GetString(1581166011), number.ToString());
			writer.WriteEndElement();
		}
		else if (text != null)
		{
			writer.WriteStartElement(StringDecoder2.GetString(1581165962));
			if (key != null)
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165645), key);
			}
			writer.WriteAttributeString(StringDecoder2.GetString(1580711644), StringDecoder2.GetString(1581165600));
			writer.WriteString(text.ReadLine());
			writer.WriteEndElement();
		}
		else if (flag != null)
		{
			writer.WriteStartElement(StringDecoder2.GetString(1581166050));
			if (key != null)
			{
				writer.WriteAttributeString(StringDecoder2.GetString(1581165645), key);
			}
			// Read back by bool.Parse, so the text must be the word true or false, in any letter
			// case.
			writer.WriteAttributeString(StringDecoder2.GetString(1581166011), ((IStreamObject)flag).ToString());
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Returns null at the first byte below 32 other than LF or CR, or of 128 or above. Only the
	/// angle brackets and the ampersand are replaced.
	/// </summary>
	private static Stream EscapeMarkup(Stream source)
	{
		MemoryStream memoryStream = new MemoryStream();
		// StreamWriter uses UTF-8 by default; since only bytes below 128 get through, the output
		// bytes match ASCII.
		StreamWriter streamWriter = new StreamWriter(memoryStream);
		// The source is rewound so the whole stream is checked whatever its current position,
		// which requires a seekable stream.
		source.Seek(0L, SeekOrigin.Begin);
		int num;
		while ((num = source.ReadByte()) != -1)
		{
			if ((num < 32 && num != 10 && num != 13) || num >= 128)
			{
				// On a rejected byte the partly written output is dropped, and the caller falls
				// back to hex.
				return null;
			}
			switch ((char)num)
			{
			case '<':
				streamWriter.Write(StringDecoder2.GetString(1580669155));
				break;
			case '>':
				streamWriter.Write(StringDecoder2.GetString(1580669172));
				break;
			case '&':
				streamWriter.Write("&amp;");
				break;
			default:
				streamWriter.Write((char)num);
				break;
			}
		}
		streamWriter.Flush();
		memoryStream.Seek(0L, SeekOrigin.Begin);
		return memoryStream;
	}
}
