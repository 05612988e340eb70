using System;

using System.Xml;

namespace Aspose.Finance.Ofx.CreditCard
{
    /// <summary> <p>Class for CreditCardStatementTransactionRequest complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditCardStatementTransactionRequest"> &lt;complexContent> &lt;extension
    /// base="{http://ofx.net/types/2003/04}AbstractTransactionRequest"> &lt;sequence> &lt;element name="OfxExtension"
    /// type="{http://ofx.net/types/2003/04}OfxExtensionType" minOccurs="0"/> &lt;element name="CreditCardStatementRequest"
    /// type="{http://ofx.net/types/2003/04}CreditCardStatementRequest"/> &lt;/sequence> &lt;/extension> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditCardStatementTransactionRequest : AbstractTransactionRequest
    {
        private OfxExtensionType mOfxExtension;
        
        private CreditCardStatementRequest mCreditCardStatementRequest;
        
        public CreditCardStatementTransactionRequest()
        {
        }
        /// <summary>
        /// Base fields are read first, then the extension and the statement request are matched by
        /// local name. The last occurrence of each wins.
        /// </summary>
        internal CreditCardStatementTransactionRequest(XmlNode rootNode):base(rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("OfxExtension"))
            {
                mOfxExtension = new OfxExtensionType(childNode);
            }
            else if (childNode.LocalName.Equals("CreditCardStatementRequest"))
            {
                mCreditCardStatementRequest = new CreditCardStatementRequest(childNode);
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
        
        /// <summary> Gets or sets the value of the creditCardStatementRequest property.
        /// </summary>
        public CreditCardStatementRequest CreditCardStatementRequest
        {
            get
            {
                return this.mCreditCardStatementRequest;
            }
            set
            {
                
                this.mCreditCardStatementRequest = value;
            }
        }
    /// <summary>
    /// Base fields, then the optional extension, then the statement request, in schema order. A
    /// null request is left out.
    /// </summary>
    internal void WriteRequestXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        // The base content must come before this type's children, as the extension's sequence
        // requires.
        WriteXml(xmlWriter);
        
        //save mOfxExtension
        if (mOfxExtension != null)
        {
            mOfxExtension.SerializeExtension(xmlWriter, "OfxExtension");
        }
        
        //save mCreditCardStatementRequest
        if (mCreditCardStatementRequest != null)
        {
            mCreditCardStatementRequest.WriteRequestXml(xmlWriter, "CreditCardStatementRequest");
        }
        
        xmlWriter.WriteEndElement();
    }
    }
}
