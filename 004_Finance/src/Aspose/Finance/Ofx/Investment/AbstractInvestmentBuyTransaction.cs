/*
 * Base for buy transactions that reads and writes one nested InvestmentBuy child. Derived types
 * call the parsing constructor first and call WriteInvestmentBuy inside their own element, before
 * writing their own fields.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public abstract class AbstractInvestmentBuyTransaction : AbstractInvestmentTransactionBase
	{
		private InvestmentBuy investmentBuy;

		public InvestmentBuy InvestmentBuy
		{
			get
			{
				return investmentBuy;
			}
			set
			{
				investmentBuy = value;
			}
		}

		internal AbstractInvestmentBuyTransaction()
		{
		}

		/// <summary>
		/// If several matching children appear, the last one wins. If there are none, InvestmentBuy
		/// stays null.
		/// </summary>
		internal AbstractInvestmentBuyTransaction(XmlNode xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585139)))
				{
					investmentBuy = new InvestmentBuy(childNode);
				}
			}
		}

		/// <summary>
		/// Writes nothing when InvestmentBuy is null. The caller must already have opened the
		/// enclosing element.
		/// </summary>
		internal void WriteInvestmentBuy(XmlTextWriter xmlTextWriter)
		{
			if (investmentBuy != null)
			{
				investmentBuy.WriteBuy(xmlTextWriter, StringTable2.fmp(1901585139));
			}
		}
	}
}
