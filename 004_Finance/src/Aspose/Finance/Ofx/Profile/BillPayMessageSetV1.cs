/*
 * Describes the bill payment message set's profile on top of the shared core: day counts,
 * processing days off, a processing end time, two window values and a series of yes/no capability
 * flags. The XML constructor lets the base read the core, then scans the same children for these
 * elements, storing text values unchanged, parsing days off as DaysEnum names, and passing flags
 * through InvariantFormatter. WriteBillPayVersion writes the core, then the non-null text values,
 * then the days off, then ten flags that are always present, and finally BillPresentmentContext,
 * but only when that value has been read or set.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
	/// <summary>
    /// Aggregate container for the profile information regarding the Bill Pay
    /// message set
    /// </summary>
    public class BillPayMessageSetV1 : AbstractMessageSetVersion
    {

        #region Fields
        /// <summary>
        /// Day counts are stored as text, not numbers, so no range or integer check is made and
        /// each value is written back exactly as received.
        /// </summary>
        private string daysWithdrawValue;

        private string dfltDaysToPayValue;

        private string xferDaysWithdrawValue;

        private string xferDfltDaysToPayValue;

        // Zero-to-Many Repeating Element
        private List<DaysEnum> procDaysOffValue;

        /// <summary>
        /// Kept as raw text; no time format is parsed or enforced.
        /// </summary>
        private string procEndTmValue;

        /// <summary>
        /// Both window values are opaque strings, written back only when non-null.
        /// </summary>
        private string modelWindowValue;

        private string psPstWindowValue;

        /// <summary>
        /// This flag and the nine after it, down to diffLastPmtValue, have no presence flag. Each
        /// defaults to false and is always written, so an element missing from the input comes back
        /// out as false.
        /// </summary>
        private bool statusViaModsValue;

        private bool paymentByAddrValue;

        private bool paymentByXferValue;

        private bool paymentByPayeeIdValue;

        private bool canAddPayeeValue;

        private bool extPmtSupportValue;

        private bool canModifyPmtsValue;

        private bool canModifyModelsValue;

        private bool diffFirstPmtValue;

        private bool diffLastPmtValue;

        private bool bpPresentmentValue;

        /// <summary>
        /// Tracks whether BillPresentmentContext was supplied. It is the only boolean with such a
        /// flag, so it is the only one that can be left out of the output.
        /// </summary>
        private bool bpPresentmentValueSpecified;
        #endregion // Fields

        #region Constructors
        /// <summary>
        /// All text fields start null and all flags false, so a fresh instance writes the ten flags
        /// as false and nothing else besides the wrapper.
        /// </summary>
        public BillPayMessageSetV1()
        {
        }

        /// <summary>
        /// base(input) reads the core before this loop runs over the same children.
        /// </summary>
        internal BillPayMessageSetV1(XmlNode input)
            :
            base(input)
        {
            // Single-value elements overwrite on repeat, so the last occurrence wins. Unrecognised
            // children are ignored.
            foreach (XmlNode node in input.ChildNodes)
            {
                if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_DAYSWITHDRAW))
                {
                    this.daysWithdrawValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_DFLTDAYSPAY))
                {
                    this.dfltDaysToPayValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_XFERDAYSWITHDRAW))
                {
                    this.xferDaysWithdrawValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_XFERDFLTDAYSPAY))
                {
                    this.xferDfltDaysToPayValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PROCDAYSOFF))
                {
                    // Each occurrence adds one entry, in document order, with duplicates kept.
                    // Enum.Parse is case-sensitive, throws on a name that is not a DaysEnum
                    // member, and accepts numeric strings, so one bad entry stops the whole parse.
                    this.ProcessingDaysOffs.Add(
                        (DaysEnum)Enum.Parse(
                                        typeof(DaysEnum),
                                        node.InnerText));
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PROCENDTM))
                {
                    this.procEndTmValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_MODELWINDOW))
                {
                    this.modelWindowValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PSPSTWINDOW))
                {
                    this.psPstWindowValue = node.InnerText;
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_STATUSVIAMODS))
                {
                    // Turning the flag text into a bool is delegated to InvariantFormatter, and
                    // its handling of unexpected text decides what ends up here.
                    this.statusViaModsValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PMTBYADDR))
                {
                    this.paymentByAddrValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PMTBYXFER))
                {
                    this.paymentByXferValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PMTBYPAYEEID))
                {
                    this.paymentByPayeeIdValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_CNCLADDPAYEE))
                {
                    this.canAddPayeeValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_EXTPMTSUPP))
                {
                    this.extPmtSupportValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_CNCLMODPMTS))
                {
                    this.canModifyPmtsValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_CNCLMODMODELS))
                {
                    this.canModifyModelsValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_DIFFFIRSTPMT))
                {
                    this.diffFirstPmtValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_DIFFLASTPMT))
                {
                    this.diffLastPmtValue = InvariantFormatter.ParseBoolean(node.InnerText);
                }
                else if (node.LocalName.Equals(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_BPPRESENTMENT))
                {
                    // Same parse as the other flags, but followed by marking the value as present.
                    this.bpPresentmentValue = InvariantFormatter.ParseBoolean(node.InnerText);
                    // Marks presence, so the writer includes the element even when the parsed
                    // value is false.
                    this.bpPresentmentValueSpecified = true;
                }
            }
        }
        #endregion // Constructors

        #region Properties
        /// <summary>
        /// Any string is accepted. Null drops the element from output, while an empty string writes
        /// an empty element.
        /// </summary>
        public string DaysWithdrawal
        {
            set
            {
                this.daysWithdrawValue = value;
            }
            get
            {
                return this.daysWithdrawValue;
            }
        }

        public string DefaultDaysToPay
        {
            set
            {
                this.dfltDaysToPayValue = value;
            }
            get
            {
                return this.dfltDaysToPayValue;
            }
        }

        public string TransferDaysWithdraw
        {
            set
            {
                this.xferDaysWithdrawValue = value;
            }
            get
            {
                return this.xferDaysWithdrawValue;
            }
        }

        public string TransferDefaultDaysToPay
        {
            set
            {
                this.xferDfltDaysToPayValue = value;
            }
            get
            {
                return this.xferDfltDaysToPayValue;
            }
        }

        /// <summary>
        /// Never returns null, because the list is created on first read. Assigning null clears it
        /// only until the next read, which creates a fresh empty list.
        /// </summary>
        public List<DaysEnum> ProcessingDaysOffs
        {
            get
            {
                if (this.procDaysOffValue == null)
                {
                    this.procDaysOffValue = new List<DaysEnum>();
                }
                return this.procDaysOffValue;
            }
            set
            {
                this.procDaysOffValue = value;
            }
        }

        public string ProcessingEndTime
        {
            set
            {
                this.procEndTmValue = value;
            }
            get
            {
                return this.procEndTmValue;
            }
        }

        public string ModelWindow
        {
            set
            {
                this.modelWindowValue = value;
            }
            get
            {
                return this.modelWindowValue;
            }
        }

        /// <summary>
        /// Stored and written as raw text, backed by the same field the constructor fills from its
        /// matching element.
        /// </summary>
        public string PostProcessWindow
        {
            set
            {
                this.psPstWindowValue = value;
            }
            get
            {
                return this.psPstWindowValue;
            }
        }

        /// <summary>
        /// Has no presence tracking; the stored value, false by default, is always written.
        /// </summary>
        public bool StatusViaMods
        {
            set
            {
                this.statusViaModsValue = value;
            }
            get
            {
                return this.statusViaModsValue;
            }
        }

        public bool PaymentByAddress
        {
            set
            {
                this.paymentByAddrValue = value;
            }
            get
            {
                return this.paymentByAddrValue;
            }
        }

        public bool PaymentByTransfer
        {
            set
            {
                this.paymentByXferValue = value;
            }
            get
            {
                return this.paymentByXferValue;
            }
        }

        public bool PaymentByPayeeId
        {
            set
            {
                this.paymentByPayeeIdValue = value;
            }
            get
            {
                return this.paymentByPayeeIdValue;
            }
        }

        public bool CanAddPayee
        {
            set
            {
                this.canAddPayeeValue = value;
            }
            get
            {
                return this.canAddPayeeValue;
            }
        }

        public bool HasExtendedPayment
        {
            set
            {
                this.extPmtSupportValue = value;
            }
            get
            {
                return this.extPmtSupportValue;
            }
        }

        public bool CanModificationPayments
        {
            set
            {
                this.canModifyPmtsValue = value;
            }
            get
            {
                return this.canModifyPmtsValue;
            }
        }

        public bool CanModificationModels
        {
            set
            {
                this.canModifyModelsValue = value;
            }
            get
            {
                return this.canModifyModelsValue;
            }
        }

        public bool DifferentFirstPayment
        {
            set
            {
                this.diffFirstPmtValue = value;
            }
            get
            {
                return this.diffFirstPmtValue;
            }
        }

        public bool DifferentLastPayment
        {
            set
            {
                this.diffLastPmtValue = value;
            }
            get
            {
                return this.diffLastPmtValue;
            }
        }

        /// <summary>
        /// The setter marks the value as specified, so even assigning false causes the element to
        /// be written. Nothing resets the flag.
        /// </summary>
        public bool BillPresentmentContext
        {
            set
            {
                this.bpPresentmentValue = value;
                this.bpPresentmentValueSpecified = true;
            }
            get
            {
                return this.bpPresentmentValue;
            }
        }
        #endregion // Properties

        #region Ofx Methods
        /// <summary>
        /// Writes the wrapper, then the core, then the fields in a fixed order that does not depend
        /// on the order they were read in.
        /// </summary>
        internal void WriteBillPayVersion(XmlTextWriter writer, string tagName)
        {
            writer.WriteStartElement(tagName);

            this.WriteCore(writer);

            // Null text values are skipped individually, so any subset of the four day counts can
            // be present.
            if (this.daysWithdrawValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_DAYSWITHDRAW, this.daysWithdrawValue);
            }
            if (this.dfltDaysToPayValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_DFLTDAYSPAY, this.dfltDaysToPayValue);
            }
            if (this.xferDaysWithdrawValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_XFERDAYSWITHDRAW, this.xferDaysWithdrawValue);
            }
            if (this.xferDfltDaysToPayValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_XFERDFLTDAYSPAY, this.xferDfltDaysToPayValue);
            }
            // Days off are written as one element per entry, using the enum member name, which
            // reverses the Enum.Parse done on input. An empty or null list writes nothing.
            if (this.procDaysOffValue != null && this.procDaysOffValue.Count > 0)
            {
                foreach (DaysEnum element in this.procDaysOffValue)
                {
                    writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PROCDAYSOFF, Enum.GetName(typeof(DaysEnum), element));
                }
            }
            if (this.procEndTmValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PROCENDTM, this.procEndTmValue);
            }
            if (this.modelWindowValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_MODELWINDOW, this.modelWindowValue);
            }
            if (this.psPstWindowValue != null)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PSPSTWINDOW, this.psPstWindowValue);
            }
            // The ten flags from here on are written whether or not they were ever read or set,
            // each converted by InvariantFormatter.
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_STATUSVIAMODS, InvariantFormatter.ToInvariantString(this.statusViaModsValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PMTBYADDR, InvariantFormatter.ToInvariantString(this.paymentByAddrValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PMTBYXFER, InvariantFormatter.ToInvariantString(this.paymentByXferValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_PMTBYPAYEEID, InvariantFormatter.ToInvariantString(this.paymentByPayeeIdValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_CNCLADDPAYEE, InvariantFormatter.ToInvariantString(this.canAddPayeeValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_EXTPMTSUPP, InvariantFormatter.ToInvariantString(this.extPmtSupportValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_CNCLMODPMTS, InvariantFormatter.ToInvariantString(this.canModifyPmtsValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_CNCLMODMODELS, InvariantFormatter.ToInvariantString(this.canModifyModelsValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_DIFFFIRSTPMT, InvariantFormatter.ToInvariantString(this.diffFirstPmtValue));
            writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_DIFFLASTPMT, InvariantFormatter.ToInvariantString(this.diffLastPmtValue));
            // Written only when the value was read from input or assigned; otherwise the element
            // is omitted entirely.
            if (this.bpPresentmentValueSpecified)
            {
                writer.WriteElementString(OfxConst.C_OFX_PROFILE_BILLPAYMESSAGESETV1_BPPRESENTMENT, InvariantFormatter.ToInvariantString(this.bpPresentmentValue));
            }
            // Closes the element opened with tagName; every path through the method reaches this
            // line.
            writer.WriteEndElement();
        }
        #endregion // Ofx Methods
    }
}
