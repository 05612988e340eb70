using System;

using System.Xml;

namespace Aspose.Finance.Ofx.CreditCard
{
    /// <summary> <p>Class for CreditCardStatementEndTransactionResponse complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditCardStatementEndTransactionResponse"> &lt;complexContent> &lt;extension
    /// base="{http://ofx.net/types/2003/04}AbstractTransactionResponse"> &lt;sequence> &lt;element name="OfxExtension"
    /// type="{http://ofx.net/types/2003/04}OfxExtensionType" minOccurs="0"/> &lt;element
    /// name="CreditCardStatementEndResponse" type="{http://ofx.net/types/2003/04}CreditCardStatementEndResponse"/>
    /// &lt;/sequence> &lt;/extension> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditCardStatementEndTransactionResponse : AbstractTransactionResponse
    {
        private OfxExtensionType mOfxExtension;
        
        private CreditCardStatementEndResponse mCreditCardStatementEndResponse;
        
        public CreditCardStatementEndTransactionResponse()
        {
        }
        /// <summary>
        /// Reads the base fields through the base constructor, then matches children by local name.
        /// Unknown children are ignored, and a repeated child replaces the earlier value.
        /// </summary>
        internal CreditCardStatementEndTransactionResponse(XmlNode rootNode):base(rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("OfxExtension"))
            {
                mOfxExtension = new OfxExtensionType(childNode);
            }
            else if (childNode.LocalName.Equals("CreditCardStatementEndResponse"))
            {
                mCreditCardStatementEndResponse = new CreditCardStatementEndResponse(childNode);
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
        
        /// <summary> Gets or sets the value of the creditCardStatementEndResponse property.
        /// </summary>
        public CreditCardStatementEndResponse CreditCardStatementEndResponse
        {
            get
            {
                return this.mCreditCardStatementEndResponse;
            }
            set
            {
                
                this.mCreditCardStatementEndResponse = value;
            }
        }
    /// <summary>
    /// Writes the base fields, then the optional extension, then the end response, in schema order.
    /// Members that are null are left out, so the output can be missing the required end response.
    /// </summary>
    internal void WriteResponseXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        // The base content must be written first, because the schema sequence for the extension
        // follows it.
        WriteXml(xmlWriter);
        
        //save mOfxExtension
        if (mOfxExtension != null)
        {
            mOfxExtension.SerializeExtension(xmlWriter, "OfxExtension");
        }
        
        //save mCreditCardStatementEndResponse
        if (mCreditCardStatementEndResponse != null)
        {
            mCreditCardStatementEndResponse.WriteCreditCardStatementEndResponse(xmlWriter, "CreditCardStatementEndResponse");
        }
        
        xmlWriter.WriteEndElement();
    }
    }
}
