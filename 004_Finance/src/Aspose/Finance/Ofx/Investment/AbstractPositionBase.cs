/*
 * Base that reads and writes one nested InvestmentPosition child. Derived types parse it through
 * this constructor and write it inside their own element.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public abstract class AbstractPositionBase
	{
		private InvestmentPosition investmentPosition;

		public InvestmentPosition InvestmentPosition
		{
			get
			{
				return investmentPosition;
			}
			set
			{
				investmentPosition = value;
			}
		}

		internal AbstractPositionBase()
		{
		}

		/// <summary>
		/// If the child is repeated, the last occurrence wins. If it is missing, InvestmentPosition
		/// stays null.
		/// </summary>
		internal AbstractPositionBase(XmlNode xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585029)))
				{
					investmentPosition = new InvestmentPosition(childNode);
				}
			}
		}

		/// <summary>
		/// Writes nothing when InvestmentPosition is null. The call belongs inside an element the
		/// caller has already started.
		/// </summary>
		internal void WritePosition(XmlTextWriter xmlTextWriter)
		{
			if (investmentPosition != null)
			{
				investmentPosition.WritePosition(xmlTextWriter, StringTable2.fmp(1901585029));
			}
		}
	}
}
