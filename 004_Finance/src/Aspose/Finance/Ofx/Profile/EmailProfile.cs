/*
 * Holds two yes/no email capabilities, read from child elements of a parsed node and written back
 * under a wrapper named by the caller. Both values always appear in the output, false by default,
 * because nothing records whether they were present in the input.
 */
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container for the profile information regarding the emails
    /// </summary>
    public class EmailProfile
    {

        #region Fields
        private bool canEmailValue;

        private bool canNotifyValue;
        #endregion // Fields

        #region Constructors
        public EmailProfile()
        {
        }

        internal EmailProfile(XmlNode input)
        {
            // Unknown children are skipped, and the last occurrence of each flag wins.
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_EMAILPROFILE_CANEMAIL))
                {
                    this.canEmailValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_EMAILPROFILE_CANNOTIFY))
                {
                    this.canNotifyValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        public bool CanEmail
        {
            set
            {
                this.canEmailValue = value;
            }
            get
            {
                return this.canEmailValue;
            }
        }

        public bool CanNotify
        {
            set
            {
                this.canNotifyValue = value;
            }
            get
            {
                return this.canNotifyValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// Writes CanEmail and then CanNotify, in that fixed order, inside the caller's tag. An
        /// instance that was never filled writes both as false.
        /// </summary>
        internal void WriteEmailProfile(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            writer.WriteElementString(OfxConst.C_OFX_PROFILE_EMAILPROFILE_CANEMAIL, InvariantFormatter.ToInvariantString(this.canEmailValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_EMAILPROFILE_CANNOTIFY, InvariantFormatter.ToInvariantString(this.canNotifyValue));

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
