/*
 * Holds a list of days off, an image support flag and an end time string. They are parsed from a
 * node's children by local name and written back in a fixed order. Day names are converted with
 * Enum.Parse on read and Enum.GetName on write.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class PresentmentDirProfile
    {
        /// <summary>
        /// Null until first read through ProcessingDaysOffs or filled by parsing.
        /// </summary>
        private List<DaysEnum> processingDaysOff;
        private bool canSupportImages;
        private string processingEndTime;

        public PresentmentDirProfile()
        {
        }

        internal PresentmentDirProfile(XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.LocalName;
                if (name.Equals(StringTable2.fmp(1901560592)))
                {
                    // Each matching child appends one day, so three such elements give a list of
                    // three in document order, duplicates included. Text that names no DaysEnum
                    // member makes Enum.Parse throw ArgumentException.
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
            }
        }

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

        internal void WritePresentmentDirProfile(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Each day is written as its own element with the same name, matching how the
            // constructor builds the list.
            if (processingDaysOff != null && processingDaysOff.Count > 0)
            {
                foreach (DaysEnum day in processingDaysOff)
                {
                    writer.WriteElementString(StringTable2.fmp(1901560592), Enum.GetName(typeof(DaysEnum), day));
                }
            }
            // The flag is always written, as false when it was never set or parsed.
            writer.WriteElementString(StringTable2.fmp(1901563515), InvariantFormatter.ToInvariantString(canSupportImages));
            // The end time is passed through as raw text, and nothing here checks its format.
            if (processingEndTime != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901560578), processingEndTime);
            }
            writer.WriteEndElement();
        }
    }
}
