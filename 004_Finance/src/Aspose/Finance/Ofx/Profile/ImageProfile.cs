/*
 * Holds two yes/no flags about image availability, for closing images and transaction images, read
 * from child elements of a parsed node and written back under a wrapper named by the caller.
 * Neither flag has presence tracking, so both always appear in the output and default to false
 * when the input lacked them.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container for the profile information regarding the images
    /// </summary>
    public class ImageProfile
    {

        #region Fields
        private bool closingImageAvailValue;

        private bool txnImageAvailValue;
        #endregion // Fields

        #region Constructors
        public ImageProfile()
        {
        }

        /// <summary>
        /// Unrecognised children are skipped, and a repeated flag takes the last value seen.
        /// </summary>
        internal ImageProfile(XmlNode input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_IMAGEPROFILE_CLOSINGIMAVAIL))
                {
                    this.closingImageAvailValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_IMAGEPROFILE_TXNIMGAVAIL))
                {
                    this.txnImageAvailValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public bool ClosingImageAvailable
        {
            set
            {
                this.closingImageAvailValue = value;
            }
            get
            {
                return this.closingImageAvailValue;
            }
        }

        public bool TransactionImageAvailable
        {
            set
            {
                this.txnImageAvailValue = value;
            }
            get
            {
                return this.txnImageAvailValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// Writes the closing-image flag and then the transaction-image flag, both unconditionally,
        /// inside the caller's tag.
        /// </summary>
        internal void WriteImageProfile(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            writer.WriteElementString(OfxConst.C_OFX_PROFILE_IMAGEPROFILE_CLOSINGIMAVAIL, InvariantFormatter.ToInvariantString(this.closingImageAvailValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_IMAGEPROFILE_TXNIMGAVAIL, InvariantFormatter.ToInvariantString(this.txnImageAvailValue));

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
