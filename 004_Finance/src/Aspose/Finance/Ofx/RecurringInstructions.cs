/*
 * Holds recurrence details read from CHECKNUM and FREQUENCY children and written back under a
 * caller-named element; InstructionsNumber exposes the CHECKNUM text unchanged.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx;

namespace Aspose.Finance.Ofx
{
    public class RecurringInstructions
    {
        private string m_CheckNum;
        private FrequencyEnum m_Freq;
        
        ///<summary>
        ///Default constructor of this class.
        /// </summary>
        public RecurringInstructions()
        {
            
        }

        internal RecurringInstructions(XmlNode node)
		{
            foreach (XmlNode n in node.ChildNodes)
            {
                // FREQUENCY text goes through Enum.Parse, which is case-sensitive and throws
                // ArgumentException for a name not in FrequencyEnum.
                if (n.LocalName.Equals("CHECKNUM"))
                    m_CheckNum = n.InnerText;

                else if (n.LocalName.Equals("FREQUENCY"))
                    m_Freq = (FrequencyEnum)Enum.Parse(typeof(FrequencyEnum), n.InnerText);
            }
		}

        ///<summary>
        ///Number of instructions in this recurrance
        /// </summary>
        public string InstructionsNumber
        {
            get { return m_CheckNum; }
            set { m_CheckNum = value; }
        }

        ///<summary>
        ///Occurrance frequency
        /// </summary>
        public FrequencyEnum Frequency
        {
            get { return m_Freq; }
            set { m_Freq = value; }
        }
	
        internal void WriteRecurringInstructions(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            if (m_CheckNum != null)
                xmlWriter.WriteElementString("CHECKNUM", m_CheckNum);
            // FREQUENCY has no presence check, so it is always written; if the source lacked it,
            // the field holds FrequencyEnum's default value.
            xmlWriter.WriteElementString("FREQUENCY", Enum.GetName(typeof(FrequencyEnum), m_Freq));

            xmlWriter.WriteEndElement();
        }
    }
}
