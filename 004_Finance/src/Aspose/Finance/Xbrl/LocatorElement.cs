using System;
using System.Xml;

namespace Aspose.Finance.Xbrl
{
	/// <summary>
	/// Represents a Locator element of type 'Loc'
	/// </summary>
	public class LocatorElement : Locator
	{

		/// <summary>
		/// Initializes a new instance of LocatorElement class.
		/// </summary>
		/// <param name="href">Uri to the resource.</param>
		/// <param name="label">Link label.</param>
		public LocatorElement(string href, string label)
		{
			this.Href = href;
			this.Label = label;
		}

		internal LocatorElement(XmlNode element):base(element)
		{
		}
	}
}
