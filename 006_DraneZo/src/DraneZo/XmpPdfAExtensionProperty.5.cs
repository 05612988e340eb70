/*
 * Adds to an extension field a category (Internal or External) and an optional value-type
 * descriptor whose fields can be written as separate elements. ParseProperties walks the last
 * child of a node and passes each matching item to ParseProperty. ParseProperty collects the
 * item's child nodes, or its attributes when it has no children, and ReadPropertyValues takes
 * name, value type, category and description from them. GetXml writes the property's own
 * description, and GetFieldsXml writes one element for each field of the attached value type.
 * Parsed properties always carry an empty value.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
	public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
	{
		/// <summary>
		/// Name, value type and description are checked by the base classes; the category is stored
		/// unchecked.
		/// </summary>
		public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description) : base(name, value, valueType, description)
		{
			this.category = category;
		}

		public XmpPdfAExtensionCategoryType Category
		{
			get
			{
				return this.category;
			}
		}

		internal XmpPdfAExtensionValueType GetValueKind()
		{
			return this.valueKind;
		}

		/// <summary>
		/// valueKind is null until this is called, and until then GetFieldsXml returns an empty
		/// list.
		/// </summary>
		internal void SetValueKind(XmpPdfAExtensionValueType value)
		{
			this.valueKind = value;
		}

		internal static List<XmpPdfAExtensionProperty> ParseProperties(XmlNode xmlNode)
		{
			List<XmpPdfAExtensionProperty> list = new List<XmpPdfAExtensionProperty>();
			// The same rule as ParseFields applies: null when there is no last child, and an empty
			// list when no child matches.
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
					XmpPdfAExtensionProperty xmpPdfAExtensionProperty = XmpPdfAExtensionProperty.ParseProperty(xmlNode2);
					if (xmpPdfAExtensionProperty != null)
					{
						list.Add(xmpPdfAExtensionProperty);
					}
				}
			}
			return list;
		}

		internal static XmpPdfAExtensionProperty ParseProperty(XmlNode xmlNode)
		{
			string text = string.Empty;
			string text2 = string.Empty;
			XmpPdfAExtensionCategoryType xmpPdfAExtensionCategoryType = XmpPdfAExtensionCategoryType.Internal;
			string text3 = string.Empty;
			List<XmlNode> list = new List<XmlNode>();
			// Child nodes take priority and attributes are used only when there are none, so an
			// element with both is read only from its children.
			if (xmlNode.HasChildNodes)
			{
				foreach (object obj in xmlNode.ChildNodes)
				{
					XmlNode item = (XmlNode)obj;
					list.Add(item);
				}
			}
			else if (xmlNode.Attributes != null)
			{
				foreach (object obj2 in xmlNode.Attributes)
				{
					XmlNode item2 = (XmlNode)obj2;
					list.Add(item2);
				}
			}
			// Defaults are empty strings and the Internal category. A missing name, value type or
			// description makes the constructor throw ArgumentNullException.
			XmpPdfAExtensionProperty.ReadPropertyValues(list, ref text, ref text2, ref xmpPdfAExtensionCategoryType, ref text3);
			return new XmpPdfAExtensionProperty(text, string.Empty, text2, xmpPdfAExtensionCategoryType, text3);
		}

		private static void ReadPropertyValues(List<XmlNode> nodes, ref string name, ref string valueType, ref XmpPdfAExtensionCategoryType category, ref string description)
		{
			foreach (XmlNode item in nodes)
			{
				XmlNode item2 = item;
				string localName = item2.LocalName;
				string text = localName;
				// Unlike ParseField, unknown names are skipped instead of ending the scan, and a
				// repeated name overwrites the earlier value.
				if (text != null)
				{
					if (text == StringTable.bcuv(516009713))
					{
						name = item2.InnerText;
						continue;
					}
					if (text == StringTable.bcuv(516278686))
					{
						valueType = item2.InnerText;
						continue;
					}
					if (text == StringTable.bcuv(516727128))
					{
						// Only one exact string maps to Internal. Any other text, including empty
						// text, gives External.
						category = ((item2.InnerText != StringTable.bcuv(516727209)) ? XmpPdfAExtensionCategoryType.External : XmpPdfAExtensionCategoryType.Internal);
						continue;
					}
					if (text == StringTable.bcuv(515978999))
					{
						description = item2.InnerText;
						continue;
					}
					continue;
				}
			}
		}

		public override List<XmlElement> GetXml(XmlDocument xmlDocument)
		{
			if (xmlDocument == null)
			{
				throw new ArgumentNullException(StringTable.bcuv(516727226));
			}
			List<XmlElement> list = new List<XmlElement>();
			XmlElement xmlElement = xmlDocument.CreateElement(StringTable.bcuv(516327809), StringTable.bcuv(516526277));
			XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable.bcuv(516727494), StringTable.bcuv(516526277));
			xmlAttribute.Value = StringTable.bcuv(516533907);
			xmlElement.Attributes.Append(xmlAttribute);
			// These children use a different namespace URI from the one GetXml in the base field
			// uses.
			XmlElement xmlElement2 = xmlDocument.CreateElement(StringTable.bcuv(516727183), StringTable.bcuv(516658821));
			xmlElement2.InnerText = this.Name;
			xmlElement.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement(StringTable.bcuv(516727271), StringTable.bcuv(516658821));
			xmlElement3.InnerText = this.ValueType;
			xmlElement.AppendChild(xmlElement3);
			XmlElement xmlElement4 = xmlDocument.CreateElement(StringTable.bcuv(516727290), StringTable.bcuv(516658821));
			// Internal is written with the exact string that parsing maps back to Internal.
			// External is written with a different string, which parsing reads as External, so
			// both categories survive a write and read.
			xmlElement4.InnerText = ((this.category == XmpPdfAExtensionCategoryType.External) ? StringTable.bcuv(516727262) : StringTable.bcuv(516727209));
			xmlElement.AppendChild(xmlElement4);
			XmlElement xmlElement5 = xmlDocument.CreateElement(StringTable.bcuv(516726831), StringTable.bcuv(516658821));
			xmlElement5.InnerText = this.Description;
			xmlElement.AppendChild(xmlElement5);
			list.Add(xmlElement);
			return list;
		}

		internal List<XmlElement> GetFieldsXml(XmlDocument xmlDocument)
		{
			List<XmlElement> list = new List<XmlElement>();
			if (this.GetValueKind() == null)
			{
				return list;
			}
			foreach (XmpPdfAExtensionField xmpPdfAExtensionField in this.GetValueKind().Fields)
			{
				// The element name is the value type's prefix, a separator string from StringTable
				// and the field name, in the value type's namespace. Its text is the field's
				// Value, which is empty for parsed fields.
				XmlElement xmlElement = xmlDocument.CreateElement(this.GetValueKind().Prefix + StringTable.bcuv(515997934) + xmpPdfAExtensionField.Name, this.GetValueKind().NamespaceUri);
				xmlElement.InnerText = xmpPdfAExtensionField.Value;
				list.Add(xmlElement);
			}
			return list;
		}

		private readonly XmpPdfAExtensionCategoryType category;

		private XmpPdfAExtensionValueType valueKind;
	}
}
