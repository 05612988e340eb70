/*
 * Describes the bank message set's profile: invalid account types, whether closing and pending
 * information is available, and optional transfer, stop-check, email and image sub-profiles, on
 * top of the core handled by the base class. The XML constructor first lets the base read the
 * core, then scans the same children for its own elements. WriteBankVersion emits the core first
 * and then its own elements in a fixed order. ClosingAvailable is always written, while
 * PendingAvailable is written only once it has been read or set, as tracked by a separate flag.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container for the profile information regarding the Bank
    /// message set
    /// </summary>
    public class BankMessageSetV1 : AbstractMessageSetVersion
    {

        #region Fields
        // Zero-to-Many Repeating Element
        private List<AccountEnum> invalidAccountTypesValue;

        /// <summary>
        /// Defaults to false and is always written, so a profile that never mentioned this value is
        /// output with false.
        /// </summary>
        private bool closingAvailableValue;

        private bool pendingAvailableValue;

        /// <summary>
        /// Distinguishes "absent" from "false" for PendingAvailable. It becomes true when the
        /// element is read or the setter runs and is never cleared, so once set, the value is
        /// always written.
        /// </summary>
        private bool pendingAvailableValueSpecified;

        private TransferProfile transferProfileValue;

        private StopCheckProfile stopCheckProfileValue;

        private EmailProfile emailProfileValue;

        private ImageProfile imageProfileValue;
        #endregion // Fields

        #region Constructors
        public BankMessageSetV1()
        {
        }

        /// <summary>
        /// base(input) runs first and reads the core. This loop then walks the same children again
        /// for the bank-specific elements.
        /// </summary>
        internal BankMessageSetV1(XmlNode input)
            :
            base(input)
        {
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_INVALIDACCOUNTTYPE))
                {
                    // Enum.Parse here is case-sensitive and throws if the text does not name an
                    // AccountEnum member, which aborts the whole construction; a numeric string is
                    // also accepted as that number's value. Duplicates are kept, so a type that
                    // appears twice is added twice.
                    this.InvalidAccountTypes.Add(
                        (AccountEnum)Enum.Parse(
                                        typeof(AccountEnum),
                                        node.InnerText));
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_CLOSINGAVAIL))
                {
                    this.closingAvailableValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_PENDINGAVAIL))
                {
                    this.pendingAvailableValue = InvariantFormatter.ParseBoolean(node.InnerText);
                    // Records that the element was present, so WriteBankVersion writes it back
                    // even when its value is false.
                    this.pendingAvailableValueSpecified = true;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_XFERPROF))
                {
                    this.transferProfileValue = new TransferProfile(node);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_STPCHKPROF))
                {
                    this.stopCheckProfileValue = new StopCheckProfile(node);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_EMAILPROF))
                {
                    this.emailProfileValue = new EmailProfile(node);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_IMGPROF))
                {
                    this.imageProfileValue = new ImageProfile(node);
                }
            }
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Created lazily: never null on read. Assigning null only resets it to a new empty list on
        /// the next read.
        /// </summary>
        public List<Aspose.Finance.Ofx.Profile.AccountEnum> InvalidAccountTypes
        {
            get
            {
                if (this.invalidAccountTypesValue == null)
                {
                    this.invalidAccountTypesValue = new List<AccountEnum>();
                }
                return this.invalidAccountTypesValue;
            }
            set
            {
                this.invalidAccountTypesValue = value;
            }
        }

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
                // Assigning false still marks the value as specified, so it will be written.
                // Nothing in this class can mark it absent again.
                this.pendingAvailableValueSpecified = true;
            }
            get
            {
                return this.pendingAvailableValue;
            }
        }

        public Aspose.Finance.Ofx.Profile.TransferProfile TransferProfile
        {
            set
            {
                this.transferProfileValue = value;
            }
            get
            {
                return this.transferProfileValue;
            }
        }

        public Aspose.Finance.Ofx.Profile.StopCheckProfile StopCheckProfile
        {
            set
            {
                this.stopCheckProfileValue = value;
            }
            get
            {
                return this.stopCheckProfileValue;
            }
        }

        public Aspose.Finance.Ofx.Profile.EmailProfile EmailProfile
        {
            set
            {
                this.emailProfileValue = value;
            }
            get
            {
                return this.emailProfileValue;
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
        internal void WriteBankVersion(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            // The core comes first, directly inside this element, before any bank-specific child.
            this.WriteCore(writer);

            // Each stored type becomes one element, in list order, with its enum member name as
            // the text. An empty or null list writes none, and the field check avoids creating a
            // list.
            if (this.invalidAccountTypesValue != null && this.invalidAccountTypesValue.Count > 0)
            {
                foreach (AccountEnum element in this.invalidAccountTypesValue)
                {
                    writer.WriteElementString(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_INVALIDACCOUNTTYPE, Enum.GetName(typeof(AccountEnum), element));
                }
            }
            // Written unconditionally, because this value has no presence flag.
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_CLOSINGAVAIL, InvariantFormatter.ToInvariantString(this.closingAvailableValue));
            // Skipped unless PendingAvailable was parsed or assigned, so input without that
            // element round-trips without it.
            if (this.pendingAvailableValueSpecified)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_PENDINGAVAIL, InvariantFormatter.ToInvariantString(this.pendingAvailableValue));
            }
            // The sub-profiles are optional and skipped when null. Each writes its own element
            // under the same tag the constructor matched.
            if (this.transferProfileValue != null)
            {
                this.transferProfileValue.WriteTransferProfile(writer, OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_XFERPROF);
            }
            if (this.stopCheckProfileValue != null)
            {
                this.stopCheckProfileValue.WriteStopCheckProfile(writer, OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_STPCHKPROF);
            }
            if (this.emailProfileValue != null)
            {
                this.emailProfileValue.WriteEmailProfile(writer, OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_EMAILPROF);
            }
            if (this.imageProfileValue != null)
            {
                this.imageProfileValue.WriteImageProfile(writer, OfxConst.C_OFX_PROFILE_BANKMESSAGESETV1_IMGPROF);
            }

            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
