/*
 * Holds the description and mutable value shared by XMP extension schema objects, leaving XML
 * building to each subclass's GetXml. The constructor throws ArgumentNullException for a null or
 * empty description or a null value, but accepts an empty value.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo
{
    /// <exclude />
    public abstract class XmpPdfAExtensionObject
	{
		private readonly string description;

		private string value;

		public abstract List<XmlElement> GetXml(XmlDocument xmlDocument);

		protected XmpPdfAExtensionObject(string value, string description)
		{
			if (string.IsNullOrEmpty(description))
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844420931));
			}
			if (value == null)
			{
				throw new ArgumentNullException(StringTable5.Lookup(-844420798));
			}
			this.description = description;
			this.value = value;
		}

		/// <exclude />
		public string Description
		{
			get
			{
				return description;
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
	}
}
