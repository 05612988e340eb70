using System;

using System.Xml;

namespace Aspose.Finance.Ofx
{
    /// <summary> <p>Class for Discount complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="Discount"> &lt;complexContent> &lt;restriction base="{http://www.w3.org/2001/XMLSchema}anyType">
    /// &lt;sequence> &lt;element name="DiscountRate" type="{http://ofx.net/types/2003/04}Rate" minOccurs="0"/> &lt;element name="DiscountAmount"
    /// type="{http://ofx.net/types/2003/04}Amount" minOccurs="0"/> &lt;element name="DiscountDate" type="{http://ofx.net/types/2003/04}Date" minOccurs="0"/>
    /// &lt;element name="DiscountDesc" type="{http://www.w3.org/2001/XMLSchema}string" minOccurs="0"/> &lt;/sequence> &lt;/restriction> &lt;/complexContent>
    /// &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class Discount
    {
        private string mDiscountRate;
        
        private string mDiscountAmount;
        
        private string mDiscountDate;
        
        private string mDiscountDescription;
        
        public Discount()
        {
        }
        /// <summary>
        /// Every field is optional and kept as raw text. The DiscountDesc element maps to
        /// DiscountDescription.
        /// </summary>
        internal Discount(XmlNode rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("DiscountRate"))
            {
                mDiscountRate = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("DiscountAmount"))
            {
                mDiscountAmount = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("DiscountDate"))
            {
                mDiscountDate = childNode.InnerText;
            }
            else if (childNode.LocalName.Equals("DiscountDesc"))
            {
                mDiscountDescription = childNode.InnerText;
            }
        }
    }

        /// <summary> Gets or sets the value of the discountRate property.
        /// </summary>
        public string DiscountRate
        {
            get
            {
                return this.mDiscountRate;
            }
            set
            {
                
                this.mDiscountRate = value;
            }
        }
        
        /// <summary> Gets or sets the value of the discountAmount property.
        /// </summary>
        public string DiscountAmount
        {
            get
            {
                return this.mDiscountAmount;
            }
            set
            {
                
                this.mDiscountAmount = value;
            }
        }
        
        /// <summary> Gets or sets the value of the discountDate property.
        /// </summary>
        public string DiscountDate
        {
            get
            {
                return this.mDiscountDate;
            }
            set
            {
                
                this.mDiscountDate = value;
            }
        }
        
        /// <summary> Gets or sets the value of the discountDescription property.
        /// </summary>
        public string DiscountDescription
        {
            get
            {
                return this.mDiscountDescription;
            }
            set
            {
                
                this.mDiscountDescription = value;
            }
        }
    /// <summary>
    /// Writes only the members that are not null, in schema order, and writes the description back
    /// under the name DiscountDesc.
    /// </summary>
    internal void WriteDiscountXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        if (mDiscountRate != null)
        {
            xmlWriter.WriteElementString("DiscountRate", mDiscountRate);
        }
        if (mDiscountAmount != null)
        {
            xmlWriter.WriteElementString("DiscountAmount", mDiscountAmount);
        }
        if (mDiscountDate != null)
        {
            xmlWriter.WriteElementString("DiscountDate", mDiscountDate);
        }
        if (mDiscountDescription != null)
        {
            xmlWriter.WriteElementString("DiscountDesc", mDiscountDescription);
        }
        
        xmlWriter.WriteEndElement();
    }
    }
}
