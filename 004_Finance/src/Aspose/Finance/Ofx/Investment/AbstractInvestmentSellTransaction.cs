/*
 * Base that reads and writes one nested InvestmentSell child. Its constructors are internal, so
 * instances can only be created inside this assembly, even though the class is not abstract.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class AbstractInvestmentSellTransaction : AbstractInvestmentTransactionBase
	{
		private InvestmentSell investmentSell;

		public InvestmentSell InvestmentSell
		{
			get
			{
				return investmentSell;
			}
			set
			{
				investmentSell = value;
			}
		}

		internal AbstractInvestmentSellTransaction()
		{
		}

		/// <summary>
		/// The last matching child wins. If there is none, InvestmentSell stays null.
		/// </summary>
		internal AbstractInvestmentSellTransaction(XmlNode xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585150)))
				{
					investmentSell = new InvestmentSell(childNode);
				}
			}
		}

		/// <summary>
		/// Writes nothing when InvestmentSell is null. It must be called inside an element the
		/// caller has already opened.
		/// </summary>
		internal void WriteInvestmentSell(XmlTextWriter xmlTextWriter)
		{
			if (investmentSell != null)
			{
				investmentSell.WriteXml(xmlTextWriter, StringTable2.fmp(1901585150));
			}
		}
	}
}
