using System;

using System.Xml;

namespace Aspose.Finance.Ofx
{
    /// <summary> <p>Class for Currency complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="Currency"> &lt;complexContent> &lt;restriction base="{http://www.w3.org/2001/XMLSchema}anyType"> &lt;sequence> &lt;element
    /// name="CurPrice" type="{http://ofx.net/types/2003/04}UnitPrice"/> &lt;element name="CurSym" type="{http://ofx.net/types/2003/04}CurrencyEnum"/> &lt;/sequence>
    /// &lt;/restriction> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class Currency
    {
        /// <summary>
        /// The CurPrice element is kept as an unparsed string under the name CurrencyRate.
        /// </summary>
        private string mCurrencyRate;
        
        /// <summary>
        /// Defaults to USD, so a Currency that has no CurSym still writes USD.
        /// </summary>
        private CurrencyEnum mCurSym = CurrencyEnum.USD;
        
        public Currency()
        {
        }
        /// <summary>
        /// CurSym goes through Enum.Parse, which throws on text that does not name an enum member
        /// exactly.
        /// </summary>
        internal Currency(XmlNode rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("CurPrice"))
            {
                mCurrencyRate = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("CurSym"))
            {
                mCurSym = (CurrencyEnum)Enum.Parse(typeof (CurrencyEnum), childNode.InnerText);
            }
        }
    }
        
        /// <summary> Gets or sets the value of the currencyRate property.
        /// </summary>
        public string CurrencyRate
        {
            get
            {
                return this.mCurrencyRate;
            }
            set
            {
                
                this.mCurrencyRate = value;
            }
        }
        
        /// <summary> Gets or sets the value of the curSym property.
        /// </summary>
        public CurrencyEnum CurSym
        {
            get
            {
                return this.mCurSym;
            }
            set
            {
                
                this.mCurSym = value;
            }
        }
    /// <summary>
    /// CurPrice is written only when not null. CurSym is always written, in schema order after
    /// CurPrice.
    /// </summary>
    internal void WriteCurrencyXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        if (mCurrencyRate != null)
        {
            xmlWriter.WriteElementString("CurPrice", mCurrencyRate);
        }
        xmlWriter.WriteElementString("CurSym", Enum.GetName(typeof (CurrencyEnum), mCurSym));
        
        xmlWriter.WriteEndElement();
    }
    }
}
