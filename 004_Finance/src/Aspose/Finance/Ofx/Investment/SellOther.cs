using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents &lt;SELLOTHER&gt; element of OFX file.</para>
	/// </summary>
	public class SellOther : AbstractInvestmentSellTransaction
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public SellOther() {}


		internal SellOther(XmlNode pNode):base(pNode)
		{
		}
		

		/// <summary>
		/// SELLOTHER writes only the base sale fields.
		/// </summary>
		internal void WriteSellOther(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WriteInvestmentSell(pStringBuilder);


			pStringBuilder.WriteEndElement();
		}
	}
}
