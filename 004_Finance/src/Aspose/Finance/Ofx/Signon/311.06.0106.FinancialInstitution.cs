/*
 * Holds a financial institution's organization name and identifier as two strings and maps them to
 * and from XML. The constructor copies each recognised child's text into its field. The writer
 * emits the two values in a fixed order under the same keys, skipping any that are null, inside an
 * element whose name the caller passes in.
 */
using System;
using System.Xml;
namespace Aspose.Finance.Ofx.Signon
{
    /// <summary>
    /// Financial Institution
    /// </summary>
    public class FinancialInstitution
    {
        private string organization;
        private string financialInstitutionId;
    
        /// <summary>
        /// Constructor
        /// </summary>
        public FinancialInstitution()
            : base()
        {
        }

        internal FinancialInstitution(XmlNode xmlNode)
        {
            XmlNodeList xmlNodeList = xmlNode.ChildNodes;
            foreach (XmlNode childNode in xmlNodeList)
            {
                // Children with other names are ignored. A repeated element overwrites the earlier
                // value.
                if (childNode.LocalName.Equals(StringTable2.fmp(1901573805)))
                {
                    this.organization = childNode.InnerText;
                }
                else if (childNode.LocalName.Equals(StringTable2.fmp(1901573719)))
                {
                    this.financialInstitutionId = childNode.InnerText;
                }
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public string Organization
        {
            get
            {
                return organization;
            }
            set
            {
                organization = value;
            }
        }

        /// <summary>
        /// [Required]
        /// </summary>
        public string FinancialInstitutionId
        {
            get
            {
                return financialInstitutionId;
            }
            set
            {
                financialInstitutionId = value;
            }
        }

        internal void WriteFinancialInstitution(XmlTextWriter xmlTextWriter,string s)
        {
            xmlTextWriter.WriteStartElement(s);
            // Null values produce no element, so a default-constructed instance writes only the
            // wrapper element.
            if (this.organization != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573805), this.organization);
            }
            if (this.financialInstitutionId != null)
            {
                xmlTextWriter.WriteElementString(StringTable2.fmp(1901573719), this.financialInstitutionId);
            }
            xmlTextWriter.WriteEndElement();

        }
    }
}
