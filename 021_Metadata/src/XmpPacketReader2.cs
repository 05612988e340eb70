using System;
using System.Globalization;
using System.IO;
using System.Xml;
using GalnoRas.Metadata.Exceptions;


internal sealed class XmpPacketReader2 : IProcessingInstructionMatcher
{
	/// <summary>
	/// Gets the pseudo attribute value.
	/// </summary>
	/// <param name="pi">The processing instruction.</param>
	/// <param name="attribute">The attribute name.</param>
	/// <param name="value">The value return.</param>
	/// <returns><b>true</b> if attribute was found and returned, otherwise <b>false</b>.</returns>
	public Boolean Matches(XmlProcessingInstruction pi, String attribute, out String value)
	{
		// OwnerDocument is required because the wrapped data is parsed through that document's
		// ReadNode.
		if (pi == null)
		{
			throw new ArgumentNullException(StringTable.GetTagName(-510147341));
		}

		if (pi.OwnerDocument == null)
		{
			throw new ArgumentException(StringTable.GetTagName(-510147336));
		}

		if (string.IsNullOrEmpty(attribute))
		{
			throw new ArgumentNullException(StringTable.GetTagName(-510147372));
		}

		value = null;
		try
		{
			XmlElement element = null;
			// The instruction data is wrapped in element markup so that its pseudo-attributes
			// parse as ordinary XML attributes.
			using (var reader = XmlReader.Create(new StringReader(StringTable.GetTagName(-510147423) + pi.Data + StringTable.GetTagName(-510147410))))
			{
				element = (XmlElement)pi.OwnerDocument.ReadNode(reader);
			}

			if (element != null)
			{
				// GetAttribute returns an empty string when the attribute is absent, so the return
				// value, not value, tells whether it was found.
				value = element.GetAttribute(attribute);
				return element.HasAttribute(attribute);
			}

			return false;
		}
		catch (XmlException)
		{
			return false;
		}
	}

	/// <summary>
	/// Gets the pseudo attribute value.
	/// </summary>
	/// <param name="data">The data.</param>
	/// <param name="attribute">The attribute name.</param>
	/// <param name="value">The value return.</param>
	/// <returns><b>true</b> if attribute was found and returned, otherwise <b>false</b>.</returns>
	public Boolean Matches(String data, String attribute, out String value)
	{
		if (string.IsNullOrEmpty(data))
		{
			throw new ArgumentNullException(StringTable.GetTagName(-510147403));
		}

		if (string.IsNullOrEmpty(attribute))
		{
			throw new ArgumentNullException(StringTable.GetTagName(-510147454));
		}

		var xml = string.Format(CultureInfo.InvariantCulture, StringTable.GetTagName(-510147441), data);
		var document = new XmlDocument();
		// A null resolver keeps LoadXml from fetching external resources.
		document.XmlResolver = null;
		try
		{
			document.LoadXml(xml);
		}
		catch (XmlException xe)
		{
			throw new XmpException(StringTable.GetTagName(-510147510), xe);
		}

		// If the first node is not a processing instruction, pi is null and the overload below
		// throws ArgumentNullException.
		var pi = document.FirstChild as XmlProcessingInstruction;
		return Matches(pi, attribute, out value);
	}

	/// <summary>
	/// Gets the pseudo attribute value.
	/// </summary>
	/// <param name="pi">The processing instruction.</param>
	/// <param name="attribute">The attribute name.</param>
	/// <returns><b>true</b> if attribute was found and returned, otherwise <b>false</b>.</returns>
	public Boolean Matches(XmlProcessingInstruction pi, String attribute)
	{
		String value;
		return Matches(pi, attribute, out value);
	}
}
