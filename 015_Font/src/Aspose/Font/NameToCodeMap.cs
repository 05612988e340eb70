/*
 * Maps string names to integer codes. Only this assembly can write entries, while outside callers
 * can read by name, count the entries and list the names.
 */
using System.Collections.Generic;

namespace Aspose.Font {
    public class NameToCodeMap {
        private Dictionary<string, int> map;
        internal NameToCodeMap() {
            map = new Dictionary<string, int>();
        }
        public int this[string name] {
            get {
                // A name that is not present throws KeyNotFoundException, so call ContainsKey
                // first.
                return map[name];
            }
            internal set {
                map[name] = value;
            }
        }
        public int Count {
            get {
                return map.Count;
            }
        }
        public Dictionary<string, int>.KeyCollection Keys {
            get {
                return map.Keys;
            }
        }
        /// <summary>
        /// Throws ArgumentException on a duplicate name, whereas AddOrUpdate overwrites the
        /// existing code.
        /// </summary>
        internal void Add(string name, int code) {
            map.Add(name, code);
        }
        internal void AddOrUpdate(string name, int code) {
            if (map.ContainsKey(name)) {
                map[name] = code;
                return;
            }

            map.Add(name, code);
        }
        public bool ContainsKey(string name) {
            return map.ContainsKey(name);
        }
    }
}
