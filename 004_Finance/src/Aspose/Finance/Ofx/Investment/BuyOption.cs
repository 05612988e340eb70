/*
 * Adds an OptionBuyEnum kind and an optional shares-per-contract text to the shared InvestmentBuy
 * child. The constructor relies on the base constructor for that child, then reads these two
 * fields from the same children. The writer emits them after the InvestmentBuy child.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class BuyOption : AbstractInvestmentBuyTransaction
	{
		private OptionBuyEnum optionBuyType;

		private string sharePerContract;

		public OptionBuyEnum OptionBuyType
		{
			get
			{
				return optionBuyType;
			}
			set
			{
				optionBuyType = value;
			}
		}

		public string SharePerContract
		{
			get
			{
				return sharePerContract;
			}
			set
			{
				sharePerContract = value;
			}
		}

		public BuyOption()
		{
		}

		/// <summary>
		/// Enum.Parse throws ArgumentException for text that matches no OptionBuyEnum member, and
		/// it is case-sensitive. An absent element leaves the default value.
		/// </summary>
		internal BuyOption(XmlNode xmlNode)
			: base(xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901584988)))
				{
					optionBuyType = (OptionBuyEnum)Enum.Parse(typeof(OptionBuyEnum), childNode.InnerText);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584975)))
				{
					sharePerContract = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// OptionBuyType is always emitted, even if never set. SharePerContract is emitted only
		/// when it is not null.
		/// </summary>
		internal void WriteBuyOption(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			WriteInvestmentBuy(xmlTextWriter);
			xmlTextWriter.WriteElementString(StringTable2.fmp(1901584988), Enum.GetName(typeof(OptionBuyEnum), optionBuyType));
			if (sharePerContract != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584975), sharePerContract);
			}
			xmlTextWriter.WriteEndElement();
		}
	}
}
