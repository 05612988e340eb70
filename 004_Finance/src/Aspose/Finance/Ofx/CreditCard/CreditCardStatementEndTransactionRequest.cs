using System;

using System.Xml;

namespace Aspose.Finance.Ofx.CreditCard
{
    /// <summary> <p>Class for CreditCardStatementEndTransactionRequest complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditCardStatementEndTransactionRequest"> &lt;complexContent> &lt;extension
    /// base="{http://ofx.net/types/2003/04}AbstractTransactionRequest"> &lt;sequence> &lt;element name="OfxExtension"
    /// type="{http://ofx.net/types/2003/04}OfxExtensionType" minOccurs="0"/> &lt;element
    /// name="CreditCardStatementEndRequest" type="{http://ofx.net/types/2003/04}CreditCardStatementEndRequest"/>
    /// &lt;/sequence> &lt;/extension> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditCardStatementEndTransactionRequest : AbstractTransactionRequest
    {
        private OfxExtensionType mOfxExtension;
        
        private CreditCardStatementEndRequest mCreditCardStatementEndRequest;
        
        public CreditCardStatementEndTransactionRequest()
        {
        }
        /// <summary>
        /// Reads the base fields through the base constructor, then picks out the two known
        /// children by local name, so any namespace prefix is ignored. Unknown children are
        /// skipped, and a repeated child overwrites the earlier one, so the last one wins.
        /// </summary>
        internal CreditCardStatementEndTransactionRequest(XmlNode rootNode):base(rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("OfxExtension"))
            {
                mOfxExtension = new OfxExtensionType(childNode);
            }
            else if (childNode.LocalName.Equals("CreditCardStatementEndRequest"))
            {
                mCreditCardStatementEndRequest = new CreditCardStatementEndRequest(childNode);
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
        
        /// <summary> Gets or sets the value of the creditCardStatementEndRequest property.
        /// </summary>
        public CreditCardStatementEndRequest CreditCardStatementEndRequest
        {
            get
            {
                return this.mCreditCardStatementEndRequest;
            }
            set
            {
                
                this.mCreditCardStatementEndRequest = value;
            }
        }
    /// <summary>
    /// Writes the element in schema order: base fields first, then the optional extension, then the
    /// end request. A null end request is left out, even though the schema requires it.
    /// </summary>
    internal void WriteRequestXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        // The base fields have to come before this type's own children, because the schema defines
        // this type as an extension whose sequence follows the base content.
        WriteXml(xmlWriter);
        
        //save mOfxExtension
        if (mOfxExtension != null)
        {
            mOfxExtension.SerializeExtension(xmlWriter, "OfxExtension");
        }
        
        //save mCreditCardStatementEndRequest
        if (mCreditCardStatementEndRequest != null)
        {
            mCreditCardStatementEndRequest.WriteCreditCardStatementEndRequest(xmlWriter, "CreditCardStatementEndRequest");
        }
        
        xmlWriter.WriteEndElement();
    }
    }
}
