/*
 * Extends the general investment transaction wrapper with seven fields: a nested SecurityId, two
 * enum fields and four raw-text fields. The parsing constructor lets the base take the
 * InvestmentTransaction child, then scans the same children again and assigns each field by local
 * name. WriteClosureOption writes everything back in a fixed order under one element named by the
 * caller. Text fields are never parsed or checked, so Units, SharePerContract and Gain round-trip
 * exactly as read.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class ClosureOption : AbstractInvestmentTransaction
	{
		private SecurityId securityId;

		private OptionActionEnum optionAction;

		private string units;

		private string sharePerContract;

		private SubAccountEnum subAccountSecurity;

		private string relateFITransactionId;

		private string gain;

		public SecurityId SecurityId
		{
			get
			{
				return securityId;
			}
			set
			{
				securityId = value;
			}
		}

		public OptionActionEnum OptionAction
		{
			get
			{
				return optionAction;
			}
			set
			{
				optionAction = value;
			}
		}

		public string Units
		{
			get
			{
				return units;
			}
			set
			{
				units = value;
			}
		}

		public string SharePerContract
		{
			get
			{
				return sharePerContract;
			}
			set
			{
				sharePerContract = value;
			}
		}

		public SubAccountEnum SubAccountSecurity
		{
			get
			{
				return subAccountSecurity;
			}
			set
			{
				subAccountSecurity = value;
			}
		}

		public string RelateFITransactionID
		{
			get
			{
				return relateFITransactionId;
			}
			set
			{
				relateFITransactionId = value;
			}
		}

		public string Gain
		{
			get
			{
				return gain;
			}
			set
			{
				gain = value;
			}
		}

		public ClosureOption()
		{
		}

		/// <summary>
		/// When a child name repeats, the later value overwrites the earlier one. Children with
		/// other names are ignored.
		/// </summary>
		internal ClosureOption(XmlNode xmlNode)
			: base(xmlNode)
		{
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585022)))
				{
					securityId = new SecurityId(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585002)))
				{
					// Enum.Parse is case-sensitive and throws ArgumentException for text naming no
					// member, so one bad action or sub-account value aborts the whole constructor.
					// An absent element leaves that enum at its default value.
					optionAction = (OptionActionEnum)Enum.Parse(typeof(OptionActionEnum), childNode.InnerText);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584922)))
				{
					units = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584975)))
				{
					sharePerContract = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584902)))
				{
					subAccountSecurity = (SubAccountEnum)Enum.Parse(typeof(SubAccountEnum), childNode.InnerText);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901585071)))
				{
					relateFITransactionId = childNode.InnerText;
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584953)))
				{
					gain = childNode.InnerText;
				}
			}
		}

		/// <summary>
		/// Output order is fixed: transaction, security id, action, units, shares per contract,
		/// sub-account, related id, gain. The two enum fields are always emitted, even if never
		/// set. SecurityId and the four text fields appear only when they are non-null.
		/// </summary>
		internal void WriteClosureOption(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			WriteInvestmentTransaction(xmlTextWriter);
			if (securityId != null)
			{
				securityId.WriteSecurityId(xmlTextWriter, StringTable2.fmp(1901585022));
			}
			xmlTextWriter.WriteElementString(StringTable2.fmp(1901585002), Enum.GetName(typeof(OptionActionEnum), optionAction));
			if (units != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584922), units);
			}
			if (sharePerContract != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584975), sharePerContract);
			}
			xmlTextWriter.WriteElementString(StringTable2.fmp(1901584902), Enum.GetName(typeof(SubAccountEnum), subAccountSecurity));
			if (relateFITransactionId != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901585071), relateFITransactionId);
			}
			if (gain != null)
			{
				xmlTextWriter.WriteElementString(StringTable2.fmp(1901584953), gain);
			}
			xmlTextWriter.WriteEndElement();
		}
	}
}
