using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx;

namespace Aspose.Finance.Ofx.Profile
{
    /// <summary>
    /// The W-2 download message set describes the information that a 
    /// financial institution needs to be able to provide 
    /// in order for the OFX server to provide year-end tax information to its customers.
    /// </summary>
	public class TaxW2MessageSetV1 : AbstractMessageSetVersion
    {
        private bool m_TaxW2Download;
        private List<string> m_TaxYearSupporteds;

        ///<summary>
        ///Default constructor of this class.
        /// </summary>
        public TaxW2MessageSetV1()
            : base()
        {
            
        }

		/// <summary>
		/// Each child is matched by local name only, so namespace prefixes are ignored and unknown
		/// children are skipped. A repeated TAXW2DOWNLOAD keeps the last value, while each
		/// TAXYEARSUPPORTED adds one entry.
		/// </summary>
		internal TaxW2MessageSetV1(XmlNode node)
            : base(node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("TAXW2DOWNLOAD"))
                    TaxW2Download = InvariantFormatter.ParseBoolean(n.InnerText);
                else if (n.LocalName.Equals("TAXYEARSUPPORTED"))
                    TaxYearSupporteds.Add(n.InnerText);
            }
		}

        /// <summary>
        /// Indicates whether W-2 forms are supported.
        /// </summary>
		public bool TaxW2Download
        {
            get { return m_TaxW2Download; }
            set { m_TaxW2Download = value; }
        }

        /// <summary>
        /// Lists the tax years from which W-2 forms are available.
        /// The year should be in four-digit format.
        /// This element may be omitted if TAXW2DOWNLOAD is N.
        /// If supported, at least one year must be listed here.
        /// </summary>
        public List<string> TaxYearSupporteds
        {
            get 
            {
                // The list is created on first read, so callers and the parser can add to it
                // without a null check.
                if (m_TaxYearSupporteds == null)
                    m_TaxYearSupporteds = new List<string>();
                return m_TaxYearSupporteds; 
            }
            set { m_TaxYearSupporteds = value; }
        }
	
        /// <summary>
        /// The common message set elements from WriteCore come first, before TAXW2DOWNLOAD and then
        /// the years.
        /// </summary>
        internal void WriteTaxW2MessageSet(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // Write the common elements
            WriteCore(xmlWriter);

            // TAXW2DOWNLOAD is always written, even when no tax years are listed.
            xmlWriter.WriteElementString("TAXW2DOWNLOAD", InvariantFormatter.ToInvariantString(m_TaxW2Download));

            // A null or empty year list writes no TAXYEARSUPPORTED elements, and reading it back
            // gives an empty list.
            if(m_TaxYearSupporteds != null && m_TaxYearSupporteds.Count > 0)
            {
                foreach (string str in m_TaxYearSupporteds)
                {
                    xmlWriter.WriteElementString("TAXYEARSUPPORTED", str);
                }
            }
            

            // Write an end tag
            xmlWriter.WriteEndElement();
        }
    }
}
