/*
 * Holds one name in several languages, keyed by integer language ID, along with the set of
 * distinct strings across all languages. Strings arrive through AddLanguageString or from
 * name-table records, and in both paths the first string stored for a language ID is kept.
 * Comparing with a plain string is true when any language holds that text.
 */
using System;
using System.Collections.Generic;
using Aspose.Font.TtfTables;

namespace Aspose.Font {
    public class MultiLanguageString {
        private Dictionary<int, string> stringsByLanguage = new Dictionary<int, string>();
        /// <summary>
        /// Used as a set: the int values are always 0 and only the keys matter, so text shared by
        /// several languages appears once.
        /// </summary>
        private Dictionary<string, int> strings = new Dictionary<string, int>();
        public MultiLanguageString() {
        }

        internal MultiLanguageString(string str) {
            AddLanguageString(str, 1033);
        }

        public bool IsEmpty {
            get {
                return stringsByLanguage.Count == 0;
            }
        }

        public void AddLanguageString(string str, int languageId) {
            if (str == null) {
                // A null string throws here, whereas AddNameRecord silently skips records whose
                // string is null.
                throw new FontDataException(StringDecoder.GetString(1905138819));
            }
            if (!strings.ContainsKey(str)) {
                strings.Add(str, 0);
            }
            if (!stringsByLanguage.ContainsKey(languageId)) {
                stringsByLanguage.Add(languageId, str);
            }
        }

        internal void AddNameRecord(TtfNameTable.NameRecord record) {
            if (record.String != null) {
                if (!strings.ContainsKey(record.String)) {
                    strings.Add(record.String, 0);
                }
                if (!stringsByLanguage.ContainsKey(record.LanguageId)) {
                    stringsByLanguage.Add(record.LanguageId, record.String);
                }
            }
        }

        public bool ContainsString(string str) {
            return strings.ContainsKey(str);
        }

        public string[] GetAllStrings() {
            string[] strArray = new string[strings.Keys.Count];
            int num = 0;
            foreach (string text in strings.Keys)
                strArray[num++] = text;

            return strArray;
        }

        /// <summary>
        /// Walks the language IDs in the dictionary's enumeration order and keeps the first
        /// non-empty string as a fallback. It returns as soon as it reaches an ID in the switch
        /// list. Example: entries 1036 "Police" then 2057 "Font" return "Font"; with only 1036 it
        /// returns "Police"; with no entries it returns an empty string.
        /// </summary>
        public string GetEnglishString() {
            int num = 0;
            string text = string.Empty;
            foreach (int num2 in stringsByLanguage.Keys) {
                num = num2;
                if (string.IsNullOrEmpty(text))
                    text = stringsByLanguage[num];

                switch (num) {
                    case 1033:
                    case 2057:
                    case 3081:
                    case 4105:
                    case 5129:
                        return stringsByLanguage[num];
                }
            }
            return text;
        }

        public int[] GetAllLanguageIds() {
            List<int> list = new List<int>();
            foreach (int value in stringsByLanguage.Keys)
                list.Add(value);

            return list.ToArray();
        }

        /// <summary>
        /// A missing ID gives an empty string, not null or an exception.
        /// </summary>
        public string GetStringForLanguageId(int languageId) {
            if (!stringsByLanguage.ContainsKey(languageId))
                return string.Empty;

            return stringsByLanguage[languageId];
        }

        public override int GetHashCode() {
            return strings.GetHashCode();
        }

        public static bool operator ==(MultiLanguageString obj1, string obj2) {
            return (object)obj1 == null ? obj2 == null : obj1.Equals(obj2);
        }

        public static bool operator ==(string obj1, MultiLanguageString obj2) {
            return (object)obj2 == null ? obj1 == null : obj2.Equals(obj1);
        }

        public static bool operator !=(MultiLanguageString obj1, string obj2) {
            if ((object)obj1 == null) {
                return obj2 != null;
            }

            return !obj1.Equals(obj2);
        }

        public static bool operator !=(string obj1, MultiLanguageString obj2) {
            if ((object)obj2 == null) {
                return obj1 != null;
            }

            return !obj2.Equals(obj1);
        }

        /// <summary>
        /// Against a string this is true when any language holds that text; any other argument is
        /// compared by reference.
        /// </summary>
        public override bool Equals(object objToCompare) {
            if (objToCompare is string text) {
                return ContainsString(text);
            }

            return (object)this == objToCompare;
        }
    }
}
