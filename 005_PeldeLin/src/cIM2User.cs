/*
 * Holds a user's email, full name and user id from a login response, and builds one from an
 * already-parsed JSON dictionary.
 */
using System.Collections.Generic;

namespace PeldeLin
{
    public class cIM2User
    {
        private string _email;
        private string _full_name;
        private string _user_id;

        public cIM2User()
        {
        }

        public string email
        {
            get
            {
                return _email;
            }

            set
            {
                _email = value;
            }
        }

        public string full_name
        {
            get
            {
                return _full_name;
            }

            set
            {
                _full_name = value;
            }
        }

        public string user_id
        {
            get
            {
                return _user_id;
            }

            set
            {
                _user_id = value;
            }
        }

        /// <summary>
        /// Each known key is copied with null kept as null and any other value turned into text by
        /// ToString, so a numeric user_id of 42 becomes "42". The "user" key and unknown keys are
        /// ignored, and missing keys leave their properties null.
        /// </summary>
        internal static cIM2User DeserialiseFromJSON(Dictionary<string, object> oJSON)
        {
            cIM2User oResult;
            oResult = new cIM2User();
            foreach (KeyValuePair<string, object> item in oJSON)
            {
                switch (item.Key)
                {
                    case "email":
                        oResult.email = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "full_name":
                        oResult.full_name = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "user_id":
                        oResult.user_id = item.Value == null ? null : item.Value.ToString();
                        break;
                    case "user":
                        break;
                }
            }
            return oResult;
        }
    }
}
