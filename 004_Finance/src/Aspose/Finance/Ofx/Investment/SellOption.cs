using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Represents &lt;SELLOPT&gt; element of OFX file.</para>
	/// </summary>
	public class SellOption : AbstractInvestmentSellTransaction
	{
		private OptionSellEnum __OptionSellType;
		private string __SharePerContract;
		private string __RelateFITransactionID;
		private RelatedEnum __RelatedType;
		private bool __RelatedType_Specified;
		private SecuredEnum __Secured;
		private bool __Secured_Specified;


		/// <summary>
		/// Constructor
		/// </summary>
		public SellOption() {}


		/// <summary>
		/// RelatedType and Secured carry specified flags; OptionSellType does not, so it is always
		/// emitted.
		/// </summary>
		internal SellOption(XmlNode pNode):base(pNode)
		{
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.OptionSellType.ToString()))
					__OptionSellType = (OptionSellEnum)Enum.Parse(typeof(OptionSellEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.SharePerContract.ToString()))
					__SharePerContract = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals("RELFITID"))
					__RelateFITransactionID = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.RelatedType.ToString()))
				{
					// Parsing fails on text that does not match a RelatedEnum member, which ends
					// the whole element read.
					__RelatedType = (RelatedEnum)Enum.Parse(typeof(RelatedEnum),oXmlNode.InnerText);
					__RelatedType_Specified = true;
				}
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Secured.ToString()))
				{
					__Secured = (SecuredEnum)Enum.Parse(typeof(SecuredEnum),oXmlNode.InnerText);
					__Secured_Specified = true;
				}
		}


		/// <summary>
		/// <para>Required: Whether an option is to buy or to sell.</para>
		/// </summary>
		public OptionSellEnum OptionSellType
		{
			get{ return __OptionSellType; }
			set{ __OptionSellType = value; }
		}

		/// <summary>
		/// <para>Optional: Share per contact</para>
		/// </summary>
		public string SharePerContract
		{
			get{ return __SharePerContract; }
			set{ __SharePerContract = value; }
		}

		/// <summary>
		/// <para>Optional: Specifies the FITID of a previous, corresponding BUYOPT transaction.</para>
		/// </summary>
		public string RelateFITransactionID
		{
			get{ return __RelateFITransactionID; }
			set{ __RelateFITransactionID = value; }
		}

		/// <summary>
		/// <para>Optional: Specifies how the option sale is related to the security or the market.</para>
		/// <para>Valid values include:</para>
		/// <para>SPREAD=Spread (combined purchase and sale of a call option) </para>
		/// <para>STRADDLE=Straddle (Combined put and call options)</para>
		/// <para>NONE=Not part of a spread or straddle</para>
		/// <para>OTHER=Other kind of relationship</para>
		/// </summary>
		public RelatedEnum RelatedType
		{
			get{ return __RelatedType; }
			set
			{
				__RelatedType = value;
				__RelatedType_Specified = true;
			}
		}

		/// <summary>
		/// <para>Optional: Specifies whether the commitment is covered or naked and therefore does not have a corresponding long position.</para>
		/// <para>Valid values include:</para>
		/// <para>NAKED=Naked option commitment</para>
		/// <para>COVERED=Covered option commitment</para>
		/// </summary>
		public SecuredEnum Secured
		{
			get{ return __Secured; }
			set
			{
				__Secured = value;
				__Secured_Specified = true;
			}
		}


		internal void WriteSellOption(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WriteInvestmentSell(pStringBuilder);


			// The required option sell type comes right after the base sale fields.
			pStringBuilder.WriteElementString(XmlNodesEnum.OptionSellType.ToString(),Enum.GetName(typeof(OptionSellEnum),__OptionSellType));

			if (__SharePerContract!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.SharePerContract.ToString(),__SharePerContract);

			if (__RelateFITransactionID!=null)
				pStringBuilder.WriteElementString("RELFITID",__RelateFITransactionID);

			// The flags keep optional enums out of the output unless they were read or assigned.
			if (__RelatedType_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.RelatedType.ToString(),Enum.GetName(typeof(RelatedEnum),__RelatedType));

			if (__Secured_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.Secured.ToString(),Enum.GetName(typeof(SecuredEnum),__Secured));


			pStringBuilder.WriteEndElement();
		}
	}
}
