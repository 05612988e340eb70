/*
 * Writes a document's annotations or form data to a caller's stream as indented UTF-8 XML.
 * WriteAnnotations emits a root with fixed attributes, optional file and id elements, then the
 * annotations of the chosen page range, each writing itself. WriteFormData takes one of two
 * routes: XFA forms walk the template through WriteXfaFields and look values up by path, while
 * other forms recurse through WriteFields. WriteXmlNodes and HasElementChildren turn a plain XML
 * tree into the same nested name and value elements.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;

internal sealed class XfdfWriter
{
	private static bool HasElementChildren(XmlNode node)
	{
		// True as soon as any child is an element; a node whose children are only text or other
		// non-element nodes counts as a leaf.
		if (node.HasChildNodes)
		{
			IEnumerator enumerator = node.ChildNodes.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					if (((XmlNode)enumerator.Current).NodeType == XmlNodeType.Element)
					{
						return true;
					}
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		return false;
	}

	private static string GetFieldValue(Field field)
	{
		string text = field.Value;
		// A checkbox ignores Value and maps Checked to one of two fixed strings; a null value
		// becomes empty, so WriteString always gets text.
		if (field is CheckboxField)
		{
			text = ((field as CheckboxField).Checked ? StringTable5.Lookup(-844176846) : StringTable5.Lookup(-844176903));
		}
		if (text == null)
		{
			text = string.Empty;
		}
		return text;
	}

	private static void WriteFields(ICollection<WidgetAnnotation> fields, XmlTextWriter writer)
	{
		// Each field becomes one element named by its PartialName. A group is itself a collection
		// of its children and recurses, a leaf gets a value element, and buttons are skipped.
		foreach (Field field in fields)
		{
			if (field is ButtonField)
			{
				continue;
			}
			writer.WriteStartElement(StringTable5.Lookup(-844176840));
			writer.WriteAttributeString(StringTable5.Lookup(-844749392), field.PartialName);
			if (field.IsGroup)
			{
				XfdfWriter.WriteFields(field, writer);
			}
			else
			{
				writer.WriteStartElement(StringTable5.Lookup(-844755475));
				writer.WriteString(XfdfWriter.GetFieldValue(field));
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}

	private static void WriteXfaFields(XmlNodeList nodes, XmlTextWriter writer, string parentPath, Document document)
	{
		foreach (XmlNode xmlNode in nodes)
		{
			if (xmlNode.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			// Only these two node kinds produce output; any other element is passed through, and
			// its children are searched under the same parent path.
			if (xmlNode.Name == StringTable5.Lookup(-844176840) || xmlNode.Name == StringTable5.Lookup(-844176692))
			{
				int index = 0;
				string value = null;
				string text = null;
				string path = parentPath;
				if (xmlNode.Attributes != null)
				{
					if (xmlNode.Attributes[StringTable5.Lookup(-844749392)] != null)
					{
						value = xmlNode.Attributes[StringTable5.Lookup(-844749392)].Value;
					}
				}
				// Repeated instances are probed by index. Index 0 is always written, and index 1
				// onward only if the node has a name and the XFA form has the indexed path. The
				// loop stops at the first missing index or after index 999.
				do
				{
					// The index is formatted together with the name, then joined to the parent
					// path with a separator, or used alone at top level.
					if (value != null)
					{
						text = string.Format(StringTable5.Lookup(-844176674), value, index);
						path = ((parentPath == string.Empty || parentPath == null) ? text : (parentPath + StringTable5.Lookup(-844757322) + text));
					}
					if (index > 0 && (value == null || !document.Form.XFA.HasField(path)))
					{
						break;
					}
					// An unnamed node writes no wrapper, so its content lands directly in the
					// enclosing element under the parent path.
					if (value != null)
					{
						writer.WriteStartElement(StringTable5.Lookup(-844176840));
						writer.WriteAttributeString(StringTable5.Lookup(-844749392), text);
					}
					if (xmlNode.Name == StringTable5.Lookup(-844176692))
					{
						if (value != null)
						{
							writer.WriteStartElement(StringTable5.Lookup(-844176657));
						}
						XfdfWriter.WriteXfaFields(xmlNode.ChildNodes, writer, path, document);
						if (value != null)
						{
							writer.WriteEndElement();
						}
					}
					else if (xmlNode.Name == StringTable5.Lookup(-844176840))
					{
						string text2 = document.Form.XFA[path];
						// A missing or empty value writes no value element, though the named
						// wrapper is still written.
						if (text2 != string.Empty && text2 != null)
						{
							writer.WriteStartElement(StringTable5.Lookup(-844755475));
							writer.WriteString(text2);
							writer.WriteEndElement();
						}
					}
					if (value != null)
					{
						writer.WriteEndElement();
					}
					index++;
				}
				while (index < 1000);
			}
			else
			{
				XfdfWriter.WriteXfaFields(xmlNode.ChildNodes, writer, parentPath, document);
			}
		}
	}

	private static void WriteXmlNodes(XmlNodeList nodes, XmlTextWriter writer)
	{
		// Counts occurrences per element name among these siblings only, and each recursion gets a
		// new dictionary; siblings a, b, a get indices 0, 0 and 1.
		Dictionary<string, int> dictionary = new Dictionary<string, int>();
		foreach (XmlNode xmlNode in nodes)
		{
			if (xmlNode.NodeType != XmlNodeType.Element)
			{
				continue;
			}
			writer.WriteStartElement(StringTable5.Lookup(-844176840));
			int num = 0;
			if (dictionary.ContainsKey(xmlNode.Name))
			{
				num = dictionary[xmlNode.Name];
			}
			writer.WriteAttributeString(StringTable5.Lookup(-844749392), string.Format(StringTable5.Lookup(-844176674), xmlNode.Name, num));
			num++;
			dictionary[xmlNode.Name] = num;
			if (XfdfWriter.HasElementChildren(xmlNode))
			{
				writer.WriteStartElement(StringTable5.Lookup(-844176657));
				XfdfWriter.WriteXmlNodes(xmlNode.ChildNodes, writer);
				writer.WriteEndElement();
			}
			else
			{
				// A leaf's value is its first child's InnerText, or empty when it has no children.
				string text = string.Empty;
				if (xmlNode.FirstChild != null)
				{
					text = xmlNode.FirstChild.InnerText;
				}
				writer.WriteStartElement(StringTable5.Lookup(-844755475));
				writer.WriteString(text);
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}
	}

	public static void WriteAnnotations(Stream stream, Document document, int start = 1, int end = int.MaxValue)
	{
		// Both arguments are checked before anything is written to the stream.
		if (stream == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844176654));
		}
		if (document == null)
		{
			throw new ArgumentNullException(StringTable5.Lookup(-844176761));
		}
		XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8);
		xmlTextWriter.Formatting = Formatting.Indented;
		xmlTextWriter.WriteStartDocument();
		xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844176795));
		xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844732482), StringTable5.Lookup(-844176790));
		xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844730255), StringTable5.Lookup(-844736011));
		if (document.FileName != null)
		{
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844883826));
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844710528), document.FileName);
			xmlTextWriter.WriteEndElement();
		}
		if (document.Id != null)
		{
			xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844176756));
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844176750), document.Id.Original);
			xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844731701), document.Id.Modified);
			xmlTextWriter.WriteEndElement();
		}
		xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844176733));
		foreach (Page page in document.Pages)
		{
			// Only pages start to end are written; by default that is every page.
			if (page.Number < start || page.Number > end)
			{
				continue;
			}
			using (IEnumerator<Annotation> enumerator = page.Annotations.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Annotation annotation = enumerator.Current;
					// Popup annotations are skipped; every other annotation writes its own XML
					// through writeAttributes.
					if (!(annotation is PopupAnnotation))
					{
						annotation.writeAttributes(xmlTextWriter);
					}
				}
			}
		}
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndDocument();
		// The writer is flushed but not closed, so the caller's stream stays open.
		xmlTextWriter.Flush();
	}

	public static void WriteFormData(Stream stream, Document document)
	{
		XmlTextWriter xmlTextWriter = new XmlTextWriter(stream, Encoding.UTF8);
		xmlTextWriter.Formatting = Formatting.Indented;
		xmlTextWriter.WriteStartDocument();
		xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844176795));
		xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844732482), StringTable5.Lookup(-844176790));
		xmlTextWriter.WriteAttributeString(StringTable5.Lookup(-844730255), StringTable5.Lookup(-844736011));
		xmlTextWriter.WriteStartElement(StringTable5.Lookup(-844176657));
		// XFA forms are driven by the template tree, starting from an empty path.
		if (document.Form.HasXfa)
		{
			if (document.Form.XfaForm.Datasets != null)
			{
				document.Form.XfaForm.Datasets.SelectSingleNode(StringTable5.Lookup(-844176714), document.Form.XfaForm.NamespaceManager);
			}
			XfdfWriter.WriteXfaFields(document.Form.XFA.Template.ChildNodes, xmlTextWriter, string.Empty, document);
		}
		else
		{
			XfdfWriter.WriteFields(document.Form, xmlTextWriter);
		}
		xmlTextWriter.WriteEndElement();
		xmlTextWriter.WriteEndDocument();
		xmlTextWriter.Flush();
	}
}
