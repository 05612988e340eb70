using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	/// <summary>
	/// Adds one BuyEnum kind to the shared InvestmentBuy child. It is parsed after the base
	/// constructor and written after that child.
	/// </summary>
	public class BuyStock : AbstractInvestmentBuyTransaction
	{
		private BuyEnum buyType;

		public BuyEnum BuyType
		{
			get
			{
				return buyType;
			}
			set
			{
				buyType = value;
			}
		}

		public BuyStock()
		{
		}

		/// <summary>
		/// An unrecognized BuyEnum text makes Enum.Parse throw. A missing element leaves buyType at
		/// its default value.
		/// </summary>
		internal BuyStock(XmlNode xmlNode)
			: base(xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585057)))
				{
					buyType = (BuyEnum)Enum.Parse(typeof(BuyEnum), childNode.InnerText);
				}
			}
		}

		/// <summary>
		/// BuyType is always written, even when never assigned.
		/// </summary>
		internal void WriteBuyStock(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			WriteInvestmentBuy(xmlTextWriter);
			xmlTextWriter.WriteElementString(StringTable2.fmp(1901585057), Enum.GetName(typeof(BuyEnum), buyType));
			xmlTextWriter.WriteEndElement();
		}
	}
}
