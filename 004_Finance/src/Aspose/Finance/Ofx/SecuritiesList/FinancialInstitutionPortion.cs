using System;
using System.Xml;

namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Percentage portion of mutual fund by asset class as defined by the financial institution
    /// </summary>
	public class FinancialInstitutionPortion
	{
        private string m_FIAssetClass;
        private string m_Percent;

        ///<summary>
        ///Default constructor of this class.
        /// </summary>
        public FinancialInstitutionPortion()
		{
		}

        /// <summary>
        /// Children are matched by local name, unknown ones are skipped, and repeats keep the last
        /// value.
        /// </summary>
        internal FinancialInstitutionPortion(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("FIASSETCLASS"))
                    m_FIAssetClass = n.InnerText;

                else if (n.LocalName.Equals("PERCENT"))
                    m_Percent = n.InnerText;
            }
        }

        /// <summary>
        /// Financial Institution asset class definition
        /// </summary>
        public string FIAssetClass
        {
            get { return m_FIAssetClass; }
            set { m_FIAssetClass = value; }
        }

        /// <summary>
        /// Portion in percent of asset class
        /// </summary>
        public string Percent
        {
            // Kept as a raw string; no range or sum check is done against other portions.
            get { return m_Percent; }
            set { m_Percent = value; }
        }

        /// <summary>
        /// A portion with both values null still writes an empty element.
        /// </summary>
        internal void WriteFinancialInstitutionPortion(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            if (m_FIAssetClass != null)
                xmlWriter.WriteElementString("FIASSETCLASS", m_FIAssetClass);
            if (m_Percent != null)
                xmlWriter.WriteElementString("PERCENT", m_Percent);

            xmlWriter.WriteEndElement();
        }
    }
}
