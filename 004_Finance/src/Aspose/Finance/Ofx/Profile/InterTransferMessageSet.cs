/*
 * Wraps at most one inter-transfer message-set version aggregate: it reads it from a matching
 * child element and writes it back inside an element named by the caller. If the child repeats,
 * the last one wins. If it is absent, the property stays null and writing produces only the empty
 * wrapper element.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container
    /// </summary>
    public class InterTransferMessageSet : AbstractMessageSet
    {

        #region Fields
        private InterTransferMessageSetV1 interTransferMessageSetV1Value;
        #endregion // Fields

        #region Constructors
        public InterTransferMessageSet()
        {
        }

        internal InterTransferMessageSet(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                // Children with other local names are ignored.
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_INTERTRANSFERMESSAGESET_INTERTRANSFERMESSAGESETV1))
                {
                    this.interTransferMessageSetV1Value = new InterTransferMessageSetV1(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public InterTransferMessageSetV1 InterTransferMessageSetV1
        {
            set
            {
                this.interTransferMessageSetV1Value = value;
            }
            get
            {
                return this.interTransferMessageSetV1Value;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        internal void WriteInterTransferSet(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            if (this.interTransferMessageSetV1Value != null)
            {
                // The version aggregate writes its element under the same tag name the constructor
                // matched, so the output can be read back into this class.
                this.interTransferMessageSetV1Value.WriteInterTransferElement(writer, OfxConst.C_OFX_PROFILE_INTERTRANSFERMESSAGESET_INTERTRANSFERMESSAGESETV1);
            }

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
