/*
 * Holds the enrollment URL of an OFX profile, read from a WEBENROLLURL child and written back
 * under a caller-chosen element.
 */
using System;
using System.Xml;
using Aspose.Finance.Ofx;

namespace Aspose.Finance.Ofx.Profile
{
	public class WebEnroll
    {
        private string m_Url;

        public WebEnroll()
        {
            
        }

        internal WebEnroll(XmlNode node)
		{
            foreach (XmlNode n in node.ChildNodes)
            {
                // With several WEBENROLLURL children, the last one wins.
                if (n.LocalName.Equals("WEBENROLLURL"))
                    m_Url = n.InnerText;
            }
		}

        public string Url
        {
            get { return m_Url; }
            set { m_Url = value; }
        }
	
        internal void WriteWebEnroll(XmlTextWriter xmlWriter, string settingName)
        {
            xmlWriter.WriteStartElement(settingName);

            // A null URL omits the child, but the wrapper element is still written.
            if(m_Url != null)
                xmlWriter.WriteElementString("WEBENROLLURL", m_Url);

            // Write an end tag
            xmlWriter.WriteEndElement();
        }

    }
}
