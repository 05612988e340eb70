using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents &lt;SELLDEBT&gt; element of OFX file.</para>
	/// </summary>
	public class SellDebt : AbstractInvestmentSellTransaction
	{
		private SellReasonEnum __SellReason;
		private string __AccruedInterest;


		/// <summary>
		/// Constructor
		/// </summary>
		public SellDebt() {}


		/// <summary>
		/// Only the reason and the accrued interest are read here; the base class parses the shared
		/// sale fields.
		/// </summary>
		internal SellDebt(XmlNode pNode):base(pNode)
		{
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.SellReason.ToString()))
					__SellReason = (SellReasonEnum)Enum.Parse(typeof(SellReasonEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.AccruedInterest.ToString()))
					__AccruedInterest = oXmlNode.InnerText;
		}


		/// <summary>
		/// <para>Required: Reason for selling.</para>
		/// <para>Valid values include:</para>
		/// <para>CALL=Sold in anticipation of a call</para>
		/// <para>SELL=Decided to sell</para>
		/// <para>MATURITY=Debt reached maturity</para>
		/// </summary>
		public SellReasonEnum SellReason
		{
			get{ return __SellReason; }
			set{ __SellReason = value; }
		}

		/// <summary>
		/// <para>Optional: Accrued interest.</para>
		/// </summary>
		public string AccruedInterest
		{
			get{ return __AccruedInterest; }
			set{ __AccruedInterest = value; }
		}


		internal void WriteSellDebt(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WriteInvestmentSell(pStringBuilder);


			// SellReason is required, so it is always written, and an unset value becomes the
			// enum's first member.
			pStringBuilder.WriteElementString(XmlNodesEnum.SellReason.ToString(),Enum.GetName(typeof(SellReasonEnum),__SellReason));

			// Accrued interest is omitted when null and copied as raw text otherwise.
			if (__AccruedInterest!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.AccruedInterest.ToString(),__AccruedInterest);


			pStringBuilder.WriteEndElement();
		}
	}
}
