/*
 * Adds one optional raw-text field, AccruedInterest, to the shared InvestmentBuy child of the buy
 * base.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class BuyDebt : AbstractInvestmentBuyTransaction
	{
		private string accruedInterest;

		public string AccruedInterest
		{
			get
			{
				return accruedInterest;
			}
			set
			{
				accruedInterest = value;
			}
		}

		public BuyDebt()
		{
		}

		/// <summary>
		/// The base constructor has already taken the InvestmentBuy child, so this second pass over
		/// the same children only picks up the accrued-interest element.
		/// </summary>
		internal BuyDebt(XmlNode xmlNode)
			: base(xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585072)))
				{
					accruedInterest = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Writes InvestmentBuy first, then accrued interest only if it is non-null, all inside one
		/// element named elementName.
		/// </summary>
		internal void WriteBuyDebt(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			WriteInvestmentBuy(xmlTextWriter);
			if (accruedInterest != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901585072), accruedInterest);
			}
			xmlTextWriter.WriteEndElement();
		}
	}
}
