/*
 * Base that reads and writes one nested InvestmentTransaction child. ClosureOption builds on it by
 * parsing this child in the base constructor and writing it first inside its own element.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class AbstractInvestmentTransaction : AbstractInvestmentTransactionBase
	{
		private InvestmentTransaction investmentTransaction;

		public InvestmentTransaction InvestmentTransaction
		{
			get
			{
				return investmentTransaction;
			}
			set
			{
				investmentTransaction = value;
			}
		}

		internal AbstractInvestmentTransaction()
		{
		}

		/// <summary>
		/// If the child appears more than once, the last one wins. If it is absent,
		/// InvestmentTransaction stays null.
		/// </summary>
		internal AbstractInvestmentTransaction(XmlNode xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585132)))
				{
					investmentTransaction = new InvestmentTransaction(childNode);
				}
			}
		}

		/// <summary>
		/// Emits nothing when InvestmentTransaction is null. It assumes the caller has opened the
		/// enclosing element.
		/// </summary>
		internal void WriteInvestmentTransaction(XmlTextWriter xmlTextWriter)
		{
			if (investmentTransaction != null)
			{
				investmentTransaction.WriteXml(xmlTextWriter, StringTable2.fmp(1901585132));
			}
		}
	}
}
