using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Represents an extension field defined in an extension schema in XMP Header.
	/// </summary>
	public class XmpPdfAExtensionField : XmpPdfAExtensionObject
	{
		private readonly string name;

		private readonly string valueType;

		/// <summary>
		/// Initializes a new instance of the <see cref="~DraneZo.XmpPdfAExtensionField" /> class.
		/// </summary>
		/// <param name="name">Field name.</param>
		/// <param name="value">Field value</param>
		/// <param name="valueType">Field type.</param>
		/// <param name="description">Field description.</param>
		public XmpPdfAExtensionField(string name, string value, string valueType, string description)
			: base(value, description)
		{
			// Null and empty are both rejected. The base constructor runs first and has already
			// checked the description and the value.
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844421098));
			}
			if (string.IsNullOrEmpty(valueType))
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844421093));
			}
			this.name = name;
			this.valueType = valueType;
		}

		/// <summary>
		/// Gets field name.
		/// </summary>
		/// <value>
		/// A <see cref="T:System.String" />
		/// </value>
		public string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Gets field value type.
		/// </summary>
		/// <value>
		/// A <see cref="T:System.String" />
		/// </value>
		public string ValueType
		{
			get
			{
				return valueType;
			}
		}

		/// <summary>
		/// Gets extension field XMP element.
		/// </summary>
		/// <param name="xmlDocument">An <see cref="T:System.Xml.XmlDocument" /> that identifies XMP document.</param>
		/// <returns>A <see cref="T:System.Collections.Generic.List`1" /> with <see cref="T:System.Xml.XmlElement" /> representation of XMP elements.</returns>
		/// <exception cref="T:System.ArgumentNullException">An exception occure if <paramref name="xmlDocument" /> is null.</exception>
		public override List<XmlElement> GetXml(XmlDocument xmlDocument)
		{
			if (xmlDocument == null)
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844421088));
			}
			List<XmlElement> list = new List<XmlElement>();
			// The result is always a single-element list; the list type comes from the abstract
			// GetXml shared with other extension objects. The outer element gets three children,
			// in order: name, value type, description.
			XmlElement xmlElement = xmlDocument.CreateElement(StringTable5.Lookup(-845085719), StringTable5.Lookup(-844225082));
			XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable5.Lookup(-844421067), StringTable5.Lookup(-844225082));
			xmlAttribute.InnerText = StringTable5.Lookup(-844224748);
			xmlElement.Attributes.Append(xmlAttribute);
			XmlElement xmlElement2 = xmlDocument.CreateElement(StringTable5.Lookup(-844420927), StringTable5.Lookup(-844420900));
			xmlElement2.InnerText = name;
			xmlElement.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement(StringTable5.Lookup(-844420989), StringTable5.Lookup(-844420900));
			xmlElement3.InnerText = valueType;
			xmlElement.AppendChild(xmlElement3);
			XmlElement xmlElement4 = xmlDocument.CreateElement(StringTable5.Lookup(-844420967), StringTable5.Lookup(-844420900));
			// Never empty here, because the base constructor rejects an empty description.
			xmlElement4.InnerText = Description;
			xmlElement.AppendChild(xmlElement4);
			list.Add(xmlElement);
			return list;
		}

		internal static List<XmpPdfAExtensionField> ParseFields(XmlNode xmlNode)
		{
			List<XmpPdfAExtensionField> list = new List<XmpPdfAExtensionField>();
			// Items are read from the last child, not from the node itself. This returns null when
			// there is no child, but an empty list when that child holds no matching items.
			xmlNode = xmlNode.LastChild;
			if (xmlNode == null)
			{
				return null;
			}
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName == StringTable5.Lookup(-844686993))
				{
					XmpPdfAExtensionField item = ParseField(childNode);
					if (item != null)
					{
						list.Add(item);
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
			// Children are read in order and the loop stops at the first unrecognised local name,
			// so later children are ignored. A missing name, type or description stays empty and
			// makes the constructor throw ArgumentNullException.
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName == StringTable5.Lookup(-844749392))
				{
					text = childNode.InnerText;
					continue;
				}
				if (childNode.LocalName == StringTable5.Lookup(-845003906))
				{
					text2 = childNode.InnerText;
					continue;
				}
				if (childNode.LocalName != StringTable5.Lookup(-844710474))
				{
					break;
				}
				text3 = childNode.InnerText;
			}
			// Value is always empty after parsing; only the name, type and description are read.
			return new XmpPdfAExtensionField(text, string.Empty, text2, text3);
		}
	}
}
