/*
 * Holds the wire transfer settings of an OFX profile on top of the common elements handled by
 * AbstractMessageSetVersion. The internal constructor lets the base parse the node first, then
 * scans the same children for the wire-specific names. The writer calls WriteCore before its own
 * elements, so the common ones come first in the output. Fees and the end time stay raw strings;
 * only CANSCHED is parsed to a boolean and PROCDAYSOFF to DaysEnum.
 */
using System.Collections.Generic;
using System.Xml;
using Aspose.Finance.Ofx;


namespace Aspose.Finance.Ofx.Profile
{
	public class WireTransferMessageSetV1 : AbstractMessageSetVersion
    {
        private List<DaysEnum> m_ProcessingDaysOffs;
        private string m_ProcessingEndTime;
        private bool m_CanScheduled;
        private string m_DomesticTransferFee;
        private string m_InternationalTransferFee;

        public WireTransferMessageSetV1()
            : base()
        {
            
        }

		/// <summary>
		/// Base construction runs before this loop, so both passes see the same children; names the
		/// base handles fall through this chain untouched.
		/// </summary>
		internal WireTransferMessageSetV1(XmlNode node)
            : base(node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                // Enum.Parse is case-sensitive and throws ArgumentException for text naming no
                // DaysEnum member; repeated PROCDAYSOFF elements collect in document order.
                if (n.LocalName.Equals("PROCDAYSOFF"))
                    ProcessingDaysOffs.Add((DaysEnum)System.Enum.Parse(typeof(DaysEnum), n.InnerText));
                else if (n.LocalName.Equals("PROCENDTM"))
                    m_ProcessingEndTime = n.InnerText;
                else if (n.LocalName.Equals("CANSCHED"))
                    m_CanScheduled = InvariantFormatter.ParseBoolean(n.InnerText);
                else if (n.LocalName.Equals("DOMTRNFEE"))
                    m_DomesticTransferFee = n.InnerText;
                else if (n.LocalName.Equals("INTERTRNFEE"))
                    m_InternationalTransferFee = n.InnerText;
            }
		}

        /// <summary>
        /// Days of the week that are not processing days.
        /// </summary>
        public List<DaysEnum> ProcessingDaysOffs
        {
            // Reading the property creates the list, so the writer uses the field instead to avoid
            // allocating one.
            get 
            {
                if (m_ProcessingDaysOffs == null)
                    m_ProcessingDaysOffs = new List<DaysEnum>();
                return m_ProcessingDaysOffs; 
            }
            set { m_ProcessingDaysOffs = value; }
        }

        /// <summary>
        /// A processing time cutoff by which, 
        /// transactions submitted after are considered to 
        /// be submitted after a non-processing day.
        /// </summary>
        public string ProcessingEndTime
        {
            get { return m_ProcessingEndTime; }
            set { m_ProcessingEndTime = value; }
        }

        /// <summary>
        /// Supported Scheduled Wire Transfers
        /// </summary>
        public bool CanScheduled
        {
            get { return m_CanScheduled; }
            set { m_CanScheduled = value; }
        }

        /// <summary>
        /// Fee for wires to domestic accounts
        /// </summary>
        public string DomesticTransferFee
        {
            get { return m_DomesticTransferFee; }
            set { m_DomesticTransferFee = value; }
        }

        /// <summary>
        /// Fee for wires to international accounts
        /// </summary>
        public string InternationalTransferFee
        {
            get { return m_InternationalTransferFee; }
            set { m_InternationalTransferFee = value; }
        }

        internal void WriteWireTransferMessageSetV1(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // Write the common elements
            WriteCore(xmlWriter);

            // An empty list passes this check, but the loop then writes nothing, so the output
            // matches a null list.
            if (m_ProcessingDaysOffs != null)
            {
                foreach (DaysEnum day in m_ProcessingDaysOffs)
                {
                    xmlWriter.WriteElementString("PROCDAYSOFF", System.Enum.GetName(typeof(DaysEnum), day));
                }
            }

            if (m_ProcessingEndTime != null)
                xmlWriter.WriteElementString("PROCENDTM", m_ProcessingEndTime);

            // CANSCHED has no presence check and is always written, false when never read or set.
            xmlWriter.WriteElementString("CANSCHED", InvariantFormatter.ToInvariantString(m_CanScheduled));
            
            // Null fees omit their element; an empty string still yields an empty one.
            if (m_DomesticTransferFee != null)
                xmlWriter.WriteElementString("DOMTRNFEE", m_DomesticTransferFee);

            if (m_InternationalTransferFee != null)
                xmlWriter.WriteElementString("INTERTRNFEE", m_InternationalTransferFee);

            // Write an end tag
            xmlWriter.WriteEndElement();
        }
    }
}
