using System.Xml;
using System.Collections.Generic;
using System;
namespace DraneZo
{
	/// <summary>
	/// Represents a property of the XMP PDF Extension.
	/// </summary>
	public sealed class XmpPdfAExtensionProperty : XmpPdfAExtensionField
	{
		readonly XmpPdfAExtensionCategoryType m_category;
		/// <summary>
		/// Kept separate from the inherited ValueType string. It stays null until SetValueKind is
		/// called.
		/// </summary>
		XmpPdfAExtensionValueType m_valueType;
		
		/// <summary>
		/// Initializes a new instance of the XmpPdfAExtensionProperty class.
		/// </summary>
		/// <param name="name">The name of the XMP PDF Extension property.</param>
		/// <param name="value">The value of the XMP PDF Extension property.</param>
		/// <param name="valueType">The type of the value of the XMP PDF Extension property.</param>
		/// <param name="category">The category of the XMP PDF Extension property.</param>
		/// <param name="description">The description of the XMP PDF Extension property.</param>
		public XmpPdfAExtensionProperty(string name, string value, string valueType, XmpPdfAExtensionCategoryType category, string description)
			: base(name, value, valueType, description)
		{
			m_category = category;
		}

		/// <summary>
		/// Gets the category of the XMP PDF Extension property.
		/// </summary>
		public XmpPdfAExtensionCategoryType Category
		{
			get { return m_category; }
		}

		/// <summary>
		/// Gets the value type of the XMP PDF Extension property.
		/// </summary>
		internal XmpPdfAExtensionValueType GetValueKind()
		{
			return m_valueType;
		}

		internal void SetValueKind(XmpPdfAExtensionValueType data)
		{
			m_valueType = data;
		}
		internal static List<XmpPdfAExtensionProperty> ReadProperties(XmlNode xmlNode)
		{
			var properties = new List<XmpPdfAExtensionProperty>();
			
			// As in ReadFields, only the last child is searched, and a node with no children gives
			// null.
			xmlNode = xmlNode.LastChild;
			if (xmlNode == null)
				return null;

			foreach (XmlNode node in xmlNode.ChildNodes)
			{
				if (node.LocalName == StringTable2.GetString2(-1499598190))
				{
					var field = ReadProperty(node);
					if (field != null)
						properties.Add(field);
				}
			}

			return properties;
		}

		internal static XmpPdfAExtensionProperty ReadProperty(XmlNode node)
		{
			string name = string.Empty;
			string value = string.Empty;
			// A property with no category entry reads back as Internal.
			XmpPdfAExtensionCategoryType category = XmpPdfAExtensionCategoryType.Internal;
			string description = string.Empty;

			var nodes = new List<XmlNode>();
			// Child elements take priority. Attributes are read only when the node has no
			// children, so the two forms are never mixed.
			if (node.HasChildNodes)
			{
				foreach (XmlNode child in node.ChildNodes)
					nodes.Add(child);
			}
			else if (node.Attributes != null)
			{
				foreach (XmlAttribute attribute in node.Attributes)
					nodes.Add(attribute);
			}

			ReadPropertyValues(nodes, ref name, ref value, ref category, ref description);

			// The parsed value type goes into the valueType parameter, and the property value is
			// always empty.
			return new XmpPdfAExtensionProperty(name, string.Empty, value, category, description);
		}

		static void ReadPropertyValues(List<XmlNode> nodes, ref string name, ref string valueType, ref XmpPdfAExtensionCategoryType category, ref string description)
		{
			foreach (XmlNode node in nodes)
			{
				var localName = node.LocalName;
				if (localName == StringTable2.GetString2(-1499673030))
					name = node.InnerText;
				else if (localName == StringTable2.GetString2(-1499944713))
					valueType = node.InnerText;
				else if (localName == StringTable2.GetString2(-1500405533))
					category = node.InnerText == "internal" ? XmpPdfAExtensionCategoryType.Internal : XmpPdfAExtensionCategoryType.External;
				else if (localName == StringTable2.GetString2(-1499703812))
					description = node.InnerText;
			}
		}

		/// <summary>
		/// Gets the XML representation of the XmpPdfAExtensionProperty.
		/// </summary>
		/// <param name="xmlDocument">The XmlDocument.</param>
		/// <returns>The list of XmlElements.</returns>
		public override List<XmlElement> GetXml(XmlDocument xmlDocument)
		{
			if (xmlDocument == null)
				throw new ArgumentNullException("xmlDocument");

			var items = new List<XmlElement>();
			var propertyListElement = xmlDocument.CreateElement(StringTable2.GetString2(-1499731653), StringTable2.GetString2(-1500188668));
			var descriptionAttribute = xmlDocument.CreateAttribute(StringTable2.GetString2(-1500405435), StringTable2.GetString2(-1500188668));
			descriptionAttribute.Value = string.Empty;//this is correct, not null
			propertyListElement.Attributes.Append(descriptionAttribute);

			var nameElement = xmlDocument.CreateElement(StringTable2.GetString2(-1500405574), StringTable2.GetString2(-1500064404));
			nameElement.InnerText = Name;
			propertyListElement.AppendChild(nameElement);

			var valueTypeElement = xmlDocument.CreateElement(StringTable2.GetString2(-1500405598), StringTable2.GetString2(-1500064404));
			valueTypeElement.InnerText = ValueType;
			propertyListElement.AppendChild(valueTypeElement);

			var categoryElement = xmlDocument.CreateElement(StringTable2.GetString2(-1500405695), StringTable2.GetString2(-1500064404));
			// Writes the same two strings ReadPropertyValues accepts, so the category survives a
			// write and read back.
			categoryElement.InnerText = m_category == XmpPdfAExtensionCategoryType.Internal ? "internal" : "external";
			propertyListElement.AppendChild(categoryElement);

			var descriptionElement = xmlDocument.CreateElement(StringTable2.GetString2(-1500405734), StringTable2.GetString2(-1500064404));
			descriptionElement.InnerText = Description;
			propertyListElement.AppendChild(descriptionElement);
			items.Add(propertyListElement);

			return items;
		}

		internal List<XmlElement> GetFieldElements(XmlDocument xmlDocument)
		{
			var items = new List<XmlElement>();

			// With no value kind set, the property contributes no field elements.
			if (GetValueKind() == null)
				return items;

			var namespaceUri = GetValueKind().NamespaceUri;
			var prefix = GetValueKind().Prefix;
			var fields = GetValueKind().Fields;
			foreach (XmpPdfAExtensionField field in fields)
			{
				// The element name is the value kind's prefix plus the field name, for example
				// "ex" and "Amount" give "ex:Amount", in the value kind's namespace.
				var propertyListElement = xmlDocument.CreateElement(prefix + ":" + field.Name, namespaceUri);
				propertyListElement.InnerText = field.Value;
				items.Add(propertyListElement);
			}

			return items;
		}
	}
}
