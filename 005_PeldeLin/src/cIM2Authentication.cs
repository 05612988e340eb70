/*
 * Holds one login session: the token, its lifetime in seconds (max_age), a persona, the signed-in
 * user and the server URL, which is set after the object is built. The constructor records the
 * local time, and both the logoff time and the remaining time are worked out from that moment plus
 * max_age seconds. The object should therefore be created when the login response is read.
 * DeserialiseFromJSON fills a new instance from an already-parsed JSON dictionary, one key at a
 * time, and passes the nested user dictionary to cIM2User.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace PeldeLin
{
    public class cIM2Authentication
    {
        private string _XAuthToken;
        private int _max_age;
        private string _persona;
        private cIM2User _user;
        private DateTime mdLoggedInAt;
        /// <summary>
        /// Stays null until SetServer is called, so Server and BaseURL return empty strings for a
        /// session built only from JSON.
        /// </summary>
        private string msServerURL;

        public string XAuthToken
        {
            get
            {
                return _XAuthToken;
            }

            set
            {
                _XAuthToken = value;
            }
        }

        public int max_age
        {
            get
            {
                return _max_age;
            }

            set
            {
                _max_age = value;
            }
        }

        public string persona
        {
            get
            {
                return _persona;
            }

            set
            {
                _persona = value;
            }
        }

        public cIM2User user
        {
            get
            {
                return _user;
            }

            set
            {
                _user = value;
            }
        }

        /// <summary>
        /// Conversions.ToString applies Visual Basic conversion rules, so any object can be passed,
        /// not only a string.
        /// </summary>
        internal void SetServer(object sServerURL)
        {
            msServerURL = Conversions.ToString(sServerURL);
        }

        public string Server()
        {
            string oResult;
            if (string.IsNullOrEmpty(msServerURL)) oResult = string.Empty; else oResult = msServerURL;
            return oResult;
        }

        public string BaseURL()
        {
            string oResult;
            // Appends the API path as given, with no slash handling: a stored "x" becomes
            // "x/api/v1".
            if (string.IsNullOrEmpty(msServerURL)) oResult = string.Empty; else oResult = msServerURL + "/api/v1";
            return oResult;
        }

        /// <summary>
        /// Keys it does not recognise are skipped, and missing keys leave their defaults (null, or
        /// 0 for max_age). A "user" value that is not a Dictionary&lt;string, object&gt; throws
        /// InvalidCastException. A null token or persona value throws on ToString.
        /// </summary>
        internal static cIM2Authentication DeserialiseFromJSON(Dictionary<string, object> oJSON)
        {
            cIM2Authentication oResult;
            oResult = new cIM2Authentication();
            foreach (KeyValuePair<string, object> item in oJSON)
            {
                switch (item.Key)
                {
                    case "X-Auth-Token":
                        oResult.XAuthToken = item.Value.ToString();
                        break;
                    case "max_age":
                        oResult.max_age = Conversions.ToInteger(item.Value);
                        break;
                    case "persona":
                        oResult.persona = item.Value.ToString();
                        break;
                    case "user":
                        oResult.user = cIM2User.DeserialiseFromJSON((Dictionary<string, object>)item.Value);
                        break;
                }
            }
            return oResult;
        }

        /// <summary>
        /// The login time is taken here. Deserialisers that use this parameterless constructor
        /// therefore start the session clock at parse time.
        /// </summary>
        public cIM2Authentication()
        {
            mdLoggedInAt = DateTime.Now;
        }

        public DateTime GetLogoffTime()
        {
            // Example: created at 10:00:00 with max_age 3600 gives 11:00:00. With max_age 0 the
            // logoff time equals the creation time.
            return DateAndTime.DateAdd(DateInterval.Second, max_age, mdLoggedInAt);
        }

        public string GetTimeLeft()
        {
            string oResult;
            DateTime dLoggoff;
            DateTime dNow;
            DateTime dDivergence;
            dLoggoff = DateAndTime.DateAdd(DateInterval.Second, max_age, mdLoggedInAt);
            dNow = DateTime.Now;
            // At or past the logoff moment the text "logged off" is returned instead of a
            // countdown.
            if (DateTime.Compare(dNow, dLoggoff) >= 0)
            {
                oResult = "logged off";
            }
            else
            {
                // Whole seconds left. The checked cast throws OverflowException if the difference
                // does not fit in an int.
                int i = checked((int)DateAndTime.DateDiff(DateInterval.Second, dNow, dLoggoff, FirstDayOfWeek.Sunday, FirstWeekOfYear.Jan1));
                // Adding the seconds to DateTime.MinValue turns them into a time of day. For
                // example, 3725 seconds formats as "01:02:05". Only hours, minutes and seconds are
                // shown, so 90000 seconds (25 hours) appears as "01:00:00".
                dDivergence = DateAndTime.DateAdd(DateInterval.Second, i, DateTime.MinValue);
                oResult = dDivergence.ToString("HH:mm:ss");
            }
            return oResult;
        }

    }
}
