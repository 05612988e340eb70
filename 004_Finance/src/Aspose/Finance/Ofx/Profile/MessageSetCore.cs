/*
 * Holds the settings shared by message set versions: version and URL strings, security and sync
 * enums, several flags, a language list, a service provider name and an optional extension. The
 * internal constructor reads them from an XmlNode by matching each child's local name.
 * WriteMessageSetCore writes them back in a fixed order under an element name the caller chooses.
 * Enum values travel as their member names through Enum.Parse and Enum.GetName, and repeated
 * language children build a list.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Aspose.Finance.Ofx.Profile
{
    public class MessageSetCore
    {
        private string version;
        private string url;
        /// <summary>
        /// The two enum fields have no presence tracking. If their elements are missing they keep
        /// the enum's zero value, and the writer always emits a name for them.
        /// </summary>
        private SecurityEnum ofxSecurity;
        private bool transportSecurity;
        private string signonRealm;
        /// <summary>
        /// Null until first read through Languages or filled by parsing. The writer checks this
        /// field directly so that writing does not allocate a list.
        /// </summary>
        private List<LanguageEnum> languages;
        private SyncEnum syncMode;
        private bool refreshSupport;
        /// <summary>
        /// Becomes true once RefreshSupport is parsed or assigned, and never goes back to false.
        /// </summary>
        private bool refreshSupportSet;
        private bool recoverFileError;
        private string serviceProviderName;
        private OfxExtensionType ofxExtension;

        public MessageSetCore()
        {
        }

        internal MessageSetCore(XmlNode node)
        {
            // Unmatched children are ignored. For single-valued fields a repeated element
            // overwrites the earlier one, while each language child appends to the list.
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = child.LocalName;
                if (name.Equals(StringTable2.fmp(1901559896)))
                {
                    version = child.InnerText;
                }
                else if (name.Equals(StringTable2.fmp(1901586052)))
                {
                    url = child.InnerText;
                }
                else if (name.Equals(StringTable2.fmp(1901559874)))
                {
                    // Enum.Parse matches the text against member names case-sensitively. It throws
                    // ArgumentException for text that names no member, including empty text, which
                    // aborts construction of the whole object.
                    ofxSecurity = (SecurityEnum)Enum.Parse(typeof(SecurityEnum), child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901559921)))
                {
                    transportSecurity = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901559905)))
                {
                    signonRealm = child.InnerText;
                }
                else if (name.Equals(StringTable2.fmp(1901559827)))
                {
                    // Going through the property creates the list on first use. Two language
                    // children yield a list of two entries in document order.
                    Languages.Add((LanguageEnum)Enum.Parse(typeof(LanguageEnum), child.InnerText));
                }
                else if (name.Equals(StringTable2.fmp(1901559808)))
                {
                    syncMode = (SyncEnum)Enum.Parse(typeof(SyncEnum), child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901559857)))
                {
                    refreshSupport = InvariantFormatter.ParseBoolean(child.InnerText);
                    refreshSupportSet = true;
                }
                else if (name.Equals(StringTable2.fmp(1901559843)))
                {
                    recoverFileError = InvariantFormatter.ParseBoolean(child.InnerText);
                }
                else if (name.Equals(StringTable2.fmp(1901561407)))
                {
                    serviceProviderName = child.InnerText;
                }
                else if (name.Equals(StringTable2.fmp(1901579079)))
                {
                    ofxExtension = new OfxExtensionType(child);
                }
            }
        }

        public string Version
        {
            get { return version; }
            set { version = value; }
        }

        public string Url
        {
            get { return url; }
            set { url = value; }
        }

        public SecurityEnum OfxSecurity
        {
            get { return ofxSecurity; }
            set { ofxSecurity = value; }
        }

        public bool TransportSecurity
        {
            get { return transportSecurity; }
            set { transportSecurity = value; }
        }

        public string SignonRealm
        {
            get { return signonRealm; }
            set { signonRealm = value; }
        }

        /// <summary>
        /// Never returns null. Reading it allocates an empty list if none exists, including after
        /// the setter was given null.
        /// </summary>
        public List<LanguageEnum> Languages
        {
            get
            {
                if (languages == null)
                {
                    languages = new List<LanguageEnum>();
                }
                return languages;
            }
            set { languages = value; }
        }

        public SyncEnum SyncMode
        {
            get { return syncMode; }
            set { syncMode = value; }
        }

        public bool RefreshSupport
        {
            get { return refreshSupport; }
            set
            {
                refreshSupport = value;
                refreshSupportSet = true;
            }
        }

        public bool RecoverFileError
        {
            get { return recoverFileError; }
            set { recoverFileError = value; }
        }

        public string ServiceProviderName
        {
            get { return serviceProviderName; }
            set { serviceProviderName = value; }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        internal void WriteMessageSetCore(XmlTextWriter writer, string elementName)
        {
            writer.WriteStartElement(elementName);
            // Null strings are skipped, but an empty string is written as an element.
            if (version != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901559896), version);
            }
            if (url != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901586052), url);
            }
            // Enum.GetName yields the member name, so the text written is what Enum.Parse accepts
            // on the next read.
            writer.WriteElementString(StringTable2.fmp(1901559874), Enum.GetName(typeof(SecurityEnum), ofxSecurity));
            writer.WriteElementString(StringTable2.fmp(1901559921), InvariantFormatter.ToInvariantString(transportSecurity));
            if (signonRealm != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901559905), signonRealm);
            }
            // Each language goes out as its own element with the same name, in list order. The
            // constructor turns these back into the same list.
            if (languages != null && languages.Count > 0)
            {
                foreach (LanguageEnum language in languages)
                {
                    writer.WriteElementString(StringTable2.fmp(1901559827), Enum.GetName(typeof(LanguageEnum), language));
                }
            }
            writer.WriteElementString(StringTable2.fmp(1901559808), Enum.GetName(typeof(SyncEnum), syncMode));
            // Written only when refresh support was parsed or assigned. recoverFileError, by
            // contrast, is always written.
            if (refreshSupportSet)
            {
                writer.WriteElementString(StringTable2.fmp(1901559857), InvariantFormatter.ToInvariantString(refreshSupport));
            }
            writer.WriteElementString(StringTable2.fmp(1901559843), InvariantFormatter.ToInvariantString(recoverFileError));
            if (serviceProviderName != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901561407), serviceProviderName);
            }
            if (ofxExtension != null)
            {
                // The extension serializes itself through SerializeExtension under the same
                // element name the constructor matched.
                ofxExtension.SerializeExtension(writer, StringTable2.fmp(1901579079));
            }
            writer.WriteEndElement();
        }
    }
}
