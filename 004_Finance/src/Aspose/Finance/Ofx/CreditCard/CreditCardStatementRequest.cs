using System;

using System.Xml;

namespace Aspose.Finance.Ofx.CreditCard
{
    /// <summary> <p>Class for CreditCardStatementRequest complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditCardStatementRequest"> &lt;complexContent> &lt;restriction base="{http://www.w3.org/2001/XMLSchema}anyType">
    /// &lt;sequence> &lt;element name="CreditCardAccountFrom" type="{http://ofx.net/types/2003/04}CreditCardAccount"/> &lt;element name="IncTransaction"
    /// type="{http://ofx.net/types/2003/04}IncTransaction" minOccurs="0"/> &lt;element name="IncludePending" type="{http://ofx.net/types/2003/04}Boolean"
    /// minOccurs="0"/> &lt;element name="IncludeTransactionImage" type="{http://ofx.net/types/2003/04}Boolean" minOccurs="0"/> &lt;/sequence>
    /// &lt;/restriction> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditCardStatementRequest
    {
        private CreditCardAccount mCreditCardAccountFrom;
        
        private IncTransaction mIncTransaction;
        
        private bool mIncludePending;
        
        private bool mIncludeTransactionImage;
        
        private bool mIncludePendingSpecified = false;
        
        private bool mIncludeTransactionImageSpecified = false;
        
        public CreditCardStatementRequest()
        {
        }
        /// <summary>
        /// Matches children by local name in any order. The two flags are marked as specified only
        /// when their element is present, so an absent flag and an explicit false stay distinct. A
        /// flag whose text cannot be parsed stops construction with whatever exception the parser
        /// raises.
        /// </summary>
        internal CreditCardStatementRequest(XmlNode rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("CreditCardAccountFrom"))
            {
                mCreditCardAccountFrom = new CreditCardAccount(childNode);
            }
            else if (childNode.LocalName.Equals("IncTransaction"))
            {
                mIncTransaction = new IncTransaction(childNode);
            }
            else if (childNode.LocalName.Equals("IncludePending"))
            {
                mIncludePending = InvariantFormatter.ParseBoolean(childNode.InnerText);
                mIncludePendingSpecified = true;
            }
            else if (childNode.LocalName.Equals("IncludeTransactionImage"))
            {
                mIncludeTransactionImage = InvariantFormatter.ParseBoolean(childNode.InnerText);
                mIncludeTransactionImageSpecified = true;
            }
        }
    }
        /// <summary> Gets or sets the value of the creditCardAccountFrom property.
        /// </summary>
        public CreditCardAccount CreditCardAccountFrom
        {
            get
            {
                return this.mCreditCardAccountFrom;
            }
            set
            {
                
                this.mCreditCardAccountFrom = value;
            }
        }
        
        /// <summary> Gets or sets the value of the incTransaction property.
        /// </summary>
        public IncTransaction IncTransaction
        {
            get
            {
                return this.mIncTransaction;
            }
            set
            {
                
                this.mIncTransaction = value;
            }
        }
        
        /// <summary> Gets or sets the value of the includePending property.
        /// </summary>
        public bool IncludePending
        {
            get
            {
                return this.mIncludePending;
            }
            set
            {
                
                this.mIncludePending = value;
            // Setting the property, even to false, marks the flag as specified, so the element is
            // written from then on. Nothing clears the mark.
            this.mIncludePendingSpecified = true;    
            }
        }
        
        /// <summary> Gets or sets the value of the includeTransactionImage property.
        /// </summary>
        public bool IncludeTransactionImage
        {
            get
            {
                return this.mIncludeTransactionImage;
            }
            set
            {
                
                this.mIncludeTransactionImage = value;
            // As with IncludePending, any assignment makes the element appear in the output from
            // then on.
            this.mIncludeTransactionImageSpecified = true;    
            }
        }
    /// <summary>
    /// Writes children in schema order. The two booleans are written only when they were read or
    /// set, so an optional flag never turns into an explicit false.
    /// </summary>
    internal void WriteRequestXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        
        //save mCreditCardAccountFrom
        if (mCreditCardAccountFrom != null)
        {
            mCreditCardAccountFrom.save(xmlWriter, "CreditCardAccountFrom");
        }
        
        //save mIncTransaction
        if (mIncTransaction != null)
        {
            mIncTransaction.WriteElement(xmlWriter, "IncTransaction");
        }
        
        if (mIncludePendingSpecified)
        {
            xmlWriter.WriteElementString("IncludePending", InvariantFormatter.ToInvariantString(mIncludePending));
        }
        if (mIncludeTransactionImageSpecified)
        {
            xmlWriter.WriteElementString("IncludeTransactionImage", InvariantFormatter.ToInvariantString(mIncludeTransactionImage));
        }
        
        xmlWriter.WriteEndElement();
    }
    }
}
