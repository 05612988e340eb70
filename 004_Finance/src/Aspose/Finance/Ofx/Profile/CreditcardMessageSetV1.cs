/*
 * Describes the credit card message set's profile: closing and pending availability and an
 * optional image sub-profile, on top of the core read and written by the base class.
 * ClosingAvailable is always written, while PendingAvailable appears in the output only after it
 * has been read or assigned. The image profile is written only when present.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container for the profile information regarding the
    /// Creditcard message set
    /// </summary>
    public class CreditcardMessageSetV1 : AbstractMessageSetVersion
    {

        #region Fields
        private bool closingAvailableValue;

        private bool pendingAvailableValue;

        /// <summary>
        /// Set when the pending element is parsed or the setter runs, and never cleared. It is what
        /// lets a false pending value be written instead of dropped.
        /// </summary>
        private bool pendingAvailableValueSpecified;

        private ImageProfile imageProfileValue;
        #endregion // Fields

        #region Constructors
        public CreditcardMessageSetV1()
        {
        }

        /// <summary>
        /// The base constructor reads the core from the same node before this loop looks for the
        /// card-specific children.
        /// </summary>
        internal CreditcardMessageSetV1(XmlNode input)
            :
            base(input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_CREDITCARDMESSAGESETV1_CLOSINGAVAIL))
                {
                    this.closingAvailableValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_CREDITCARDMESSAGESETV1_PENDINGAVAIL))
                {
                    this.pendingAvailableValue = InvariantFormatter.ParseBoolean(node.InnerText);
                    this.pendingAvailableValueSpecified = true;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_CREDITCARDMESSAGESETV1_IMGPROF))
                {
                    this.imageProfileValue = new ImageProfile(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public bool ClosingAvailable
        {
            set
            {
                this.closingAvailableValue = value;
            }
            get
            {
                return this.closingAvailableValue;
            }
        }

        public bool PendingAvailable
        {
            set
            {
                this.pendingAvailableValue = value;
                // Assigning any value, false included, makes the writer emit the element.
                this.pendingAvailableValueSpecified = true;
            }
            get
            {
                return this.pendingAvailableValue;
            }
        }

        public Aspose.Finance.Ofx.Profile.ImageProfile ImageProfile
        {
            set
            {
                this.imageProfileValue = value;
            }
            get
            {
                return this.imageProfileValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        internal void WriteCardVersion(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            // The core comes first inside the wrapper, before the card-specific children.
            this.WriteCore(writer);

            // Always written; a value never read or set is emitted as false.
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_CREDITCARDMESSAGESETV1_CLOSINGAVAIL, InvariantFormatter.ToInvariantString(this.closingAvailableValue));
            if (this.pendingAvailableValueSpecified)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_CREDITCARDMESSAGESETV1_PENDINGAVAIL, InvariantFormatter.ToInvariantString(this.pendingAvailableValue));
            }
            // The image sub-profile writes its own element under the tag the constructor matched,
            // and only when one exists.
            if (this.imageProfileValue != null)
            {
                this.imageProfileValue.WriteImageProfile(writer, OfxConst.C_OFX_PROFILE_CREDITCARDMESSAGESETV1_IMGPROF);
            }
            
            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
