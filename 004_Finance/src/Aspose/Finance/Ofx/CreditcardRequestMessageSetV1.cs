/*
 * Holds the credit card statement requests and statement end requests of one request message set,
 * reads them from an XML node and writes them back out. The node constructor sorts each child
 * element by its local name into one of two lists. The write method then walks those lists in
 * turn, and each request emits its own element. Both lists start out null and are only created
 * when a property getter is first read.
 */
using System;

using System.Xml;
using System.Collections.Generic;

namespace Aspose.Finance.Ofx
{
    /// <summary> <p>Class for CreditcardRequestMessageSetV1 complex type.
    /// <p/>
    /// <p>The following schema fragment specifies the expected content
    /// contained within this class.
    /// <p/>
    /// <pre>
    /// &lt;complexType name="CreditcardRequestMessageSetV1"> &lt;complexContent> &lt;extension
    /// base="{http://ofx.net/types/2003/04}AbstractRequestMessageSet"> &lt;choice maxOccurs="unbounded"> &lt;element
    /// name="CreditCardStatementTransactionRequest" type="{http://ofx.net/types/2003/04}CreditCardStatementTransactionRequest" minOccurs="0"/> &lt;element
    /// name="CreditCardStatementEndTransactionRequest" type="{http://ofx.net/types/2003/04}CreditCardStatementEndTransactionRequest" minOccurs="0"/>
    /// &lt;/choice> &lt;/extension> &lt;/complexContent> &lt;/complexType>
    /// </pre>
    /// </summary>
    
    
    public class CreditcardRequestMessageSetV1 : AbstractRequestMessageSet
    {
        
        /// <summary> Gets or sets the list of creditCardStatementEndTransactionRequests.
        /// The list is created on first access.
        /// </summary>
        public List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementEndTransactionRequest> CreditCardStatementEndTransactionRequests
        {
            // Creates an empty list on first read, so callers can Add to it straight away; reading
            // the property alone makes the field non-null.
            get
            {
                if (this.mCreditCardStatementEndTransactionRequests == null)
                {
                    this.mCreditCardStatementEndTransactionRequests = new List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementEndTransactionRequest>();
                }
                return this.mCreditCardStatementEndTransactionRequests;
            }
            // Null is accepted here; the next read of the getter replaces it with a new empty
            // list.
            set
            {
                mCreditCardStatementEndTransactionRequests = value;
            }
        }
        /// <summary>
        /// Stays null until the getter runs. The write method tests these fields directly, so
        /// writing never creates an empty list.
        /// </summary>
        private List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionRequest> mCreditCardStatementTransactionRequests;
        
        private List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementEndTransactionRequest> mCreditCardStatementEndTransactionRequests;
        
        /// <summary> Gets or sets the list of creditCardStatementTransactionRequests.
        /// The list is created on first access.
        /// </summary>
        public List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionRequest> CreditCardStatementTransactionRequests
        {
            get
            {
                if (this.mCreditCardStatementTransactionRequests == null)
                {
                    this.mCreditCardStatementTransactionRequests = new List<Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionRequest>();
                }
                return this.mCreditCardStatementTransactionRequests;
            }
            set
            {
                mCreditCardStatementTransactionRequests = value;
            }
        }

        public CreditcardRequestMessageSetV1()
        {
        }
        /// <summary>
        /// Child elements with any other local name are skipped, and so are text and comment nodes.
        /// For children Stmt A, End B, Stmt C, the statement list becomes A, C and the end list
        /// becomes B.
        /// </summary>
        internal CreditcardRequestMessageSetV1(XmlNode rootNode)
    {
        foreach (XmlNode childNode in rootNode.ChildNodes)
        {
            if (childNode.LocalName.Equals("CreditCardStatementTransactionRequest"))
            {
                // Adding through the property rather than the field makes sure the list exists
                // before the first Add.
                this.CreditCardStatementTransactionRequests.Add(new Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionRequest(childNode));
            }
            else if (childNode.LocalName.Equals("CreditCardStatementEndTransactionRequest"))
            {
                // Inside the namespace Aspose.Finance.Ofx, the name Finance resolves to
                // Aspose.Finance, so this is the same type the list holds.
                CreditCardStatementEndTransactionRequests.Add(new Finance.Ofx.CreditCard.CreditCardStatementEndTransactionRequest(childNode));
            }
        }
    }

    /// <summary>
    /// The wrapping element named by tagName is always written, even when both lists are null or
    /// empty, so it can come out with no children.
    /// </summary>
    internal void WriteRequestSetXml(XmlTextWriter xmlWriter, string tagName)
    {
        xmlWriter.WriteStartElement(tagName);
        // All statement requests are written before any end request, so the children A, End B, C
        // from the example above come out as A, C, B.
        if (mCreditCardStatementTransactionRequests != null && mCreditCardStatementTransactionRequests.Count > 0)
        {
            foreach (Aspose.Finance.Ofx.CreditCard.CreditCardStatementTransactionRequest curRequest in mCreditCardStatementTransactionRequests)
            {
                curRequest.WriteRequestXml(xmlWriter, "CreditCardStatementTransactionRequest");
            }
        }
        if (mCreditCardStatementEndTransactionRequests != null && mCreditCardStatementEndTransactionRequests.Count > 0)
        {
            foreach (Aspose.Finance.Ofx.CreditCard.CreditCardStatementEndTransactionRequest curRequest2 in mCreditCardStatementEndTransactionRequests)
            {
                curRequest2.WriteRequestXml(xmlWriter, "CreditCardStatementEndTransactionRequest");
            }
        }
        
        // Closes the element opened with tagName; each nested request has already closed its own
        // element.
        xmlWriter.WriteEndElement();
    }
    }
}
