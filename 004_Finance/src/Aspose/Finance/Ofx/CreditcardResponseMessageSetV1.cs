/*
 * Gathers the credit card statement responses and statement end responses of one response message
 * set. The node constructor files each child element into one of two lists by its local name. The
 * write method emits both lists inside one wrapping element, and each response writes itself under
 * a fixed tag name. Each list is created lazily by its property getter, not by the constructors.
 */
using System;
using System.Collections.Generic;

using System.Xml;

namespace Aspose.Finance.Ofx
{
    /// <summary> <p>Class for CreditcardResponseMessageSetV1 complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditcardResponseMessageSetV1"> &lt;complexContent> &lt;extension
    /// base="{http://ofx.net/types/2003/04}AbstractResponseMessageSet"> &lt;choice maxOccurs="unbounded"> &lt;element
    /// name="CreditCardStatementTransactionResponse" type="{http://ofx.net/types/2003/04}CreditCardStatementTransactionResponse" minOccurs="0"/> &lt;element
    /// name="CreditCardStatementEndTransactionResponse" type="{http://ofx.net/types/2003/04}CreditCardStatementEndTransactionResponse" minOccurs="0"/>
    /// &lt;/choice> &lt;/extension> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditcardResponseMessageSetV1 : AbstractResponseMessageSet
    {
        
        /// <summary> Gets or sets the list of creditCardStatementEndTransactionResponses.
        /// The list is created on first access.
        /// </summary>
        public List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementEndTransactionResponse> CreditCardStatementEndTransactionResponses
        {
            // Lazily creates the list on first read, so a freshly built set returns an empty list
            // rather than null.
            get
            {
                if (this.mCreditCardStatementEndTransactionResponses == null)
                {
                    this.mCreditCardStatementEndTransactionResponses = new List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementEndTransactionResponse>();
                }
                return this.mCreditCardStatementEndTransactionResponses;
            }
            // Assigning null is allowed; the following read of the getter puts a fresh empty list
            // in its place.
            set
            {
                mCreditCardStatementEndTransactionResponses = value;
            }
        }
        /// <summary>
        /// Left null until the getter first runs. The write method checks the field itself, so
        /// serializing a set never allocates a list.
        /// </summary>
        private List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionResponse> mCreditCardStatementTransactionResponses;
        
        private List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementEndTransactionResponse> mCreditCardStatementEndTransactionResponses;
        
        /// <summary> Gets or sets the list of creditCardStatementTransactionResponses.
        /// The list is created on first access.
        /// </summary>
        public List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionResponse> CreditCardStatementTransactionResponses
        {
            get
            {
                if (this.mCreditCardStatementTransactionResponses == null)
                {
                    mCreditCardStatementTransactionResponses = new List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionResponse>();
                }
                return this.mCreditCardStatementTransactionResponses;
            }
            set
            {
                mCreditCardStatementTransactionResponses = value;
            }
        }

        public CreditcardResponseMessageSetV1()
        {
        }
        /// <summary>
        /// Matching uses LocalName, so a namespace prefix on a child element does not matter. Only
        /// the two known names are kept, and each list keeps the document order of its own kind.
        /// </summary>
        internal CreditcardResponseMessageSetV1(XmlNode rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("CreditCardStatementTransactionResponse"))
            {
                // Going through the property rather than the field creates the list before the
                // first Add.
                CreditCardStatementTransactionResponses.Add(new Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionResponse(childNode));
            }
            else if (childNode.LocalName.Equals("CreditCardStatementEndTransactionResponse"))
            {
                CreditCardStatementEndTransactionResponses.Add(new Finance.Ofx.CreditCard.CreditCardStatementEndTransactionResponse(childNode));
            }
        }
    }

    /// <summary>
    /// If both lists are null or empty, the output is only the empty wrapping element named by
    /// tagName.
    /// </summary>
    internal void WriteResponseSetXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        // Statement responses are written first, then end responses, so a node read as End X, Stmt
        // Y, End Z is written as Y, X, Z.
        if (mCreditCardStatementTransactionResponses != null && mCreditCardStatementTransactionResponses.Count > 0)
        {
            foreach (Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionResponse curResponse in mCreditCardStatementTransactionResponses)
            {
                curResponse.WriteResponseXml(xmlWriter, "CreditCardStatementTransactionResponse");
            }
        }
        if (mCreditCardStatementEndTransactionResponses != null && mCreditCardStatementEndTransactionResponses.Count > 0)
        {
            foreach (Aspose.Finance.Ofx.CreditCard.CreditCardStatementEndTransactionResponse curResponse2 in mCreditCardStatementEndTransactionResponses)
            {
                curResponse2.WriteResponseXml(xmlWriter, "CreditCardStatementEndTransactionResponse");
            }
        }
        
        // Closes the wrapping element after every nested response has closed its own.
        xmlWriter.WriteEndElement();
    }
    }
}
