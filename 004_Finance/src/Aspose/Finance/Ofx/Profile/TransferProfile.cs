/*
 * Holds the transfer capabilities of an OFX profile and writes them back as XML. The internal
 * constructor walks the node's direct children once and matches each by local name. It keeps times
 * and windows as raw strings and parses the flags to booleans and PROCDAYSOFF to DaysEnum; unknown
 * children are skipped. WriteTransferProfile emits the stored values under a caller-chosen tag in
 * a fixed order. The three loan flags have companion Specified fields, so they are written only
 * when read or set. CANSCHED, CANRECUR, CANMODXFER and CANMODMDL are always written.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx;

namespace Aspose.Finance.Ofx.Profile
{
	public class TransferProfile
    {
        /// <summary>
        /// Stays null until the property getter creates it or a value is assigned; the writer
        /// treats null the same as an empty list.
        /// </summary>
        private List<DaysEnum> m_ProcessingDaysOffs;
        private string m_ProcessingEndTime;
        private bool m_CanScheduled;
        private bool m_CanRecurring;
        private bool m_CanLoan;
        /// <summary>
        /// Each Specified flag starts false and is only ever set to true, by parsing the matching
        /// element or by the property setter, so once specified the element is written on every
        /// later save.
        /// </summary>
        private bool m_CanLoanSpecified = false;
        private bool m_CanScheduledLoan;
        private bool m_CanScheduledLoanSpecified = false;
        private bool m_CanRecurringLoan;
        private bool m_CanRecurringLoanSpecified = false;
        private bool m_CanModificationTransfers;
        private bool m_CanModificationModels;
        private string m_ModelWindow;
        private string m_DaysWith;
        private string m_DefaultDaysToPay;

        public TransferProfile()
        {
            
        }

        /// <summary>
        /// Children are matched by LocalName only, so a namespace prefix does not matter; a
        /// repeated scalar element overwrites the earlier value, while repeated PROCDAYSOFF
        /// elements accumulate in document order.
        /// </summary>
        internal TransferProfile(XmlNode node)
		{
            foreach (XmlNode n in node.ChildNodes)
            {
                // Enum.Parse matches names case-sensitively and throws ArgumentException for text
                // naming no DaysEnum member, which aborts the constructor; going through the
                // property creates the list on first use.
                if (n.LocalName.Equals("PROCDAYSOFF"))
                    ProcessingDaysOffs.Add((DaysEnum)Enum.Parse(typeof(DaysEnum), n.InnerText));
                else if (n.LocalName.Equals("PROCENDTM"))
                    m_ProcessingEndTime = n.InnerText;
                else if (n.LocalName.Equals("CANSCHED"))
                    m_CanScheduled = InvariantFormatter.ParseBoolean(n.InnerText);
                else if (n.LocalName.Equals("CANRECUR"))
                    m_CanRecurring = InvariantFormatter.ParseBoolean(n.InnerText);
                else if (n.LocalName.Equals("CANTRNLOAN"))
                {
                    m_CanLoan = InvariantFormatter.ParseBoolean(n.InnerText);
                    // Setting the flag here lets a read-then-write round trip keep CANTRNLOAN;
                    // without it the parsed value would never be written.
                    m_CanLoanSpecified = true;
                }
                else if (n.LocalName.Equals("CANSCHEDLOAN"))
                {
                    m_CanScheduledLoan = InvariantFormatter.ParseBoolean(n.InnerText);
                    m_CanScheduledLoanSpecified = true;
                }
                else if (n.LocalName.Equals("CANRECURLOAN"))
                {
                    m_CanRecurringLoan = InvariantFormatter.ParseBoolean(n.InnerText);
                    m_CanRecurringLoanSpecified = true;
                }
                else if (n.LocalName.Equals("CANMODXFER"))
                    m_CanModificationTransfers = InvariantFormatter.ParseBoolean(n.InnerText);
                else if (n.LocalName.Equals("CANMODMDL"))
                    m_CanModificationModels = InvariantFormatter.ParseBoolean(n.InnerText);
                else if (n.LocalName.Equals("MODELWND"))
                    m_ModelWindow = n.InnerText;
                else if (n.LocalName.Equals("DTWINDOW"))
                    m_DaysWith = n.InnerText;
                else if (n.LocalName.Equals("DTMFUNDS"))
                    m_DefaultDaysToPay = n.InnerText;
            }
		}

        /// <summary>
        /// Days of the week that are not processing days.
        /// </summary>
        public List<DaysEnum> ProcessingDaysOffs
        {
            get 
            {
                // Lazy creation lets callers Add without a null check; assigning null resets it,
                // and the next get makes a fresh empty list.
                if (m_ProcessingDaysOffs == null)
                    m_ProcessingDaysOffs = new List<DaysEnum>();
                return m_ProcessingDaysOffs; 
            }
            set { m_ProcessingDaysOffs = value; }
        }

		/// <summary>
		/// A processing time cutoff by which, transactions submitted after are considered to be submitted after a non-processing day.
        /// </summary>
        public string ProcessingEndTime
        {
            get { return m_ProcessingEndTime; }
            set { m_ProcessingEndTime = value; }
        }

        /// <summary>
        /// Supported Scheduled(on a future date) Transfers
        /// </summary>
        public bool CanScheduled
        {
            get { return m_CanScheduled; }
            set { m_CanScheduled = value; }
        }

        /// <summary>
        /// Supported Recurring(same amount every period) Transfers
        /// </summary>
        public bool CanRecurring
        {
            get { return m_CanRecurring; }
            set { m_CanRecurring = value; }
        }

        /// <summary>
        /// Supported Loan Transaction within Transfer
        /// </summary>
        public bool CanLoan
        {
            get { return m_CanLoan; }
            set 
            { 
                m_CanLoan = value;
                // Any assigned value, false included, marks the element as specified, so assigning
                // false still writes CANTRNLOAN.
                m_CanLoanSpecified = true;
            }
        }

        /// <summary>
        /// Supported Scheduled Loan Payments
        /// </summary>
        public bool CanScheduledLoan
        {
            get { return m_CanScheduledLoan; }
            set 
            { 
                m_CanScheduledLoan = value;
                m_CanScheduledLoanSpecified = true;
            }
        }

        /// <summary>
        /// Supported Recurring(same amount every period) Loan Transfers
        /// </summary>
        public bool CanRecurringLoan
        {
            get { return m_CanRecurringLoan; }
            set 
            { 
                m_CanRecurringLoan = value;
                m_CanRecurringLoanSpecified = true;
            }
        }

        /// <summary>
        /// Modification of pending transfers is allowed
        /// </summary>
        public bool CanModificationTransfers
        {
            get { return m_CanModificationTransfers; }
            set { m_CanModificationTransfers = value; }
        }

        /// <summary>
        /// Modification of Recurring and Scheduled transfers is allowed
        /// </summary>
        public bool CanModificationModels
        {
            get { return m_CanModificationModels; }
            set { m_CanModificationModels = value; }
        }

        /// <summary>
        /// Maximum transfer recurrence/scheduled days allowed (days since creation)
        /// </summary>
        public string ModelWindow
        {
            get { return m_ModelWindow; }
            set { m_ModelWindow = value; }
        }

        /// <summary>
        /// Days to check information (for example, withdraw) ahead of time.
        /// </summary>
        public string DaysWith
        {
            get { return m_DaysWith; }
            set { m_DaysWith = value; }
        }

        /// <summary>
        /// Default date before due date to make payment (for example, make payment).
        /// </summary>
        public string DefaultDaysToPay
        {
            get { return m_DefaultDaysToPay; }
            set { m_DefaultDaysToPay = value; }
        }
	
        /// <summary>
        /// Writes settingName as the wrapper, then the children in a fixed order. For example, a
        /// profile read from a node with CANTRNLOAN but no CANSCHEDLOAN writes CANTRNLOAN back and
        /// omits CANSCHEDLOAN.
        /// </summary>
        internal void WriteTransferProfile(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // The field is checked directly so writing never creates an empty list; each day
            // becomes its own PROCDAYSOFF element.
            if (m_ProcessingDaysOffs != null && m_ProcessingDaysOffs.Count > 0)
            {
                foreach (DaysEnum day in m_ProcessingDaysOffs)
                {
                    xmlWriter.WriteElementString("PROCDAYSOFF", Enum.GetName(typeof(DaysEnum), day));
                }
            }

            // String fields are written verbatim; null omits the element, but an empty string is
            // not null and yields an empty element.
            if (m_ProcessingEndTime != null)
                xmlWriter.WriteElementString("PROCENDTM", m_ProcessingEndTime);
            // These booleans have no Specified flag, so a profile whose source lacked CANSCHED
            // still writes it, with the default false.
            xmlWriter.WriteElementString("CANSCHED", InvariantFormatter.ToInvariantString(m_CanScheduled));
            xmlWriter.WriteElementString("CANRECUR", InvariantFormatter.ToInvariantString(m_CanRecurring));
            if (m_CanLoanSpecified)
                xmlWriter.WriteElementString("CANTRNLOAN", InvariantFormatter.ToInvariantString(m_CanLoan));
            if (m_CanScheduledLoanSpecified)
                xmlWriter.WriteElementString("CANSCHEDLOAN", InvariantFormatter.ToInvariantString(m_CanScheduledLoan));
            if (m_CanRecurringLoanSpecified)
                xmlWriter.WriteElementString("CANRECURLOAN", InvariantFormatter.ToInvariantString(m_CanRecurringLoan));
            xmlWriter.WriteElementString("CANMODXFER", InvariantFormatter.ToInvariantString(m_CanModificationTransfers));
            xmlWriter.WriteElementString("CANMODMDL", InvariantFormatter.ToInvariantString(m_CanModificationModels));
            if (m_ModelWindow != null)
                xmlWriter.WriteElementString("MODELWND", m_ModelWindow);
            if (m_DaysWith != null)
                xmlWriter.WriteElementString("DTWINDOW", m_DaysWith);
            if (m_DefaultDaysToPay != null)
                xmlWriter.WriteElementString("DTMFUNDS", m_DefaultDaysToPay);

            xmlWriter.WriteEndElement();
        }
    }
}
