using System;
using System.Xml;
using Aspose.Finance.Ofx;
using Aspose.Finance.Ofx.SecuritiesList;

namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Container for all information shared across all types of Securities (Securities, Mutual Funds, Debt Securities).
    /// </summary>
	public class GeneralSecurityInfo
	{
        private SecurityId m_SecurityId;
        private string m_SecurityName;
        private string m_Ticker;
        private string m_FIId;
        private string m_Rating;
        private string m_UnitPrice;
        private string m_DateAsOf;
        private Currency m_Currency;
        private string m_Memo;

        ///<summary>
        ///Default constructor of this class.
        /// </summary>
        public GeneralSecurityInfo()
		{
		}

        /// <summary>
        /// SECID and CURRENCY are built as nested objects; the other children are stored as raw
        /// text, and repeats keep the last value.
        /// </summary>
        internal GeneralSecurityInfo(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("SECID"))
                    m_SecurityId = new SecurityId(n);
                else if (n.LocalName.Equals("SECNAME"))
                    m_SecurityName = n.InnerText;
                else if (n.LocalName.Equals("TICKER"))
                    m_Ticker = n.InnerText;
                else if (n.LocalName.Equals("FIID"))
                    m_FIId = n.InnerText;
                else if (n.LocalName.Equals("RATING"))
                    m_Rating = n.InnerText;
                else if (n.LocalName.Equals("UNITPRICE"))
                    m_UnitPrice = n.InnerText;
                else if (n.LocalName.Equals("DTASOF"))
                    m_DateAsOf = n.InnerText;
                else if (n.LocalName.Equals("CURRENCY"))
                    m_Currency = new Currency(n);
                else if (n.LocalName.Equals("MEMO"))
                    m_Memo = n.InnerText;    
            }
        }

        /// <summary>
        /// Security ID
        /// </summary>
        public SecurityId SecurityId
        {
            get { return m_SecurityId; }
            set { m_SecurityId = value; }
        }

        ///<summary>
        ///Printable security description
        /// </summary>
        public string SecurityName
        {
            get { return m_SecurityName; }
            set { m_SecurityName = value; }
        }

        ///<summary>
        ///Printable ticker symbol, may not be given in some instances
        /// </summary>
        public string Ticker
        {
            get { return m_Ticker; }
            set { m_Ticker = value; }
        }

        ///<summary>
        ///FI id of record (BANKID, etc.)
        /// </summary>
        public string FIId
        {
            get { return m_FIId; }
            set { m_FIId = value; }
        }

        ///<summary>
        ///Type of rating provided by FI
        /// </summary>
        public string Rating
        {
            get { return m_Rating; }
            set { m_Rating = value; }
        }

        ///<summary>
        ///Per unit cost
        /// </summary>
        public string UnitPrice
        {
            get { return m_UnitPrice; }
            set { m_UnitPrice = value; }
        }

        ///<summary>
        ///As of date for provided per unit data
        /// </summary>
        public string DateAsOf
        {
            get { return m_DateAsOf; }
            set { m_DateAsOf = value; }
        }

        ///<summary>
        ///Out of currency for unit cost conversion
        /// </summary>
        public Currency Currency
        {
            get { return m_Currency; }
            set { m_Currency = value; }
        }

        ///<summary>
        ///General message specified for client
        /// </summary>
        public string Memo
        {
            get { return m_Memo; }
            set { m_Memo = value; }
        }

        internal void WriteGeneralSecurityInfo(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // Element order here sets the output order; every element is written only when
            // present, so an empty instance gives an empty SECINFO.
            if (m_SecurityId != null)
                this.m_SecurityId.WriteSecurityId(xmlWriter, "SECID");
            if (m_SecurityName != null)
                xmlWriter.WriteElementString("SECNAME", m_SecurityName);
            if (m_Ticker != null)
                xmlWriter.WriteElementString("TICKER", m_Ticker);
            if (m_FIId != null)
                xmlWriter.WriteElementString("FIID", m_FIId);
            if (m_Rating != null)
                xmlWriter.WriteElementString("RATING", m_Rating);
            if (m_UnitPrice != null)
                xmlWriter.WriteElementString("UNITPRICE", m_UnitPrice);
            if (m_DateAsOf != null)
                xmlWriter.WriteElementString("DTASOF", m_DateAsOf);
            // The currency writes its own CURRENCY element through WriteCurrencyXml.
            if (m_Currency != null)
                this.m_Currency.WriteCurrencyXml(xmlWriter, "CURRENCY");
            if (m_Memo != null)
                xmlWriter.WriteElementString("MEMO", m_Memo);

            xmlWriter.WriteEndElement();
        }
    }
}
