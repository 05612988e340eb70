/*
 * Parses XMP extension-schema property descriptions and writes them back as XML, adding a category
 * and an optional value kind to the name, value type and description kept by the base field.
 * ParseProperties walks the matching children under a node's last child and hands each to
 * ParseProperty. ParseProperty gathers either the child elements or, when there are none, the
 * attributes, and lets ReadPropertyValues pick out the parts. GetXml emits the property's own
 * description element, while CreateFieldElements emits one element per field of the value kind set
 * through SetValueKind.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
	/// <summary>
	/// Provides features for pdfuaid:schemas property in XMP header
	/// </summary>
	public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
	{
		private readonly XmpPdfAExtensionCategoryType category;

		/// <summary>
		/// Stays null until SetValueKind is called, and while null CreateFieldElements returns an
		/// empty list.
		/// </summary>
		private XmpPdfAExtensionValueType valueKind;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.XmpPdfAExtensionProperty" /> class.
		/// </summary>
		/// <param name="name">Property name.</param>
		/// <param name="value">Property value.</param>
		/// <param name="valueType">Property value type.</param>
		/// <param name="category">Property category.</param>
		/// <param name="description">Property description.</param>
		public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description)
			: base(name, value, valueType, description)
		{
			this.category = category;
		}

		/// <summary>
		/// Gets property category.
		/// </summary>
		/// <value>
		/// A <see cref="T:DraneZo.XmpPdfAExtensionCategoryType" /> value.
		/// </value>
		public XmpPdfAExtensionCategoryType Category
		{
			get
			{
				return category;
			}
		}

		internal XmpPdfAExtensionValueType GetValueKind()
		{
			return valueKind;
		}

		internal void SetValueKind(XmpPdfAExtensionValueType value)
		{
			valueKind = value;
		}

		internal static List<XmpPdfAExtensionProperty> ParseProperties(XmlNode xmlNode)
		{
			List<XmpPdfAExtensionProperty> list = new List<XmpPdfAExtensionProperty>();
			// The node is replaced by its last child, so properties are read one level below that
			// child; with no child the result is null rather than an empty list.
			xmlNode = xmlNode.LastChild;
			if (xmlNode == null)
			{
				return null;
			}
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName == StringTable5.Lookup(-844686993))
				{
					XmpPdfAExtensionProperty item = ParseProperty(childNode);
					if (item != null)
					{
						list.Add(item);
					}
				}
			}
			return list;
		}

		internal static XmpPdfAExtensionProperty ParseProperty(XmlNode xmlNode)
		{
			string text = string.Empty;
			string text2 = string.Empty;
			List<XmlNode> list = new List<XmlNode>();
			// Child nodes take precedence: attributes are read only when the node has no children,
			// which covers properties written in attribute form.
			if (xmlNode.HasChildNodes)
			{
				foreach (XmlNode childNode in xmlNode.ChildNodes)
				{
					list.Add(childNode);
				}
			}
			else if (xmlNode.Attributes != null)
			{
				foreach (XmlAttribute attribute in xmlNode.Attributes)
				{
					list.Add(attribute);
				}
			}
			ReadPropertyValues(list, out text, out text2, out var category, out var description);
			// Parts not found stay empty, and the base constructors throw ArgumentNullException
			// for an empty name, value type or description; the value passed on is always empty.
			return new XmpPdfAExtensionProperty(text, string.Empty, text2, category, description);
		}

		private static void ReadPropertyValues(List<XmlNode> nodes, out string name, out string valueType, out XmpPdfAExtensionCategoryType category, out string description)
		{
			name = string.Empty;
			valueType = string.Empty;
			category = XmpPdfAExtensionCategoryType.Internal;
			description = string.Empty;
			// Later nodes with the same local name overwrite earlier ones, and nodes with any
			// other name are ignored.
			foreach (XmlNode item in nodes)
			{
				string localName = item.LocalName;
				if (localName == StringTable5.Lookup(-844749392))
				{
					name = item.InnerText;
				}
				else if (localName == StringTable5.Lookup(-845003906))
				{
					valueType = item.InnerText;
				}
				else if (localName == StringTable5.Lookup(-844420777))
				{
					// Only text equal to the looked-up internal marker keeps Internal; any other
					// text, including an empty string, gives External.
					category = ((item.InnerText != StringTable5.Lookup(-844420776)) ? XmpPdfAExtensionCategoryType.External : XmpPdfAExtensionCategoryType.Internal);
				}
				else if (localName == StringTable5.Lookup(-844710474))
				{
					description = item.InnerText;
				}
			}
		}

		public override List<XmlElement> GetXml(XmlDocument xmlDocument)
		{
			if (xmlDocument == null)
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844420759));
			}
			List<XmlElement> list = new List<XmlElement>();
			XmlElement xmlElement = xmlDocument.CreateElement(StringTable5.Lookup(-845085719), StringTable5.Lookup(-844225082));
			XmlAttribute xmlAttribute = xmlDocument.CreateAttribute(StringTable5.Lookup(-844421067), StringTable5.Lookup(-844225082));
			xmlAttribute.Value = StringTable5.Lookup(-844224748);
			xmlElement.Attributes.Append(xmlAttribute);
			XmlElement xmlElement2 = xmlDocument.CreateElement(StringTable5.Lookup(-844420738), StringTable5.Lookup(-844358142));
			xmlElement2.InnerText = base.Name;
			xmlElement.AppendChild(xmlElement2);
			XmlElement xmlElement3 = xmlDocument.CreateElement(StringTable5.Lookup(-844420842), StringTable5.Lookup(-844358142));
			xmlElement3.InnerText = base.ValueType;
			xmlElement.AppendChild(xmlElement3);
			XmlElement xmlElement4 = xmlDocument.CreateElement(StringTable5.Lookup(-844420823), StringTable5.Lookup(-844358142));
			// Internal is written as the same string that ReadPropertyValues tests for, so a
			// parsed category survives a round trip.
			xmlElement4.InnerText = ((category != XmpPdfAExtensionCategoryType.External) ? StringTable5.Lookup(-844420776) : StringTable5.Lookup(-844420659));
			xmlElement.AppendChild(xmlElement4);
			XmlElement xmlElement5 = xmlDocument.CreateElement(StringTable5.Lookup(-844420642), StringTable5.Lookup(-844358142));
			xmlElement5.InnerText = Description;
			xmlElement.AppendChild(xmlElement5);
			list.Add(xmlElement);
			return list;
		}

		internal List<XmlElement> CreateFieldElements(XmlDocument xmlDocument)
		{
			List<XmlElement> list = new List<XmlElement>();
			if (GetValueKind() == null)
			{
				return list;
			}
			foreach (XmpPdfAExtensionField field in GetValueKind().Fields)
			{
				// The qualified name joins the value kind's prefix, a looked-up separator and the
				// field name, and takes the value kind's namespace; the element's text is the
				// field's Value.
				XmlElement xmlElement = xmlDocument.CreateElement(GetValueKind().Prefix + StringTable5.Lookup(-844756051) + field.Name, GetValueKind().NamespaceUri);
				xmlElement.InnerText = field.Value;
				list.Add(xmlElement);
			}
			return list;
		}
	}
}
