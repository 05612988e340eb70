/*
 * Models an OFX 401(k) account block: employer and plan details and contact information as raw
 * strings, deferral percentages, a match-info block, lists of contribution securities, vesting
 * entries and loan entries, and a nested summary. The node constructor sends each known child to
 * the nested type's constructor and appends list entries through the lazily created list
 * properties. WriteInvestment401k writes everything back in a fixed order, handing nested blocks
 * to their own write methods. Lists come in two shapes: contribution securities sit inside one
 * container element, whereas vest and loan entries appear as repeated direct children.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Investment
{
    /// <summary>
	/// Represents the OFX Investment401K.
    /// </summary>
    public class Investment401k
    {
        #region Fields

        private string m_employerName = null;
        private string m_planId = null;
        private string m_planJoinDate = null;
        private string m_employerContactInformation = null;
        private string m_brokerContactInformation = null;
        private string m_deferPercentPreTax = null;
        private string m_deferPercentAfterTax = null;
        /// <summary>
        /// Null until a MatchInfo child is read or a value is assigned; the writer skips it while
        /// null.
        /// </summary>
        private MatchInfo m_matchInfo;
        /// <summary>
        /// The three list fields start null and are created on the first read of their property, so
        /// merely reading the property allocates an empty list.
        /// </summary>
        private List<ContributionSecurity> m_contributionInfo;
        private string m_currentVestPercent = null;
        private List<VestInfo> m_vestInfos;
        private List<LoanInfo> m_loanInfos;
        private Investment401kSummary m_investment401kSummary;

        #endregion

        #region Constructor

        /// <summary>
        /// A new instance has every string and nested block null and no lists, so writing it right
        /// away gives an empty wrapper element.
        /// </summary>
        public Investment401k()
        {
        }

        #endregion

        #region Constructor(XmlNode)

        /// <summary>
        /// Children are matched by exact LocalName and unknown children are ignored. Scalar fields
        /// take the last occurrence, while list fields gain one entry per occurrence, so the input
        /// order of entries within each list is kept.
        /// </summary>
        internal Investment401k(XmlNode node)
        {
            foreach (XmlNode contentNode in node.ChildNodes)
            {
                if (contentNode.LocalName.Equals(Constant.Investment401K_EmployerName))
                {
                    EmployerName = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_PlanId))
                {
                    PlanId = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_PlanJoinDate))
                {
                    PlanJoinDate = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_EmployerContactInfo))
                {
                    // Contact information is kept as one string from InnerText, so any nested
                    // markup inside the element is flattened to its text.
                    EmployerContactInformation = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_BrokerContactInfo))
                {
                    BrokerContactInformation = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_DeferPercentPreTax))
                {
                    DeferPercentPreTax = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_DeferPercentAfterTax))
                {
                    DeferPercentAfterTax = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_MatchInfo))
                {
                    MatchInfo = new MatchInfo(contentNode);
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_ContributionInfo))
                {
                    // The contribution-info child is a container: only its own children named as
                    // contribution securities become entries, and anything else inside it is
                    // dropped. Two container elements both add to the same list.
                    foreach (XmlNode contributionInfoContent in contentNode.ChildNodes)
                    {
                        if (contributionInfoContent.LocalName.Equals(Constant.Investment401K_ContributionSecurity))
                        {
                            // Goes through the property getter, which creates the list on first
                            // use; adding to the field directly would fail with a null reference.
                            ContributionInformation.Add(new ContributionSecurity(contributionInfoContent));
                        }
                    }
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_CurrentVestPercent))
                {
                    // CurrentVestPercent is stored as text, and nothing checks that it lies within
                    // 0 to 100.
                    CurrentVestPercent = contentNode.InnerText;
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_VestInfo))
                {
                    // Each vest-info element is a direct child and becomes its own entry; for
                    // example, three such children give a VestInfos.Count of 3.
                    VestInfos.Add(new VestInfo(contentNode));
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_LoanInfo))
                {
                    LoanInfos.Add(new LoanInfo(contentNode));
                }
                else if (contentNode.LocalName.Equals(Constant.Investment401K_Investment401KSummary))
                {
                    // Investment401kSummary in turn builds its year-to-date, inception-to-date and
                    // period-to-date blocks from this child.
                    Investment401kSummary = new Investment401kSummary(contentNode);
                }
            }
        }

        #endregion

        #region Properties

        #region EmployerName

        /// <summary>
		/// Gets or sets the EmployerName.
        /// </summary>
        public string EmployerName
        {
            get
            {
                return m_employerName;
            }
            set
            {
                m_employerName = value;
            }
        }

        #endregion

        #region PlanId

        /// <summary>
		/// Gets or sets the PlanId.
        /// </summary>
        public string PlanId
        {
            get
            {
                return m_planId;
            }
            set
            {
                m_planId = value;
            }
        }

        #endregion

        #region PlanJoinDate

        /// <summary>
		/// Gets or sets the PlanJoinDate.
        /// </summary>
        public string PlanJoinDate
        {
            get
            {
                return m_planJoinDate;
            }
            set
            {
                m_planJoinDate = value;
            }
        }

        #endregion

        #region EmployerContactInformation

        /// <summary>
		/// Gets or sets the EmployerContactInformation.
        /// </summary>
        public string EmployerContactInformation
        {
            get
            {
                return m_employerContactInformation;
            }
            set
            {
                m_employerContactInformation = value;
            }
        }

        #endregion

        #region BrokerContactInformation

        /// <summary>
		/// Gets or sets the BrokerContactInformation.
        /// </summary>
        public string BrokerContactInformation
        {
            get
            {
                return m_brokerContactInformation;
            }
            set
            {
                m_brokerContactInformation = value;
            }
        }

        #endregion

        #region DeferPercentPreTax

        /// <summary>
		/// Gets or sets the DeferPercentPreTax.
        /// </summary>
        public string DeferPercentPreTax
        {
            get
            {
                return m_deferPercentPreTax;
            }
            set
            {
                m_deferPercentPreTax = value;
            }
        }

        #endregion

        #region DeferPercentAfterTax

        /// <summary>
		/// Gets or sets the DeferPercentAfterTax.
        /// </summary>
        public string DeferPercentAfterTax
        {
            get
            {
                return m_deferPercentAfterTax;
            }
            set
            {
                m_deferPercentAfterTax = value;
            }
        }

        #endregion

        #region MatchInfo

        /// <summary>
		/// Gets or sets the MatchInfo.
        /// </summary>
        public MatchInfo MatchInfo
        {
            get
            {
                return m_matchInfo;
            }
            set
            {
                m_matchInfo = value;
            }
        }

        #endregion

        #region ContributionInformation

        /// <summary>
		/// Gets or sets the ContributionInformation.
        /// </summary>
        public List<ContributionSecurity> ContributionInformation
        {
            // Never returns null: a null field, including one set to null through the setter, is
            // replaced with a new empty list on the next get.
            get
            {
                if (m_contributionInfo == null)
                {
                    m_contributionInfo = new List<ContributionSecurity>();
                }

                return m_contributionInfo;
            }
            // Stores the caller's list reference itself, so later changes the caller makes to that
            // list show up here and in the output.
            set
            {
                m_contributionInfo = value;
            }
        }

        #endregion

        #region CurrentVestPercent

        /// <summary>
		/// Gets or sets the CurrentVestPercent.
        /// </summary>
        public string CurrentVestPercent
        {
            get
            {
                return m_currentVestPercent;
            }
            set
            {
                m_currentVestPercent = value;
            }
        }

        #endregion

        #region VestInfos

        /// <summary>
		/// Gets or sets the VestInfos.
        /// </summary>
        public List<VestInfo> VestInfos
        {
            // Like ContributionInformation, this getter makes an empty list on demand, and the
            // constructor relies on that when it calls Add.
            get
            {
                if (m_vestInfos == null)
                {
                    m_vestInfos = new List<VestInfo>();
                }

                return m_vestInfos;
            }
            set
            {
                m_vestInfos = value;
            }
        }

        #endregion

        #region LoanInfos

        /// <summary>
		/// Gets or sets the LoanInfos.
        /// </summary>
        public List<LoanInfo> LoanInfos
        {
            get
            {
                if (m_loanInfos == null)
                {
                    m_loanInfos = new List<LoanInfo>();
                }

                return m_loanInfos;
            }
            set
            {
                m_loanInfos = value;
            }
        }

        #endregion

        #region Investment401kSummary

        /// <summary>
		/// Gets or sets the Investment401kSummary.
        /// </summary>
        public Investment401kSummary Investment401kSummary
        {
            get
            {
                return m_investment401kSummary;
            }
            set
            {
                m_investment401kSummary = value;
            }
        }

        #endregion
        #endregion

        #region Function

        #region WriteInvestment401k

        /// <summary>
        /// Writes the wrapper under the caller's name with children in a fixed order: employer
        /// name, plan id, join date, employer contact, broker contact, the two deferral
        /// percentages, match info, contribution info, current vest percent, vest entries, loan
        /// entries, summary.
        /// </summary>
        internal void WriteInvestment401k(XmlTextWriter xtw, string elementName)
        {
            xtw.WriteStartElement(elementName);
            if (m_employerName != null)
            {
                xtw.WriteElementString(Constant.Investment401K_EmployerName, m_employerName);
            }

            if (m_planId != null)
            {
                xtw.WriteElementString(Constant.Investment401K_PlanId, m_planId);
            }

            if (m_planJoinDate != null)
            {
                xtw.WriteElementString(Constant.Investment401K_PlanJoinDate, m_planJoinDate);
            }

            if (m_employerContactInformation != null)
            {
                xtw.WriteElementString(Constant.Investment401K_EmployerContactInfo, m_employerContactInformation);
            }

            if (m_brokerContactInformation != null)
            {
                xtw.WriteElementString(Constant.Investment401K_BrokerContactInfo, m_brokerContactInformation);
            }

            if (m_deferPercentPreTax != null)
            {
                xtw.WriteElementString(Constant.Investment401K_DeferPercentPreTax, m_deferPercentPreTax);
            }

            if (m_deferPercentAfterTax != null)
            {
                xtw.WriteElementString(Constant.Investment401K_DeferPercentAfterTax, m_deferPercentAfterTax);
            }

            if (m_matchInfo != null)
            {
                m_matchInfo.WriteMatchInfo(xtw, Constant.Investment401K_MatchInfo);
            }

            // Checks the field, not the property, so writing never creates a list. A null or empty
            // list yields no container element at all rather than an empty one.
            if (m_contributionInfo != null && m_contributionInfo.Count > 0)
            {
                xtw.WriteStartElement(Constant.Investment401K_ContributionInfo);
                foreach (ContributionSecurity security in m_contributionInfo)
                {
                    // A null entry in the list would make this call throw NullReferenceException
                    // and leave the writer with open elements.
                    security.WriteContributionSecurity(xtw, Constant.Investment401K_ContributionSecurity);
                }

                xtw.WriteEndElement();
            }

            if (m_currentVestPercent != null)
            {
                xtw.WriteElementString(Constant.Investment401K_CurrentVestPercent, m_currentVestPercent);
            }

            // Vest entries are written without a wrapping element, one per item, which matches how
            // the constructor reads them back as direct children.
            if (m_vestInfos != null && m_vestInfos.Count > 0)
            {
                foreach (VestInfo vestInfo in m_vestInfos)
                {
                    vestInfo.WriteXml(xtw, Constant.Investment401K_VestInfo);
                }
            }

            // Loan entries follow the same unwrapped, one-element-per-item pattern as vest
            // entries.
            if (m_loanInfos != null && m_loanInfos.Count > 0)
            {
                foreach (LoanInfo loanInfo in m_loanInfos)
                {
                    loanInfo.WriteLoanInfo(xtw, Constant.Investment401K_LoanInfo);
                }
            }

            if (m_investment401kSummary != null)
            {
                // The summary comes last, after all list entries.
                m_investment401kSummary.WriteInvestment401kSummary(xtw, Constant.Investment401K_Investment401KSummary);
            }

            // Ends the wrapper; each list container opened above was already closed inside its own
            // branch.
            xtw.WriteEndElement();
        }

        #endregion
        #endregion
    }
}
