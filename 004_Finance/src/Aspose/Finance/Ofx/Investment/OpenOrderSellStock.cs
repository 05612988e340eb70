/*
 * Models a stock sell open order that can be read from and written to XML. The XmlNode constructor
 * lets the base class parse the shared order fields first and then reads the sell type, and
 * WriteSellStockOrder writes the shared fields before the sell type.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents an open order to sell stock.</para>
	/// </summary>
	public class OpenOrderSellStock : AbstractOpenOrder
	{
		/// <summary>
		/// Holds the enum's zero member until a SellType child or the setter replaces it, and it is
		/// written on every save.
		/// </summary>
		private SellTypeEnum __SellType;


		/// <summary>
		/// Constructor
		/// </summary>
		public OpenOrderSellStock() {}


		internal OpenOrderSellStock(XmlNode pNode):base(pNode)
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

	

		internal void WriteSellStockOrder(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WriteOpenOrder(pStringBuilder);


			pStringBuilder.WriteElementString(XmlNodesEnum.SellType.ToString(),Enum.GetName(typeof(SellTypeEnum),__SellType));


			pStringBuilder.WriteEndElement();
		}
	}
}
