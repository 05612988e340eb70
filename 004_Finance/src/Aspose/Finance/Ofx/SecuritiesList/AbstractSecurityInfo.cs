using System;
using System.Xml;
using Aspose.Finance.Ofx;

namespace Aspose.Finance.Ofx.SecuritiesList
{
    /// <summary>
    /// Represents a base class for all Security Info, includes only shared information among all security categories (securities, debt securities, mutual funds)
    /// </summary>
	public abstract class AbstractSecurityInfo
	{
        /// <summary>
        /// Shared information among all security categories (securities, debt securities, mutual funds)
        /// </summary>
        private GeneralSecurityInfo m_SecurityInfo;
        
        /// <summary>
        /// Internal constructors keep subclasses inside this library.
        /// </summary>
        internal AbstractSecurityInfo()
        {
        }
        /// <summary>
        /// Reads only SECINFO; subclasses loop over the same children again for their own elements.
        /// </summary>
        internal AbstractSecurityInfo(XmlNode node)
        {
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.LocalName.Equals("SECINFO"))
                    m_SecurityInfo = new GeneralSecurityInfo(n);
            }

        }
        /// <summary>
        /// Shared information among all security categories (securities, debt securities, mutual funds)
        /// </summary>
        public GeneralSecurityInfo SecurityInfo
        {
            get { return m_SecurityInfo; }
            set { m_SecurityInfo = value; }
        }

        /// <summary>
        /// Writes nothing when no SECINFO is set, so subclasses call this first to put SECINFO at
        /// the start of their element.
        /// </summary>
        internal void WriteSecurityInfo(XmlTextWriter xmlWriter)
        {
            if(m_SecurityInfo != null)
                this.m_SecurityInfo.WriteGeneralSecurityInfo(xmlWriter, "SECINFO");
        }
    }
}
