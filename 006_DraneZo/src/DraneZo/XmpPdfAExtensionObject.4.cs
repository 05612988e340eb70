using System.Collections.Generic;
using System.Xml;
using System;
namespace DraneZo
{
	/// <summary>
	/// Represents an object of the XMP PDF Extension.
	/// </summary>
	public abstract class XmpPdfAExtensionObject
	{
		readonly string m_description;
		string m_value;
		/// <summary>
		/// Initializes a new instance of the <see cref="XmpPdfAExtensionObject" /> class.
		/// </summary>
		/// <param name="value">The value of the object.</param>
		/// <param name="description">The description of the object.</param>
		protected XmpPdfAExtensionObject(string value, string description)
		{
			// The description must be non-empty, but the value only has to be non-null, so an
			// empty value is allowed.
			if (string.IsNullOrEmpty(description))
				throw new ArgumentNullException("description");

			if (value == null)
				throw new ArgumentNullException("value");
			
			m_description = description;
			m_value = value;
		}

		/// <summary>
		/// Get the description for the XMP PDF Extension object.
		/// </summary>
		public string Description
		{
			get { return m_description; }
		}

		/// <summary>
		/// Get or set the value of the XMP PDF Extension object.
		/// </summary>
		public string Value
		{
			get { return m_value; }
			// Only the value can change after construction; the description is readonly.
			set { m_value = value; }
		}

		/// <summary>
		/// Get the XML representation of the XmpPdfAExtensionObject.
		/// </summary>
		/// <param name="xmlDocument">The XmlDocument.</param>
		/// <returns>The list of XmlElements.</returns>
		public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);
	}
}
