/*
 * Holds a reward program's name, balance and earned amount as raw strings, read from NAME,
 * REWARDBAL and REWARDEARNED children and written back under a caller-named element.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx;

namespace Aspose.Finance.Ofx
{
	public class RewardInfoType
    {
        private string m_Name;
        private string m_RewardBal;
        private string m_RewardEarned;

        public RewardInfoType()
        {
            
        }

        internal RewardInfoType(XmlNode node)
		{
            // Unknown children are skipped, and a repeated name keeps the last value.
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("NAME"))
                    m_Name = n.InnerText;
                else if (n.LocalName.Equals("REWARDBAL"))
                    m_RewardBal = n.InnerText;
                else if (n.LocalName.Equals("REWARDEARNED"))
                    m_RewardEarned = n.InnerText;
            }
		}

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public string RewardBalance
        {
            get { return m_RewardBal; }
            set { m_RewardBal = value; }
        }

        public string RewardEarned
        {
            get { return m_RewardEarned; }
            set { m_RewardEarned = value; }
        }
	
        internal void WriteRewardInfo(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // Each child is optional: null omits it, while an empty string still yields an empty
            // element; output order is fixed as NAME, REWARDBAL, REWARDEARNED regardless of input
            // order.
            if (m_Name != null)
                xmlWriter.WriteElementString("NAME", m_Name);
            if (m_RewardBal != null)
                xmlWriter.WriteElementString("REWARDBAL", m_RewardBal);
            if (m_RewardEarned != null)
                xmlWriter.WriteElementString("REWARDEARNED", m_RewardEarned);

            xmlWriter.WriteEndElement();
        }
    }
}
