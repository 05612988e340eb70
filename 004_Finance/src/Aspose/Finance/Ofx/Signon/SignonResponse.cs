/*
 * Models a sign-on response with these parts: a status, server date, user key and its expiry,
 * language, two update dates, institution, session cookie, access key and an optional extension.
 * Parsing copies each recognized child's text, or builds the nested status, institution and
 * extension objects. WriteSignonResponse emits them in a fixed order, skipping null fields but
 * always writing the language. Dates, keys and expiry are kept as raw text with no parsing or
 * validation here.
 */
namespace Aspose.Finance.Ofx.Signon
{
    using System;
    using System.Xml;

    public class SignonResponse
    {
        private Status status;

        private string serverDate;

        private string userKey;

        private string keyExpireTime;

        /// <summary>
        /// Defaults to ENG so that a response built in code still writes a language element. A
        /// parsed Language child replaces it.
        /// </summary>
        private LanguageEnum language = LanguageEnum.ENG;

        private string profileUpdateDate;

        private string accountUpdateDate;

        private FinancialInstitution financialInstitution;

        private string sessionCookie;

        private string accessKey;

        private OfxExtensionType ofxExtension;

        public SignonResponse()
        {
        }

        internal SignonResponse(XmlNode node)
        {
            // Children are matched by local name only and may come in any order. Unmatched ones
            // are skipped, and a repeated element overwrites the earlier value or object.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.Status))
                {
                    status = new Status(item);
                }
                else if (item.LocalName.Equals(NameTable.ServerDate))
                {
                    serverDate = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.UserKey))
                {
                    userKey = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.KeyExpireTime))
                {
                    keyExpireTime = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.Language))
                {
                    // Enum.Parse is case-sensitive and throws when the text names no LanguageEnum
                    // member, which stops the whole parse.
                    language = (LanguageEnum)Enum.Parse(typeof(LanguageEnum), item.InnerText);
                }
                else if (item.LocalName.Equals(StringTable2.fmp(1901563286)))
                {
                    // The element name tested just above comes from StringTable2.fmp. The writer
                    // passes the same key, so a value read here is written back under the same
                    // name.
                    profileUpdateDate = item.InnerText;
                }
                else if (item.LocalName.Equals(StringTable2.fmp(1901579362)))
                {
                    // Same arrangement as the previous date: a different StringTable2 key, shared
                    // with the writer so that reading and writing stay in step.
                    accountUpdateDate = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.FinancialInstitution))
                {
                    financialInstitution = new FinancialInstitution(item);
                }
                else if (item.LocalName.Equals(NameTable.SessionCookie))
                {
                    sessionCookie = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.AccessKey))
                {
                    accessKey = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
            }
        }

        public Status Status
        {
            get { return status; }
            set { status = value; }
        }

        public string ServerDate
        {
            get { return serverDate; }
            set { serverDate = value; }
        }

        public string UserKey
        {
            get { return userKey; }
            set { userKey = value; }
        }

        public string KeyExpireTime
        {
            get { return keyExpireTime; }
            set { keyExpireTime = value; }
        }

        public LanguageEnum Language
        {
            get { return language; }
            set { language = value; }
        }

        public string ProfileUpdateDate
        {
            get { return profileUpdateDate; }
            set { profileUpdateDate = value; }
        }

        public string AccountUpdateDate
        {
            get { return accountUpdateDate; }
            set { accountUpdateDate = value; }
        }

        public FinancialInstitution FinancialInstitution
        {
            get { return financialInstitution; }
            set { financialInstitution = value; }
        }

        public string SessionCookie
        {
            get { return sessionCookie; }
            set { sessionCookie = value; }
        }

        public string AccessKey
        {
            get { return accessKey; }
            set { accessKey = value; }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        /// <summary>
        /// Status goes first and the extension last. Changing the order of these blocks changes the
        /// document produced, not just formatting.
        /// </summary>
        internal void WriteSignonResponse(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);

            // A null status is omitted entirely rather than written as an empty element.
            if (status != null)
            {
                status.serialize(writer, NameTable.Status);
            }

            if (serverDate != null)
            {
                writer.WriteElementString(NameTable.ServerDate, serverDate);
            }

            if (userKey != null)
            {
                writer.WriteElementString(NameTable.UserKey, userKey);
            }
            if (keyExpireTime != null)
            {
                writer.WriteElementString(NameTable.KeyExpireTime, keyExpireTime);
            }

            // Always written, even if never parsed or set, using the member name of the current
            // value.
            writer.WriteElementString(NameTable.Language, Enum.GetName(typeof(LanguageEnum), language));

            if (profileUpdateDate != null)
            {
                // Uses the same StringTable2 keys as the node constructor, so the output names
                // match what parsing accepts.
                writer.WriteElementString(StringTable2.fmp(1901563286), profileUpdateDate);
            }
            if (accountUpdateDate != null)
            {
                writer.WriteElementString(StringTable2.fmp(1901579362), accountUpdateDate);
            }
            if (financialInstitution != null)
            {
                financialInstitution.WriteFinancialInstitution(writer, NameTable.FinancialInstitution);
            }
            if (sessionCookie != null)
            {
                writer.WriteElementString(NameTable.SessionCookie, sessionCookie);
            }
            if (accessKey != null)
            {
                writer.WriteElementString(NameTable.AccessKey, accessKey);
            }
            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }
            writer.WriteEndElement();
        }
    }
}
