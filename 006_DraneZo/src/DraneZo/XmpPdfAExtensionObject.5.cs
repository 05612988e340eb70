/*
 * Abstract base for extension items. It holds a required description and a value, and subclasses
 * supply the XML through GetXml.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
	public abstract class XmpPdfAExtensionObject
	{
		protected XmpPdfAExtensionObject(string value, string description)
		{
			// The description must be non-empty, while the value may be empty and only null is
			// rejected. The description is checked first, so it wins when both are invalid.
			if (string.IsNullOrEmpty(description))
			{
				throw new ArgumentNullException(StringTable.bcuv(516727118));
			}
			if (value == null)
			{
				throw new ArgumentNullException(StringTable.bcuv(516727123));
			}
			this.description = description;
			this.value = value;
		}

		public string Description
		{
			get
			{
				return this.description;
			}
		}

		public string Value
		{
			get
			{
				return this.value;
			}
			set
			{
				this.value = value;
			}
		}

		public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);

		private readonly string description;

		private string value;
	}
}
