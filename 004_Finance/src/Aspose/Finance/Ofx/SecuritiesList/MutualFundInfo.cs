/*
 * Models a mutual fund on top of the shared SECINFO handling in AbstractSecurityInfo. The internal
 * constructor scans the node's children for the fund type, yield and yield date. It also reads two
 * nested groups: MFASSETCLASS holding PORTION entries and FIMFASSETCLASS holding FIPORTION
 * entries, each entry turned into an object and added to its list. WriteMutualFundInfo writes
 * SECINFO first, then these fields, and writes each group wrapper only when its list has entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx;


namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Represents Mutual Fund information.
    /// </summary>
	public class MutualFundInfo : AbstractSecurityInfo
	{
        private MutualFundTypeEnum m_MutualFundType;
        /// <summary>
        /// Records whether MFTYPE was parsed or assigned, since the enum's default value alone
        /// cannot show that.
        /// </summary>
        private bool m_MutualFundTypeSpecified;
        private string m_Yield;
        private string m_YieldAsOfDate;
        private List<Portion> m_MutualFundAssetClass;
        private List<FinancialInstitutionPortion> m_FIMutualFundAssetClass;

        ///<summary>
        ///Default constructor of this class.
        /// </summary>
        public MutualFundInfo()
		{
		}

        internal MutualFundInfo(XmlNode node)
            : base(node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("MFTYPE"))
                {
                    // Enum.Parse is case-sensitive and throws ArgumentException for a name not in
                    // MutualFundTypeEnum.
                    m_MutualFundType = (MutualFundTypeEnum)Enum.Parse(typeof(MutualFundTypeEnum), n.InnerText);
                    m_MutualFundTypeSpecified = true;
                }
                else if (n.LocalName.Equals("YIELD"))
                    m_Yield = n.InnerText;
                else if (n.LocalName.Equals("DTYIELDASOF"))
                    m_YieldAsOfDate = n.InnerText;
                else if (n.LocalName.Equals("MFASSETCLASS"))
                {
                    // Only PORTION children are kept; if MFASSETCLASS appears more than once,
                    // their portions are appended to the same list rather than replacing it.
                    foreach (XmlNode node1 in n.ChildNodes)
                    {
                        if (node1.LocalName.Equals("PORTION"))
                        {
                            MutualFundAssetClass.Add(new Portion(node1));
                        }
                    }
                }
                else if (n.LocalName.Equals("FIMFASSETCLASS"))
                {
                    // FIPORTION children are collected the same way into the second list.
                    foreach (XmlNode node2 in n.ChildNodes)
                    {
                        if (node2.LocalName.Equals("FIPORTION"))
                        {
                            FIMutualFundAssetClass.Add(new FinancialInstitutionPortion(node2));
                        }
                    }
                }
            }
        }

        ///<summary>
        ///Type of mutual fund
        /// </summary>
        public MutualFundTypeEnum MutualFundType
        {
            get { return m_MutualFundType; }
            set 
            { 
                m_MutualFundType = value;
                // Any assignment marks MFTYPE as specified, and nothing unsets it.
                m_MutualFundTypeSpecified = true;
            }
        }

        public string Yield
        {
            get { return m_Yield; }
            set { m_Yield = value; }
        }

        public string YieldAsOfDate
        {
            get { return m_YieldAsOfDate; }
            set { m_YieldAsOfDate = value; }
        }

        public List<Portion> MutualFundAssetClass
        {
            get 
            {
                // Created on first get, so the constructor and callers can Add without a null
                // check.
                if (m_MutualFundAssetClass == null)
                    m_MutualFundAssetClass = new List<Portion>();
                return m_MutualFundAssetClass; 
            }
            set { m_MutualFundAssetClass = value; }
        }

        public List<FinancialInstitutionPortion> FIMutualFundAssetClass
        {
            get 
            {
                if (m_FIMutualFundAssetClass == null)
                    m_FIMutualFundAssetClass = new List<FinancialInstitutionPortion>();
                return m_FIMutualFundAssetClass; 
            }
            set { m_FIMutualFundAssetClass = value; }
        }

        internal void WriteMutualFundInfo(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            this.WriteSecurityInfo(xmlWriter);

            if (m_MutualFundTypeSpecified)
                xmlWriter.WriteElementString("MFTYPE", Enum.GetName(typeof(MutualFundTypeEnum), m_MutualFundType));
            if (m_Yield != null)
                xmlWriter.WriteElementString("YIELD", m_Yield);
            if (m_YieldAsOfDate != null)
                xmlWriter.WriteElementString("DTYIELDASOF", m_YieldAsOfDate);
            // A null or empty list writes no MFASSETCLASS element, so the wrapper never appears
            // empty; portions read from several wrappers come back under one.
            if (m_MutualFundAssetClass != null && m_MutualFundAssetClass.Count > 0)
            {
                xmlWriter.WriteStartElement("MFASSETCLASS");
                foreach (Portion port in m_MutualFundAssetClass)
                {
                    // Each Portion writes itself as a PORTION element nested in the wrapper opened
                    // above.
                    port.WritePortion(xmlWriter, "PORTION");
                }
                xmlWriter.WriteEndElement();
            }

            // The field is checked directly so that writing does not allocate a list through the
            // getter.
            if (m_FIMutualFundAssetClass != null && m_FIMutualFundAssetClass.Count > 0)
            {
                xmlWriter.WriteStartElement("FIMFASSETCLASS");
                foreach (FinancialInstitutionPortion port in m_FIMutualFundAssetClass)
                {
                    port.WriteFinancialInstitutionPortion(xmlWriter, "FIPORTION");
                }
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
        }
    }
}
