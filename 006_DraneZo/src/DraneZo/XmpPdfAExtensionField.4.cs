using System.Xml;
using System.Collections.Generic;
using System;
namespace DraneZo
{
	/// <summary>
	/// Represents a field of the XMP PDF Extension.
	/// </summary>
	public class XmpPdfAExtensionField : XmpPdfAExtensionObject
	{
		readonly string m_name;
		readonly string m_valueType;
		/// <summary>
		/// Initializes a new instance of the <see cref="XmpPdfAExtensionField"/> class.
		/// </summary>
		/// <param name="name">The name of the field.</param>
		/// <param name="value">The value of the field.</param>
		/// <param name="valueType">The value type of the field.</param>
		/// <param name="description">The description of the field.</param>
		public XmpPdfAExtensionField(string name, string value, string valueType, string description)
			: base(value, description)
		{
			// The base constructor runs first, so a bad description or null value is reported
			// before a bad name or value type.
			if (string.IsNullOrEmpty(name))
				throw new ArgumentNullException("name");

			if (string.IsNullOrEmpty(valueType))
				throw new ArgumentNullException("valueType");

			m_name = name;
			m_valueType = valueType;
		}

		/// <summary>
		/// Gets the name of the field.
		/// </summary>
		public string Name
		{
			get { return m_name; }
		}

		/// <summary>
		/// Gets the value type of the field.
		/// </summary>
		public string ValueType
		{
			get { return m_valueType; }
		}

		/// <summary>
		/// Gets the XML representation of the XmpPdfAExtensionField.
		/// </summary>
		/// <param name="xmlDocument">The XmlDocument.</param>
		/// <returns>The list of XmlElements.</returns>
		public override List<XmlElement> GetXml(XmlDocument xmlDocument)
		{
			if (xmlDocument == null)
				throw new ArgumentNullException("xmlDocument");

			// One field always becomes one list item, a single element holding the name, value
			// type and description children in that order.
			var items = new List<XmlElement>();
			var propertyListElement = xmlDocument.CreateElement(StringTable2.GetString2(-1499731653), StringTable2.GetString2(-1500188668));
			var descriptionAttribute = xmlDocument.CreateAttribute(StringTable2.GetString2(-1500405435), StringTable2.GetString2(-1500188668));
			descriptionAttribute.InnerText = string.Empty;//this is correct, not null
			propertyListElement.Attributes.Append(descriptionAttribute);

			var nameElement = xmlDocument.CreateElement(StringTable2.GetString2(-1500405399), StringTable2.GetString2(-1500405476));
			nameElement.InnerText = m_name;
			propertyListElement.AppendChild(nameElement);

			var valueTypeElement = xmlDocument.CreateElement(StringTable2.GetString2(-1500405449), StringTable2.GetString2(-1500405476));
			valueTypeElement.InnerText = m_valueType;
			propertyListElement.AppendChild(valueTypeElement);

			var descriptionElement = xmlDocument.CreateElement(StringTable2.GetString2(-1500405551), StringTable2.GetString2(-1500405476));
			descriptionElement.InnerText = Description;
			propertyListElement.AppendChild(descriptionElement);

			items.Add(propertyListElement);

			return items;
		}

		internal static List<XmpPdfAExtensionField> ReadFields(XmlNode xmlNode)
		{
			var fields = new List<XmpPdfAExtensionField>();
			
			// Only the field's last child node is searched. If there is no child, the result is
			// null, not an empty list.
			xmlNode = xmlNode.LastChild;
			if (xmlNode == null)
				return null;

			foreach (XmlNode node in xmlNode.ChildNodes)
			{
				// Only children with this local name become fields; all other nodes are skipped.
				if (node.LocalName == StringTable2.GetString2(-1499598190))
				{
					var field = ReadField(node);
					if (field != null)
						fields.Add(field);
				}
			}

			return fields;
		}

		/// <summary>
		/// Never returns null. If the name, type or description text is missing or empty, the
		/// constructor throws ArgumentNullException.
		/// </summary>
		internal static XmpPdfAExtensionField ReadField(XmlNode node)
		{
			string name = string.Empty;
			string value = string.Empty;
			string description = string.Empty;

			foreach (XmlNode propertyNode in node.ChildNodes)
			{
				// The scan stops at the first child with an unrecognised local name, so elements
				// after it are never read.
				if (propertyNode.LocalName == StringTable2.GetString2(-1499673030))
					name = propertyNode.InnerText;
				else if (propertyNode.LocalName == StringTable2.GetString2(-1499944713))
					value = propertyNode.InnerText;
				else if (propertyNode.LocalName == StringTable2.GetString2(-1499703812))
					description = propertyNode.InnerText;
				else
					break;
			}

			// The text collected in value becomes the value type, and the field's value is always
			// empty.
			return new XmpPdfAExtensionField(name, string.Empty, value, description);
		}
	}
}
