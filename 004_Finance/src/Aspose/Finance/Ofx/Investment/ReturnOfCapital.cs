/*
 * Models a return-of-capital transaction: a security id, a total, security and fund subaccounts,
 * optional currencies and an optional 401k source. The XmlNode constructor follows the base
 * class's parse of the common transaction fields with its own scan of the same children.
 * WriteReturnOfCapital writes the base fields first inside a new element, then these in a fixed
 * order.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Return of capital. Used to pass in a return of capital transaction.</para>
	/// </summary>
	public class ReturnOfCapital : AbstractInvestmentTransaction
	{
		private SecurityId __SecurityId;
		private string __Total;
		private SubAccountEnum __SubAccountSecurity;
		/// <summary>
		/// Neither subaccount field has a presence flag, so both are written on every save, with
		/// the enum's zero member if never parsed or set.
		/// </summary>
		private SubAccountEnum __SubAccountFund;
		private Currency __Currency;
		private Currency __OriginCurrency;
		private Investment401kSourceEnum __Investment401kSource;
		/// <summary>
		/// Only the 401k source tracks presence. The parser and the setter set this flag, nothing
		/// clears it, and it alone controls whether the element is written.
		/// </summary>
		private bool __Investment401kSource_Specified;


		/// <summary>
		/// Constructor
		/// </summary>
		public ReturnOfCapital() {}


		internal ReturnOfCapital(XmlNode pNode):base(pNode)
		{
			// Each child goes to the first branch whose name matches. Unknown children, such as
			// those the base constructor already read, are skipped, and a repeated element keeps
			// its last value.
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.SecurityId.ToString()))
					__SecurityId = new SecurityId(oXmlNode);
				else if (oXmlNode.LocalName.Equals("TOTAL"))
					__Total = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.SubAccountSecurity.ToString()))
					__SubAccountSecurity = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.SubAccountFund.ToString()))
					__SubAccountFund = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Currency.ToString()))
					__Currency = new Currency(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.OriginCurrency.ToString()))
					__OriginCurrency = new Currency(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Investment401kSource.ToString()))
				{
					// Enum.Parse throws on text that is not a member name and is case-sensitive by
					// default, so one bad value stops the object from being built.
					__Investment401kSource = (Investment401kSourceEnum)Enum.Parse(typeof(Investment401kSourceEnum),oXmlNode.InnerText);
					__Investment401kSource_Specified = true;
				}
		}


		public SecurityId SecurityId
		{
			get{ return __SecurityId; }
			set{ __SecurityId = value; }
		}

		public string Total
		{
			get{ return __Total; }
			set{ __Total = value; }
		}

		public SubAccountEnum SubAccountSecurity
		{
			get{ return __SubAccountSecurity; }
			set{ __SubAccountSecurity = value; }
		}

		public SubAccountEnum SubAccountFund
		{
			get{ return __SubAccountFund; }
			set{ __SubAccountFund = value; }
		}

		public Currency Currency
		{
			get{ return __Currency; }
			set{ __Currency = value; }
		}

		public Currency OriginCurrency
		{
			get{ return __OriginCurrency; }
			set{ __OriginCurrency = value; }
		}

		/// <summary>
		/// <para>Optional: Included if this transaction is how this account gets future 401k contributions.</para>
		/// </summary>
		public Investment401kSourceEnum Investment401kSource
		{
			get{ return __Investment401kSource; }
			set
			{
				__Investment401kSource = value;
				__Investment401kSource_Specified = true;
			}
		}


		internal void WriteReturnOfCapital(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			WriteInvestmentTransaction(pStringBuilder);

			if (__SecurityId!=null)
				__SecurityId.WriteSecurityId(pStringBuilder,XmlNodesEnum.SecurityId.ToString());

			// TOTAL is matched and written by literal text, not through XmlNodesEnum, so the
			// reader and writer must use the same string.
			if (__Total!=null)
				pStringBuilder.WriteElementString("TOTAL",__Total);

			pStringBuilder.WriteElementString(XmlNodesEnum.SubAccountSecurity.ToString(),Enum.GetName(typeof(SubAccountEnum),__SubAccountSecurity));
			pStringBuilder.WriteElementString(XmlNodesEnum.SubAccountFund.ToString(),Enum.GetName(typeof(SubAccountEnum),__SubAccountFund));

			if (__Currency!=null)
				__Currency.WriteCurrencyXml(pStringBuilder,XmlNodesEnum.Currency.ToString());

			if (__OriginCurrency!=null)
				__OriginCurrency.WriteCurrencyXml(pStringBuilder,XmlNodesEnum.OriginCurrency.ToString());

			if (__Investment401kSource_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.Investment401kSource.ToString(),Enum.GetName(typeof(Investment401kSourceEnum),__Investment401kSource));


			pStringBuilder.WriteEndElement();
		}
	}
}
