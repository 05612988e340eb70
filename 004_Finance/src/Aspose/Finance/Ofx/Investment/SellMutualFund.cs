using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents a sale of mutual fund units.</para>
	/// </summary>
	public class SellMutualFund : AbstractInvestmentSellTransaction
	{
		private SellTypeEnum __SellType;
		private string __AverageCostBasis;
		private string __RelateFITransactionID;


		/// <summary>
		/// Constructor
		/// </summary>
		public SellMutualFund() {}


		/// <summary>
		/// RELFITID is a literal name, so the BUYMF transaction it links to is matched by its raw
		/// id string.
		/// </summary>
		internal SellMutualFund(XmlNode pNode):base(pNode)
		{
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.SellType.ToString()))
					__SellType = (SellTypeEnum)Enum.Parse(typeof(SellTypeEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.AverageCostBasis.ToString()))
					__AverageCostBasis = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals("RELFITID"))
					__RelateFITransactionID = oXmlNode.InnerText;
		}


		/// <summary>
		/// <para>Required: How the mutual fund units were sold.</para>
		/// </summary>
		public SellTypeEnum SellType
		{
			get{ return __SellType; }
			set{ __SellType = value; }
		}

		/// <summary>
		/// <para>Optional: Average cost basis.</para>
		/// </summary>
		public string AverageCostBasis
		{
			get{ return __AverageCostBasis; }
			set{ __AverageCostBasis = value; }
		}

		/// <summary>
		/// <para>Optional: Specifies the FITID of a previous, corresponding BUYMF transaction.</para>
		/// </summary>
		public string RelateFITransactionID
		{
			get{ return __RelateFITransactionID; }
			set{ __RelateFITransactionID = value; }
		}


		internal void WriteSellMutualFund(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WriteInvestmentSell(pStringBuilder);


			// SellType is always written, so a missing source value comes back as the default enum
			// name.
			pStringBuilder.WriteElementString(XmlNodesEnum.SellType.ToString(),Enum.GetName(typeof(SellTypeEnum),__SellType));

			if (__AverageCostBasis!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.AverageCostBasis.ToString(),__AverageCostBasis);

			// The related transaction id is written only when set, and is neither checked for nor
			// resolved to a matching buy.
			if (__RelateFITransactionID!=null)
				pStringBuilder.WriteElementString("RELFITID",__RelateFITransactionID);


			pStringBuilder.WriteEndElement();
		}
	}
}
