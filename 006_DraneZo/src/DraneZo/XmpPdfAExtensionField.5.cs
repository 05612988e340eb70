/*
 * An extension field that holds a name, a value-type string and, from its base class, a
 * description and a value. GetXml writes it as one wrapper element with an attribute and three
 * children (name, value type, description). ParseFields and ParseField read that shape back.
 * Parsed fields always get an empty value, because only name, type and description are read from
 * the XML.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
	public class XmpPdfAExtensionField : XmpPdfAExtensionObject
	{
		/// <summary>
		/// Name and valueType must be non-empty, and the base class also needs a non-empty
		/// description and a non-null value. An empty string throws ArgumentNullException too, not
		/// ArgumentException.
		/// </summary>
		public XmpPdfAExtensionField(string name, string value, string valueType, string description) : base(value, description)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(StringTable.bcuv(516727527));
			}
			if (string.IsNullOrEmpty(valueType))
			{
				throw new ArgumentNullException(StringTable.bcuv(516727532));
			}
			this.name = name;
			this.valueType = valueType;
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}

		public string ValueType
		{
			get
			{
				return this.valueType;
			}
		}

		public override List<XmlElement> GetXml(XmlDocument xmlDocument)
		{
			if (xmlDocument == null)
			{
				throw new ArgumentNullException(StringTable.bcuv(516727537));
			}
			List<XmlElement> list = new List<XmlElement>();
			XmlElement xmlElement = xmlDocument.CreateElement(StringTable.bcuv(516327809), StringTable.bcuv(516526277));
			XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable.bcuv(516727494), StringTable.bcuv(516526277));
			xmlAttribute.InnerText = StringTable.bcuv(516533907);
			xmlElement.Attributes.Append(xmlAttribute);
			// The child elements use a namespace URI that differs from the wrapper element's.
			XmlElement xmlElement2 = xmlDocument.CreateElement(StringTable.bcuv(516727506), StringTable.bcuv(516727085));
			xmlElement2.InnerText = this.name;
			xmlElement.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement(StringTable.bcuv(516727060), StringTable.bcuv(516727085));
			xmlElement3.InnerText = this.valueType;
			xmlElement.AppendChild(xmlElement3);
			XmlElement xmlElement4 = xmlDocument.CreateElement(StringTable.bcuv(516727146), StringTable.bcuv(516727085));
			xmlElement4.InnerText = this.Description;
			xmlElement.AppendChild(xmlElement4);
			list.Add(xmlElement);
			return list;
		}

		internal static List<XmpPdfAExtensionField> ParseFields(XmlNode xmlNode)
		{
			List<XmpPdfAExtensionField> list = new List<XmpPdfAExtensionField>();
			// Moves to the last child of the given node and scans its children. If there is no
			// last child the result is null; if nothing matches, it is an empty list.
			xmlNode = xmlNode.LastChild;
			if (xmlNode == null)
			{
				return null;
			}
			foreach (object obj in xmlNode.ChildNodes)
			{
				XmlNode xmlNode2 = (XmlNode)obj;
				if (xmlNode2.LocalName == StringTable.bcuv(515937233))
				{
					XmpPdfAExtensionField xmpPdfAExtensionField = XmpPdfAExtensionField.ParseField(xmlNode2);
					if (xmpPdfAExtensionField != null)
					{
						list.Add(xmpPdfAExtensionField);
					}
				}
			}
			return list;
		}

		internal static XmpPdfAExtensionField ParseField(XmlNode xmlNode)
		{
			string text = string.Empty;
			string text2 = string.Empty;
			string text3 = string.Empty;
			// Reads three known child names, and the first unknown child ends the scan. For
			// example, children name, X, description leave the description empty, so the
			// constructor throws.
			foreach (object obj in xmlNode.ChildNodes)
			{
				XmlNode xmlNode2 = (XmlNode)obj;
				if (xmlNode2.LocalName == StringTable.bcuv(516009713))
				{
					text = xmlNode2.InnerText;
				}
				else if (xmlNode2.LocalName == StringTable.bcuv(516278686))
				{
					text2 = xmlNode2.InnerText;
				}
				else
				{
					if (xmlNode2.LocalName != StringTable.bcuv(515978999))
					{
						break;
					}
					text3 = xmlNode2.InnerText;
				}
			}
			// An empty value is accepted, because the base class rejects only null.
			return new XmpPdfAExtensionField(text, string.Empty, text2, text3);
		}

		private readonly string name;

		private readonly string valueType;
	}
}
