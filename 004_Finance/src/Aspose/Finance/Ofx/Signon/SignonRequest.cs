/*
 * Models a sign-on request with these parts: a client date, the user identity and password or key,
 * tokens, app details, optional credentials, any number of challenge answers, and an optional
 * extension. The node constructor copies the text of each recognized child into a string field,
 * parses the boolean and language values, and builds nested objects for the institution, the
 * challenge answers and the extension. WriteSignonRequest emits the same fields in one fixed
 * order. Most fields are written only when non-null, but the language element is always written
 * and the key flag only once it has been assigned.
 */
namespace Aspose.Finance.Ofx.Signon
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    public class SignonRequest
    {
        private string clientDate;

        private string userId;

        private string userPassword;

        private string userKey;

        private string accessToken;

        private bool generateUserKey;

        /// <summary>
        /// Set by parsing or by the GenerateUserKey setter. The writer checks this flag rather than
        /// the boolean, because a default false cannot otherwise be told apart from an explicit
        /// false.
        /// </summary>
        private bool generateUserKeyIsSetted;

        /// <summary>
        /// Starts as ENG so that a request built in code still writes a language element. A parsed
        /// Language child overrides it.
        /// </summary>
        private LanguageEnum language = LanguageEnum.ENG;

        private FinancialInstitution financialInstitution;

        private string sessionCookie;

        private string appId;

        private string appVersion;

        private string appKey;

        private string clientUserId;

        private string userCredential1;

        private string userCredential2;

        private string authToken;

        private string accessKey;

        /// <summary>
        /// Left null until first read through MFAChallengeAnswers, which creates an empty list on
        /// demand.
        /// </summary>
        private List<MFAChallengeAnswer> mFAChallengeAnswers;

        private OfxExtensionType ofxExtension;

        public SignonRequest()
        {
        }

        internal SignonRequest(XmlNode node)
        {
            // Child order in the input does not matter, and unknown names are skipped. A repeated
            // single-valued element replaces the earlier value, while repeated challenge answers
            // accumulate.
            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.LocalName.Equals(NameTable.ClientDate))
                {
                    clientDate = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.UserId))
                {
                    userId = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.UserPassword))
                {
                    userPassword = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.UserKey))
                {
                    userKey = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.AccessToken))
                {
                    accessToken = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.GenerateUserKey))
                {
                    // The text is read with InvariantFormatter.ParseBoolean, and the writer
                    // formats it back with InvariantFormatter.ToInvariantString. Marking the flag
                    // here makes a parsed false round-trip as an element.
                    generateUserKey = InvariantFormatter.ParseBoolean(item.InnerText);
                    generateUserKeyIsSetted = true;
                }
                else if (item.LocalName.Equals(NameTable.Language))
                {
                    // Enum.Parse matches the text to a LanguageEnum member name case-sensitively.
                    // Text naming no member makes it throw, which aborts the whole constructor. A
                    // numeric string is accepted as the underlying value.
                    language = (LanguageEnum)Enum.Parse(typeof(LanguageEnum), item.InnerText);
                }
                else if (item.LocalName.Equals(NameTable.FinancialInstitution))
                {
                    financialInstitution = new FinancialInstitution(item);
                }
                else if (item.LocalName.Equals(NameTable.SessionCookie))
                {
                    sessionCookie = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.AppId))
                {
                    appId = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.AppVersion))
                {
                    appVersion = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.AppKey))
                {
                    appKey = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.ClientUserId))
                {
                    clientUserId = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.UserCredential1))
                {
                    userCredential1 = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.UserCredential2))
                {
                    userCredential2 = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.AuthToken))
                {
                    authToken = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.AccessKey))
                {
                    accessKey = item.InnerText;
                }
                else if (item.LocalName.Equals(NameTable.MFAChallengeAnswer))
                {
                    // Goes through the property rather than the field, so the list is created on
                    // the first answer. Each answer element adds one entry: for example, three
                    // answer children give a list of three, in document order.
                    MFAChallengeAnswers.Add(new MFAChallengeAnswer(item));
                }
                else if (item.LocalName.Equals(NameTable.OfxExtension))
                {
                    ofxExtension = new OfxExtensionType(item);
                }
            }
        }

        public string ClientDate
        {
            get { return clientDate; }
            set { clientDate = value; }
        }

        public string UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        public string UserPassword
        {
            get { return userPassword; }
            set { userPassword = value; }
        }

        public string UserKey
        {
            get { return userKey; }
            set { userKey = value; }
        }

        public string AccessToken
        {
            get { return accessToken; }
            set { accessToken = value; }
        }

        public bool GenerateUserKey
        {
            get { return generateUserKey; }
            // Any assignment, false included, marks the value as given, so the writer will emit
            // it.
            set
            {
                generateUserKey = value;
                generateUserKeyIsSetted = true;
            }
        }

        public LanguageEnum Language
        {
            get { return language; }
            set { language = value; }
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

        public string AppId
        {
            get { return appId; }
            set { appId = value; }
        }

        public string AppVersion
        {
            get { return appVersion; }
            set { appVersion = value; }
        }

        public string AppKey
        {
            get { return appKey; }
            set { appKey = value; }
        }

        public string ClientUserId
        {
            get { return clientUserId; }
            set { clientUserId = value; }
        }

        public string UserCredential1
        {
            get { return userCredential1; }
            set { userCredential1 = value; }
        }

        public string UserCredential2
        {
            get { return userCredential2; }
            set { userCredential2 = value; }
        }

        public string AuthToken
        {
            get { return authToken; }
            set { authToken = value; }
        }

        public string AccessKey
        {
            get { return accessKey; }
            set { accessKey = value; }
        }

        public List<MFAChallengeAnswer> MFAChallengeAnswers
        {
            // Reading this on a request with no answers allocates and keeps an empty list. The
            // writer skips empty lists, so this does not change the output.
            get
            {
                if (mFAChallengeAnswers == null)
                {
                    mFAChallengeAnswers = new List<MFAChallengeAnswer>();
                }
                return mFAChallengeAnswers;
            }
            // Null may be assigned. The next read replaces it with a fresh empty list, and the
            // writer treats null the same as empty.
            set { mFAChallengeAnswers = value; }
        }

        public OfxExtensionType OfxExtension
        {
            get { return ofxExtension; }
            set { ofxExtension = value; }
        }

        /// <summary>
        /// The order is fixed by this method: date; identity, password, key and token; key flag;
        /// language; institution; session and app fields; credentials and tokens; challenge
        /// answers; extension.
        /// </summary>
        internal void WriteSignonRequest(XmlTextWriter writer, string nodeName)
        {
            writer.WriteStartElement(nodeName);
            
            if (clientDate != null)
            {
                writer.WriteElementString(NameTable.ClientDate, clientDate);
            }

            if (userId != null)
            {
                writer.WriteElementString(NameTable.UserId, userId);
            }
            if (userPassword != null)
            {
                writer.WriteElementString(NameTable.UserPassword, userPassword);
            }
            if (userKey != null)
            {
                writer.WriteElementString(NameTable.UserKey, userKey);
            }
            if (accessToken != null)
            {
                writer.WriteElementString(NameTable.AccessToken, accessToken);
            }
            // Tests the flag, not the value. After GenerateUserKey = false the element is written
            // holding false, whereas a new request with no assignment writes no such element.
            if (generateUserKeyIsSetted)
            {
                writer.WriteElementString(NameTable.GenerateUserKey, InvariantFormatter.ToInvariantString(generateUserKey));
            }

            // Written unconditionally using the member name of the current value, so a request
            // nobody set still carries ENG.
            writer.WriteElementString(NameTable.Language, Enum.GetName(typeof(LanguageEnum), language));

            if (financialInstitution != null)
            {
                financialInstitution.WriteFinancialInstitution(writer, NameTable.FinancialInstitution);
            }

            if (sessionCookie != null)
            {
                writer.WriteElementString(NameTable.SessionCookie, sessionCookie);
            }

            if (appId != null)
            {
                writer.WriteElementString(NameTable.AppId, appId);
            }
            if (appVersion != null)
            {
                writer.WriteElementString(NameTable.AppVersion, appVersion);
            }
            if (appKey != null)
            {
                writer.WriteElementString(NameTable.AppKey, appKey);
            }
            if (clientUserId != null)
            {
                writer.WriteElementString(NameTable.ClientUserId, clientUserId);
            }
            if (userCredential1 != null)
            {
                writer.WriteElementString(NameTable.UserCredential1, userCredential1);
            }
            if (userCredential2 != null)
            {
                writer.WriteElementString(NameTable.UserCredential2, userCredential2);
            }
            if (authToken != null)
            {
                writer.WriteElementString(NameTable.AuthToken, authToken);
            }
            if (accessKey != null)
            {
                writer.WriteElementString(NameTable.AccessKey, accessKey);
            }
            // Checks the field directly, so writing never allocates the list. Answers are written
            // in list order, each as its own element.
            if (mFAChallengeAnswers != null && mFAChallengeAnswers.Count > 0)
            {
                foreach (MFAChallengeAnswer mFAChallengeAnswer in mFAChallengeAnswers)
                {
                    mFAChallengeAnswer.WriteMfaChallengeAnswer(writer, NameTable.MFAChallengeAnswer);
                }
            }
            if (ofxExtension != null)
            {
                ofxExtension.SerializeExtension(writer, NameTable.OfxExtension);
            }
            writer.WriteEndElement();
        }
    }
}
