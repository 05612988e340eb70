/*
 * Models a reinvestment transaction that round-trips between an XmlNode and an XmlTextWriter. The
 * XmlNode constructor lets the base class read the common transaction fields, then scans the same
 * children for the reinvest fields. WriteReinvest reverses this, writing the base fields first and
 * then these in a fixed order. Amounts stay as unparsed strings, TaxExempt and the 401k source
 * carry presence flags, and the two remaining enums are always written.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment 
{
	/// <summary>
	/// <para>Reinvest. Used to pass in a reinvest transaction.</para>
	/// </summary>
	public class Reinvest : AbstractInvestmentTransaction
	{
		private SecurityId __SecurityId;
		private IncomeEnum __IncomeType;
		/// <summary>
		/// From here on, amounts hold the raw element text with no numeric parsing or rounding, so
		/// the output text matches the input text exactly.
		/// </summary>
		private string __Total;
		private SubAccountEnum __SubAccountSecurity;
		private string __Units;
		private string __UnitPrice;
		private string __Commission;
		private string __Taxes;
		private string __Fees;
		private string __Load;
		private bool __TaxExempt;
		/// <summary>
		/// Presence flags become true when the element is parsed or the property is set, and
		/// nothing resets them. Once set, the element is always written, even when the value is
		/// false.
		/// </summary>
		private bool __TaxExempt_Specified;
		private Currency __Currency;
		private Currency __OriginCurrency;
		private Investment401kSourceEnum __Investment401kSource;
		private bool __Investment401kSource_Specified;


		/// <summary>
		/// Constructor
		/// </summary>
		public Reinvest() {}


		internal Reinvest(XmlNode pNode):base(pNode)
		{
			// Each child goes to the first branch whose name matches. Unknown children, including
			// those the base constructor already read, are skipped, and a repeated element keeps
			// its last value.
			foreach(XmlNode oXmlNode in pNode.ChildNodes)
				if (oXmlNode.LocalName.Equals(XmlNodesEnum.SecurityId.ToString()))
					__SecurityId = new SecurityId(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.IncomeType.ToString()))
					__IncomeType = (IncomeEnum)Enum.Parse(typeof(IncomeEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals("TOTAL"))
					__Total = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.SubAccountSecurity.ToString()))
					__SubAccountSecurity = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum),oXmlNode.InnerText);
				else if (oXmlNode.LocalName.Equals("UNITS"))
					__Units = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals("UNITPRICE"))
					__UnitPrice = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals("COMMISSION"))
					__Commission = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Taxes.ToString()))
					__Taxes = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Fees.ToString()))
					__Fees = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Load.ToString()))
					__Load = oXmlNode.InnerText;
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.TaxExempt.ToString()))
				{
					__TaxExempt = InvariantFormatter.ParseBoolean(oXmlNode.InnerText);
					__TaxExempt_Specified = true;
				}
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.Currency.ToString()))
					__Currency = new Currency(oXmlNode);
				else if (oXmlNode.LocalName.Equals(XmlNodesEnum.OriginCurrency.ToString()))
					__OriginCurrency = new Currency(oXmlNode);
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

		public IncomeEnum IncomeType
		{
			get{ return __IncomeType; }
			set{ __IncomeType = value; }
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

		public string Units
		{
			get{ return __Units; }
			set{ __Units = value; }
		}

		public string UnitPrice
		{
			get{ return __UnitPrice; }
			set{ __UnitPrice = value; }
		}

		public string Commission
		{
			get{ return __Commission; }
			set{ __Commission = value; }
		}

		public string Taxes
		{
			get{ return __Taxes; }
			set{ __Taxes = value; }
		}

		public string Fees
		{
			get{ return __Fees; }
			set{ __Fees = value; }
		}

		public string Load
		{
			get{ return __Load; }
			set{ __Load = value; }
		}

		/// <summary>
		/// <para>Optional: if the reinvestment transaction is tax exempt.</para>
		/// </summary>
		public bool TaxExempt
		{
			get{ return __TaxExempt; }
			set
			{
				__TaxExempt = value;
				__TaxExempt_Specified = true;
			}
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


		internal void WriteReinvest(XmlTextWriter pStringBuilder, string pNodeName)
		{
			pStringBuilder.WriteStartElement(pNodeName);

			// The base transaction fields are written first so they land inside the element just
			// opened and ahead of this class's fields. The element stays open until the final
			// WriteEndElement.
			WriteInvestmentTransaction(pStringBuilder);

			if (__SecurityId!=null)
				__SecurityId.WriteSecurityId(pStringBuilder,XmlNodesEnum.SecurityId.ToString());

			// IncomeType and SubAccountSecurity have no presence flag, so they are written every
			// time. For example, a new Reinvest with only Total set still writes both, each
			// holding the enum's zero member.
			pStringBuilder.WriteElementString(XmlNodesEnum.IncomeType.ToString(),Enum.GetName(typeof(IncomeEnum),__IncomeType));

			if (__Total!=null)
				pStringBuilder.WriteElementString("TOTAL",__Total);

			pStringBuilder.WriteElementString(XmlNodesEnum.SubAccountSecurity.ToString(),Enum.GetName(typeof(SubAccountEnum),__SubAccountSecurity));

			if (__Units!=null)
				pStringBuilder.WriteElementString("UNITS",__Units);

			if (__UnitPrice!=null)
				pStringBuilder.WriteElementString("UNITPRICE",__UnitPrice);

			if (__Commission!=null)
				pStringBuilder.WriteElementString("COMMISSION",__Commission);

			if (__Taxes!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.Taxes.ToString(),__Taxes);

			if (__Fees!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.Fees.ToString(),__Fees);

			if (__Load!=null)
				pStringBuilder.WriteElementString(XmlNodesEnum.Load.ToString(),__Load);

			if (__TaxExempt_Specified)
				pStringBuilder.WriteElementString(XmlNodesEnum.TaxExempt.ToString(),InvariantFormatter.ToInvariantString(__TaxExempt));

			// Currency and OriginCurrency go through the same Currency writer under different
			// element names, and either, both or neither may appear.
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
