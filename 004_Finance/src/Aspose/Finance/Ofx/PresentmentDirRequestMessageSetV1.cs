/*
 * Holds a repeating group of find-biller transaction requests and converts it between XML and
 * objects. The internal constructor walks the children of a parsed node and turns each matching
 * element into a request, appending them in document order. WriteRequests later opens a wrapper
 * element named by the caller and calls each stored request's writer once, using the same element
 * name the reader matched, so the output can be read back by this constructor.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using Aspose.Finance.Ofx.BillerDirectory;

namespace Aspose.Finance.Ofx
{
	/// <summary>
    /// Aggregate container for presentment directory request
    /// </summary>
    public class PresentmentDirRequestMessageSetV1 : AbstractRequestMessageSet
    {

        #region Fields
        // Repeating Aggregate
        private List<FindBillerTransactionRequest> findBillerTransactionReqsValue;
        #endregion // Fields

        #region Constructors
        public PresentmentDirRequestMessageSetV1()
        {
        }

        internal PresentmentDirRequestMessageSetV1(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // Matching is by local name only, so a namespace prefix does not affect it.
                // Children with any other name are skipped without error.
                if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_REQUESTMESSAGESETV1_FINDBILLERTRANSACTIONREQ))
                {
                    // Goes through the property rather than the field, so the list is created on
                    // the first match. With no matching children the field stays null.
                    this.FindBillerTransactionRequests.Add(new FindBillerTransactionRequest(node));
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public List<Aspose.Finance.Ofx.BillerDirectory.FindBillerTransactionRequest> FindBillerTransactionRequests
        {
            get
            {
                // Lazy creation means a reader of this property never gets null. Assigning null
                // through the setter only resets it to a fresh empty list on the next read.
                if (this.findBillerTransactionReqsValue == null)
                {
                    this.findBillerTransactionReqsValue = new List<FindBillerTransactionRequest>();
                }
                return this.findBillerTransactionReqsValue;
            }
            set
            {
                // Stores the caller's list reference itself, so later changes to that list show up
                // when the set is written.
                this.findBillerTransactionReqsValue = value;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        internal void WriteRequests(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            // Reads the field directly so that writing never allocates a list. A null list and an
            // empty list both produce an empty wrapper element.
            if (this.findBillerTransactionReqsValue != null && this.findBillerTransactionReqsValue.Count > 0)
            {
                foreach (FindBillerTransactionRequest find in this.findBillerTransactionReqsValue)
                {
                    find.WriteFindBillerTransactionRequest(writer, OfxConst.C_OFX_PRESENTMENTDIR_REQUESTMESSAGESETV1_FINDBILLERTRANSACTIONREQ);
                }
            }
            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
