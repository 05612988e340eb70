/*
 * Holds the settings of a presentment delivery profile: three flags, a list of days off and an end
 * time string. The internal constructor fills them from a node's children by local name.
 * WritePresentmentDlvProfile writes them back in a fixed order, which need not match the order
 * they arrived in. The day-off, image and end-time fields use the same element-name keys as
 * PresentmentDirProfile.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class PresentmentDlvProfile
    {
        /// <summary>
        /// None of the three flags has a presence field. Each is false unless its element was
        /// parsed or assigned, and each is always written.
        /// </summary>
        private bool canSupportGroupId;
        private List<DaysEnum> processingDaysOff;
        private bool canSupportImages;
        private string processingEndTime;
        private bool canUpdatePresentmentNameAddress;

        public PresentmentDlvProfile()
        {
        }

        /// <summary>
        /// A repeated flag or end-time element overwrites the earlier value, while every day-off
        /// element appends to the list.
        /// </summary>
        internal PresentmentDlvProfile(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.LocalName;
                if (name.Equals(StringTable2.fmp(1901563448)))
                {
                    canSupportGroupId = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560592)))
                {
                    // Enum.Parse throws ArgumentException when the text names no DaysEnum member,
                    // which stops the whole profile from being built.
                    ProcessingDaysOffs.Add((DaysEnum)Enum.Parse(typeof(DaysEnum), child.InnerText));
                }
                else if (name.Equals(StringTable2.fmp(1901563515)))
                {
                    canSupportImages = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901560578)))
                {
                    processingEndTime = child.InnerText;
                }
                else if (name.Equals(StringTable2.fmp(1901563344)))
                {
                    canUpdatePresentmentNameAddress = InvariantFormatter.ParseBoolean(child.InnerText);
                }
            }
        }

        public bool CanSupportGroupId
        {
            get { return canSupportGroupId; }
            set { canSupportGroupId = value; }
        }

        /// <summary>
        /// Never null on read, because a missing list is created empty.
        /// </summary>
        public List<DaysEnum> ProcessingDaysOffs
        {
            get
            {
                if (processingDaysOff == null)
                {
                    processingDaysOff = new List<DaysEnum>();
                }
                return processingDaysOff;
            }
            set { processingDaysOff = value; }
        }

        public bool CanSupportImages
        {
            get { return canSupportImages; }
            set { canSupportImages = value; }
        }

        public string ProcessingEndTime
        {
            get { return processingEndTime; }
            set { processingEndTime = value; }
        }

        public bool CanUpdatePresentmentNameAddress
        {
            get { return canUpdatePresentmentNameAddress; }
            set { canUpdatePresentmentNameAddress = value; }
        }

        internal void WritePresentmentDlvProfile(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // The group flag goes first, ahead of the days off.
            writer.WriteElementString(StringTable2.fmp(1901563448), InvariantFormatter.ToInvariantString(canSupportGroupId));
            // Days are written one element each, in list order, and only when the list exists and
            // is non-empty.
            if (processingDaysOff != null && processingDaysOff.Count > 0)
            {
                foreach (DaysEnum day in processingDaysOff)
                {
                    writer.WriteElementString(StringTable2.fmp(1901560592), Enum.GetName(typeof(DaysEnum), day));
                }
            }
            writer.WriteElementString(StringTable2.fmp(1901563515), InvariantFormatter.ToInvariantString(canSupportImages));
            if (processingEndTime != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901560578), processingEndTime);
            }
            // The name-and-address flag is written last, after the optional end time.
            writer.WriteElementString(StringTable2.fmp(1901563344), InvariantFormatter.ToInvariantString(canUpdatePresentmentNameAddress));
            writer.WriteEndElement();
        }
    }
}
