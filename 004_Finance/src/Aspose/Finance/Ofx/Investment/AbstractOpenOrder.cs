/*
 * Base that reads and writes one nested GeneralOpenOrder child under a fixed element name. Its
 * internal constructors limit construction to this assembly.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public abstract class AbstractOpenOrder
	{
		private GeneralOpenOrder openOrder;

		public GeneralOpenOrder OpenOrder
		{
			get
			{
				return openOrder;
			}
			set
			{
				openOrder = value;
			}
		}

		internal AbstractOpenOrder()
		{
		}

		/// <summary>
		/// The last matching child wins. If none is found, OpenOrder stays null.
		/// </summary>
		internal AbstractOpenOrder(XmlNode xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585050)))
				{
					openOrder = new GeneralOpenOrder(childNode);
				}
			}
		}

		/// <summary>
		/// Skips output when OpenOrder is null. The caller must have opened the enclosing element.
		/// </summary>
		internal void WriteOpenOrder(XmlTextWriter xmlTextWriter)
		{
			if (openOrder != null)
			{
				openOrder.WriteGeneralOpenOrder(xmlTextWriter, StringTable2.fmp(1901585050));
			}
		}
	}
}
