/*
 * Reads and writes one contribution entry made of a SecurityId and a set of contribution values,
 * each given either as a percentage or as an amount. Parsing maps each of fourteen recognized
 * child names, seven for percentages and seven for amounts, onto a ContributionPct or
 * ContributionAmt with a fixed enum kind. It also records in contributionType which family was
 * seen last. Writing emits the SecurityId, then only the list of the family named by
 * contributionType, using each entry's enum member name as its element name.
 */
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
	public class ContributionSecurity
	{
		private SecurityId securityId;

		/// <summary>
		/// Chooses which list WriteContributionSecurity emits. Parsing sets it from the last
		/// percentage or amount child read. Code that builds an object by hand must set it to match
		/// the list it fills, or that list is not written.
		/// </summary>
		private ContributionTypeEnum contributionType;

		private List<ContributionPct> contributionPcts;

		private List<ContributionAmt> contributionAmts;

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

		public ContributionTypeEnum ContributionType
		{
			get
			{
				return contributionType;
			}
			set
			{
				contributionType = value;
			}
		}

		/// <summary>
		/// Created on first read so parsing and callers can Add directly. The writer checks the
		/// field itself, so an untouched list is never allocated during output.
		/// </summary>
		public List<ContributionPct> ContributionPcts
		{
			get
			{
				if (contributionPcts == null)
				{
					contributionPcts = new List<ContributionPct>();
				}
				return contributionPcts;
			}
			set
			{
				contributionPcts = value;
			}
		}

		public List<ContributionAmt> ContributionAmts
		{
			get
			{
				if (contributionAmts == null)
				{
					contributionAmts = new List<ContributionAmt>();
				}
				return contributionAmts;
			}
			set
			{
				contributionAmts = value;
			}
		}

		public ContributionSecurity()
		{
		}

		internal ContributionSecurity(XmlNode xmlNode)
		{
			// Each percentage or amount child adds a new entry rather than replacing one, so
			// repeated names produce repeated entries in document order. Value text is stored
			// unparsed. A repeated SecurityId child keeps only the last one.
			foreach (XmlNode childNode in xmlNode.ChildNodes)
			{
				if (childNode.LocalName.Equals(StringTable2.fmp(1901585022)))
				{
					securityId = new SecurityId(childNode);
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584930)))
				{
					// Every percentage child sets the family to PCT and every amount child sets it
					// to AMT. If both kinds appear, the last such child decides which list is
					// written later.
					contributionType = ContributionTypeEnum.PCT;
					ContributionPcts.Add(new ContributionPct(ContributionPctTypeEnum.PRETAXCONTRIBPCT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584859)))
				{
					contributionType = ContributionTypeEnum.PCT;
					ContributionPcts.Add(new ContributionPct(ContributionPctTypeEnum.AFTERTAXCONTRIBPCT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584882)))
				{
					contributionType = ContributionTypeEnum.PCT;
					ContributionPcts.Add(new ContributionPct(ContributionPctTypeEnum.MATCHCONTRIBPCT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584872)))
				{
					contributionType = ContributionTypeEnum.PCT;
					ContributionPcts.Add(new ContributionPct(ContributionPctTypeEnum.PROFITSHARINGCONTRIBPCT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584774)))
				{
					contributionType = ContributionTypeEnum.PCT;
					ContributionPcts.Add(new ContributionPct(ContributionPctTypeEnum.ROLLOVERCONTRIBPCT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584801)))
				{
					contributionType = ContributionTypeEnum.PCT;
					ContributionPcts.Add(new ContributionPct(ContributionPctTypeEnum.OTHERVESTPCT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584722)))
				{
					contributionType = ContributionTypeEnum.PCT;
					ContributionPcts.Add(new ContributionPct(ContributionPctTypeEnum.OTHERNONVESTPCT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584712)))
				{
					contributionType = ContributionTypeEnum.AMT;
					ContributionAmts.Add(new ContributionAmt(ContributionAmtTypeEnum.PRETAXCONTRIBAMT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584737)))
				{
					contributionType = ContributionTypeEnum.AMT;
					ContributionAmts.Add(new ContributionAmt(ContributionAmtTypeEnum.AFTERTAXCONTRIBAMT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584664)))
				{
					contributionType = ContributionTypeEnum.AMT;
					ContributionAmts.Add(new ContributionAmt(ContributionAmtTypeEnum.MATCHCONTRIBAMT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584654)))
				{
					contributionType = ContributionTypeEnum.AMT;
					ContributionAmts.Add(new ContributionAmt(ContributionAmtTypeEnum.PROFITSHARINGCONTRIBAMT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584684)))
				{
					contributionType = ContributionTypeEnum.AMT;
					ContributionAmts.Add(new ContributionAmt(ContributionAmtTypeEnum.ROLLOVERCONTRIBAMT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584583)))
				{
					contributionType = ContributionTypeEnum.AMT;
					ContributionAmts.Add(new ContributionAmt(ContributionAmtTypeEnum.OTHERVESTAMT, childNode.InnerText));
				}
				else if (childNode.LocalName.Equals(StringTable2.fmp(1901584632)))
				{
					contributionType = ContributionTypeEnum.AMT;
					ContributionAmts.Add(new ContributionAmt(ContributionAmtTypeEnum.OTHERNONVESTAMT, childNode.InnerText));
				}
			}
		}

		internal void WriteContributionSecurity(XmlTextWriter xmlTextWriter, string elementName)
		{
			xmlTextWriter.WriteStartElement(elementName);
			if (securityId != null)
			{
				securityId.WriteSecurityId(xmlTextWriter, StringTable2.fmp(1901585022));
			}
			// Example: after parsing two percentage children, the type is PCT and both
			// ContributionPct entries are written. Each one becomes an element named by
			// Enum.GetName of its Type, such as PRETAXCONTRIBPCT, with Value as its text. Any
			// ContributionAmts entries are not written in that case.
			if (contributionType == ContributionTypeEnum.PCT)
			{
				if (contributionPcts != null && contributionPcts.Count > 0)
				{
					foreach (ContributionPct contributionPct in contributionPcts)
					{
						// Element names come from the enum member names, not from the
						// StringTable2.fmp keys used when reading.
						xmlTextWriter.WriteElementString(System.Enum.GetName(typeof(ContributionPctTypeEnum), contributionPct.Type), contributionPct.Value);
					}
				}
			}
			else if (contributionType == ContributionTypeEnum.AMT && contributionAmts != null && contributionAmts.Count > 0)
			{
				// Entries are written in list order; an empty or null list writes nothing here.
				foreach (ContributionAmt contributionAmt in contributionAmts)
				{
					xmlTextWriter.WriteElementString(System.Enum.GetName(typeof(ContributionAmtTypeEnum), contributionAmt.Type), contributionAmt.Value);
				}
			}
			xmlTextWriter.WriteEndElement();
		}
	}
}
