/*
 * Describes the email message set's profile with two yes/no support flags, on top of the core
 * handled by the base class. The flags have no presence tracking: both default to false and are
 * always written after the core, so missing input elements come out as false.
 */
using System;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container for the profile information regarding the
    /// Email message set
    /// </summary>
    public class EmailMessageSetV1 : AbstractMessageSetVersion
    {

        #region Fields
        private bool mailSupportValue;

        private bool getMimeSupportValue;
        #endregion // Fields

        #region Constructors
        public EmailMessageSetV1()
        {
        }

        /// <summary>
        /// base(input) reads the core first. This loop then picks out the two flags, with a
        /// repeated element overwriting the earlier one.
        /// </summary>
        internal EmailMessageSetV1(XmlNode input)
            :
            base(input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_EMAILMESSAGESETV1_MAILSUPP))
                {
                    this.mailSupportValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_EMAILMESSAGESETV1_GETMIMESUPP))
                {
                    this.getMimeSupportValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public bool MailSupport
        {
            set
            {
                this.mailSupportValue = value;
            }
            get
            {
                return this.mailSupportValue;
            }
        }

        public bool GetMimeSupport
        {
            set
            {
                this.getMimeSupportValue = value;
            }
            get
            {
                return this.getMimeSupportValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        internal void WriteEmailVersion(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            // The core is written before the flags, inside this element.
            this.WriteCore(writer);

            // Both flags are written unconditionally and in this fixed order.
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_EMAILMESSAGESETV1_MAILSUPP, InvariantFormatter.ToInvariantString(this.mailSupportValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_EMAILMESSAGESETV1_GETMIMESUPP, InvariantFormatter.ToInvariantString(this.getMimeSupportValue));

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
