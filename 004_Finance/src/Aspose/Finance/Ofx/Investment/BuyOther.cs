/*
 * Has no fields of its own: it reads and writes only the shared InvestmentBuy child, inside a
 * wrapper element named by the caller.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class BuyOther : AbstractInvestmentBuyTransaction
	{
		public BuyOther()
		{
		}

		internal BuyOther(XmlNode xmlNode)
			: base(xmlNode)
		{
		}

		internal void WriteBuyOther(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			WriteInvestmentBuy(xmlTextWriter);
			xmlTextWriter.WriteEndElement();
		}
	}
}
