using System;

using System.Xml;

namespace Aspose.Finance.Ofx.CreditCard
{
    /// <summary> <p>Class for CreditCardStatementTransactionResponse complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditCardStatementTransactionResponse"> &lt;complexContent> &lt;extension
    /// base="{http://ofx.net/types/2003/04}AbstractTransactionResponse"> &lt;sequence> &lt;element name="OfxExtension"
    /// type="{http://ofx.net/types/2003/04}OfxExtensionType" minOccurs="0"/> &lt;element name="CreditCardStatementResponse"
    /// type="{http://ofx.net/types/2003/04}CreditCardStatementResponse"/> &lt;/sequence> &lt;/extension> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditCardStatementTransactionResponse : AbstractTransactionResponse
    {
        private OfxExtensionType mOfxExtension;
        
        private CreditCardStatementResponse mCreditCardStatementResponse;
        
        public CreditCardStatementTransactionResponse()
        {
        }
        /// <summary>
        /// Base fields are read by the base constructor, then the extension and the statement
        /// response are matched by local name. A repeated child replaces the earlier one.
        /// </summary>
        internal CreditCardStatementTransactionResponse(XmlNode rootNode):base(rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("OfxExtension"))
            {
                mOfxExtension = new OfxExtensionType(childNode);
            }
            else if (childNode.LocalName.Equals("CreditCardStatementResponse"))
            {
                mCreditCardStatementResponse = new CreditCardStatementResponse(childNode);
            }
        }
    }
        /// <summary> Gets or sets the value of the ofxExtension property.
        /// </summary>
        public OfxExtensionType OfxExtension
        {
            get
            {
                return this.mOfxExtension;
            }
            set
            {
                
                this.mOfxExtension = value;
            }
        }
        
        /// <summary> Gets or sets the value of the creditCardStatementResponse property.
        /// </summary>
        public CreditCardStatementResponse CreditCardStatementResponse
        {
            get
            {
                return this.mCreditCardStatementResponse;
            }
            set
            {
                
                this.mCreditCardStatementResponse = value;
            }
        }
    /// <summary>
    /// Writes the base fields, then the extension, then the response, in schema order. Null members
    /// are left out.
    /// </summary>
    internal void WriteResponseXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        // The base content precedes this type's own children in the schema's extension sequence.
        WriteXml(xmlWriter);
        
        //save mOfxExtension
        if (mOfxExtension != null)
        {
            mOfxExtension.SerializeExtension(xmlWriter, "OfxExtension");
        }
        
        //save mCreditCardStatementResponse
        if (mCreditCardStatementResponse != null)
        {
            mCreditCardStatementResponse.WriteResponseXml(xmlWriter, "CreditCardStatementResponse");
        }
        
        xmlWriter.WriteEndElement();
    }
    }
}
