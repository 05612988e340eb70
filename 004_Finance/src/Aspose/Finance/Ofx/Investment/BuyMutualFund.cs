/*
 * Adds a BuyEnum kind and an optional related-transaction id to the shared InvestmentBuy child.
 * Parsing runs the base constructor first and then scans the same children for these two fields.
 * Writing emits them after the InvestmentBuy child.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class BuyMutualFund : AbstractInvestmentBuyTransaction
	{
		private BuyEnum buyType;

		private string relateFITransactionId;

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

		public string RelateFITransactionID
		{
			get
			{
				return relateFITransactionId;
			}
			set
			{
				relateFITransactionId = value;
			}
		}

		public BuyMutualFund()
		{
		}

		/// <summary>
		/// Enum.Parse is case-sensitive and throws ArgumentException for text that names no BuyEnum
		/// member, which aborts the whole parse. A missing element leaves buyType at its default
		/// value.
		/// </summary>
		internal BuyMutualFund(XmlNode xmlNode)
			: base(xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585057)))
				{
					buyType = (BuyEnum)Enum.Parse(typeof(BuyEnum), childNode.InnerText);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585071)))
				{
					relateFITransactionId = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// BuyType is always written, even if it was never set, using the name of its current
		/// value. The related id is written only when non-null.
		/// </summary>
		internal void WriteBuyMutualFund(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			WriteInvestmentBuy(xmlTextWriter);
			xmlTextWriter.WriteElementString(StringTable2.fmp(1901585057), Enum.GetName(typeof(BuyEnum), buyType));
			if (relateFITransactionId != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901585071), relateFITransactionId);
			}
			xmlTextWriter.WriteEndElement();
		}
	}
}
