/*
 * Holds a repeating group of find-biller transaction responses and converts it between XML and
 * objects. The internal constructor scans the children of a parsed node and builds one response
 * per matching element, keeping document order and ignoring all other elements. WriteResponses
 * opens a wrapper element named by the caller and hands each stored response to its own writer
 * under the same element name the reader matched, so parsed input can be written back and read
 * again.
 */
using System.Collections.Generic;
using Aspose.Finance.Ofx.BillerDirectory;
using System.Xml;

namespace Aspose.Finance.Ofx
{
	/// <summary>
    /// Aggregate container for presentment directory response
    /// </summary>
    public class PresentmentDirResponseMessageSetV1 : AbstractResponseMessageSet
    {

        #region Fields
        // Repeating Aggregate
        private List<FindBillerTransactionResponse> findBillerTransactionResponsesValue;
        #endregion // Fields

        #region Constructors
        public PresentmentDirResponseMessageSetV1()
        {
        }

        internal PresentmentDirResponseMessageSetV1(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // Comparison is on the local name alone. Non-matching children are ignored rather
                // than rejected.
                if (node.LocalName.Equals(OfxConst.C_OFX_PRESENTMENTDIR_RESPONSEMESSAGESETV1_FINDBILLERTRANSACTIONRES))
                {
                    // Adds through the lazily created property, so the backing list exists only
                    // once at least one response has been seen.
                    this.FindBillerTransactionResponses.Add(new FindBillerTransactionResponse(node));
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public List<Aspose.Finance.Ofx.BillerDirectory.FindBillerTransactionResponse> FindBillerTransactionResponses
        {
            get
            {
                // Never returns null. After a null assignment, the next read creates a new empty
                // list.
                if (this.findBillerTransactionResponsesValue == null)
                {
                    this.findBillerTransactionResponsesValue = new List<FindBillerTransactionResponse>();
                }
                return this.findBillerTransactionResponsesValue;
            }
            set
            {
                // The assigned list itself is kept, not a copy, so edits made through the caller's
                // reference affect what gets written.
                this.findBillerTransactionResponsesValue = value;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        internal void WriteResponses(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            // The field is checked instead of the property, so writing does not create a list.
            // With no responses, only the empty wrapper element is output.
            if (this.findBillerTransactionResponsesValue != null && this.findBillerTransactionResponsesValue.Count > 0)
            {
                foreach (FindBillerTransactionResponse find in this.findBillerTransactionResponsesValue)
                {
                    find.WriteFindBillerTransactionResponse(writer, OfxConst.C_OFX_PRESENTMENTDIR_RESPONSEMESSAGESETV1_FINDBILLERTRANSACTIONRES);
                }
            }
            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
