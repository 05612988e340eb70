/*
 * Models a split transaction: the security and its subaccount, old and new unit counts, numerator
 * and denominator text, optional currencies, fractional cash, and an optional fund subaccount and
 * 401k source. The XmlNode constructor lets the base class parse the common transaction fields,
 * then scans the children for these. WriteSplit writes the base fields first inside a new element,
 * then these in a fixed order.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Split. Used to pass in a split transaction.</para>
	/// </summary>
	public class Split : AbstractInvestmentTransaction
	{
		private SecurityId __SecurityId;
		private SubAccountEnum __SubAccountSecurity;
		/// <summary>
		/// Unit counts, numerator, denominator and fractional cash are kept as the element text
		/// unchanged, with no parsing and so no rounding. For example, "100" and "200" stay as
		/// those strings, and nothing checks them against Numerator and Denominator.
		/// </summary>
		private string __OldUnits;
		private string __NewUnits;
		private string __Numerator;
		private string __Denominator;
		private Currency __Currency;
		private Currency __OriginCurrency;
		private string __FractionalCash;
		private SubAccountEnum __SubAccountFund;
		/// <summary>
		/// SubAccountFund and Investment401kSource each carry a presence flag, set by the parser or
		/// the setter and never cleared. SubAccountSecurity has no flag and is always written.
		/// </summary>
		private bool __SubAccountFund_Specified;
		private Investment401kSourceEnum __Investment401kSource;
		private bool __Investment401kSource_Specified;


		/// <summary>
		/// Constructor
		/// </summary>
		public Split() {}


		internal Split(XmlNode pNode):base(pNode)
		{
			// Each child goes to the first branch whose name matches. Names not listed, including
			// the base class's, are skipped, and a repeated element keeps its last value.
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.SecurityId.ToString()))
					__SecurityId = new SecurityId(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.SubAccountSecurity.ToString()))
					__SubAccountSecurity = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.OldUnits.ToString()))
					__OldUnits = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.NewUnits.ToString()))
					__NewUnits = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Numerator.ToString()))
					__Numerator = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Denominator.ToString()))
					__Denominator = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Currency.ToString()))
					__Currency = new Currency(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.OriginCurrency.ToString()))
					__OriginCurrency = new Currency(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.FractionalCash.ToString()))
					__FractionalCash = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.SubAccountFund.ToString()))
				{
					// Enum.Parse is case-sensitive by default and throws if the text is not a
					// member name, so one bad value aborts building the Split.
					__SubAccountFund = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum),oXmlNode.InnerText);
					__SubAccountFund_Specified = true;
				}
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Investment401kSource.ToString()))
				{
					__Investment401kSource = (Investment401kSourceEnum)Enum.Parse(typeof(Investment401kSourceEnum),oXmlNode.InnerText);
					__Investment401kSource_Specified = true;
				}
		}


		public SecurityId SecurityId
		{
			get{ return __SecurityId; }
			set{ __SecurityId = value; }
		}

		public SubAccountEnum SubAccountSecurity
		{
			get{ return __SubAccountSecurity; }
			set{ __SubAccountSecurity = value; }
		}

		public string OldUnits
		{
			get{ return __OldUnits; }
			set{ __OldUnits = value; }
		}

		public string NewUnits
		{
			get{ return __NewUnits; }
			set{ __NewUnits = value; }
		}

		public string Numerator
		{
			get{ return __Numerator; }
			set{ __Numerator = value; }
		}

		public string Denominator
		{
			get{ return __Denominator; }
			set{ __Denominator = value; }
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

		public string FractionalCash
		{
			get{ return __FractionalCash; }
			set{ __FractionalCash = value; }
		}

		public SubAccountEnum SubAccountFund
		{
			get{ return __SubAccountFund; }
			set
			{
				__SubAccountFund = value;
				__SubAccountFund_Specified = true;
			}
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


		internal void WriteSplit(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			// The base transaction fields are written first so they sit inside the element opened
			// above and ahead of the split fields.
			WriteInvestmentTransaction(pStringBuilder);

			if (__SecurityId!=null)
				__SecurityId.WriteSecurityId(pStringBuilder,XmlNodesEnum.SecurityId.ToString());

			// Written unconditionally, so a new Split with no SubAccountSecurity set emits the
			// enum's zero member here.
			pStringBuilder.WriteElementString(XmlNodesEnum.SubAccountSecurity.ToString(),Enum.GetName(typeof(SubAccountEnum),__SubAccountSecurity));

			if (__OldUnits!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.OldUnits.ToString(),__OldUnits);

			if (__NewUnits!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.NewUnits.ToString(),__NewUnits);

			if (__Numerator!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.Numerator.ToString(),__Numerator);

			if (__Denominator!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.Denominator.ToString(),__Denominator);

			if (__Currency!=null)
				__Currency.WriteCurrencyXml(pStringBuilder,XmlNodesEnum.Currency.ToString());

			if (__OriginCurrency!=null)
				__OriginCurrency.WriteCurrencyXml(pStringBuilder,XmlNodesEnum.OriginCurrency.ToString());

			if (__FractionalCash!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.FractionalCash.ToString(),__FractionalCash);

			// The flag, not the value, controls output. For example, setting SubAccountFund to the
			// zero member still writes the element.
			if (__SubAccountFund_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.SubAccountFund.ToString(),Enum.GetName(typeof(SubAccountEnum),__SubAccountFund));

			if (__Investment401kSource_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.Investment401kSource.ToString(),Enum.GetName(typeof(Investment401kSourceEnum),__Investment401kSource));


			pStringBuilder.WriteEndElement();
		}
	}
}
