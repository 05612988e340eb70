/*
 * Represents a stock sale. The base sell-transaction class reads and writes the shared sale
 * fields, and this class adds only the sell type, parsed from a matching child and always written
 * after the shared fields.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents a sale of stock.</para>
	/// </summary>
	public class SellStock : AbstractInvestmentSellTransaction
	{
		/// <summary>
		/// Keeps the enum's zero member unless a SellType child or the setter replaces it.
		/// </summary>
		private SellTypeEnum __SellType;


		/// <summary>
		/// Constructor
		/// </summary>
		public SellStock() {}


		internal SellStock(XmlNode pNode):base(pNode)
		{
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.SellType.ToString()))
					__SellType = (SellTypeEnum)Enum.Parse(typeof(SellTypeEnum),oXmlNode.InnerText);
		}


		/// <summary>
		/// <para>Required: Type of sell order.</para>
		/// </summary>
		public SellTypeEnum SellType
		{
			get{ return __SellType; }
			set{ __SellType = value; }
		}

	

		internal void WriteSellStock(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WriteInvestmentSell(pStringBuilder);


			pStringBuilder.WriteElementString(XmlNodesEnum.SellType.ToString(),Enum.GetName(typeof(SellTypeEnum),__SellType));


			pStringBuilder.WriteEndElement();
		}
	}
}
