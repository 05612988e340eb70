/*
 * Keeps a two-way mapping between names and integer indices. A name can own several indices, and
 * an index can collect several names. Register fills both dictionaries. Lookups for unknown keys
 * return fallbacks instead of throwing: index 0, a one-element array holding 0, or a decoded
 * string.
 */
using System.Collections.Generic;
using DraneZo.Drawing;

namespace DraneZo.Drawing
{
    internal abstract class NameIndexTable2
    {
        private Dictionary<string, int[]> indicesByName;
        private Dictionary<int, List<string>> namesByIndex;

        public NameIndexTable2()
        {
            indicesByName = new Dictionary<string, int[]>();
            namesByIndex = new Dictionary<int, List<string>>();
        }

        public virtual int GetFirstIndex(string name)
        {
            if (indicesByName.ContainsKey(name))
            {
                // Throws if the name was registered with an empty array.
                return indicesByName[name][0];
            }

            return 0;
        }

        public virtual int[] GetIndices(string name)
        {
            if (indicesByName.ContainsKey(name))
            {
                // Returns the stored array itself, so changes the caller makes to it are seen by
                // the table.
                return indicesByName[name];
            }

            return new int[1];
        }

        public virtual string GetFirstName(int value)
        {
            if (namesByIndex.ContainsKey(value))
            {
                return namesByIndex[value][0];
            }

            return StringDecoder2.DecodeString(1580668227);
        }

        public virtual string[] GetNames(int value)
        {
            if (namesByIndex.ContainsKey(value))
            {
                // Returns a fresh array, so the caller cannot alter the stored list.
                return namesByIndex[value].ToArray();
            }

            return new[] { StringDecoder2.DecodeString(1580668227) };
        }

        internal void Register(string name, int[] value)
        {
            // Re-registering a name replaces its array, but it leaves the name listed under its
            // old indices. A repeated index in value adds the name twice to that index's list.
            indicesByName[name] = value;
            foreach (int it in value)
            {
                if (!namesByIndex.ContainsKey(it))
                {
                    namesByIndex.Add(it, new List<string>());
                }

                namesByIndex[it].Add(name);
            }
        }

        internal int[] GetAllIndices()
        {
            int[] result = new int[namesByIndex.Keys.Count];
            int i = 0;
            // Each index appears once, in dictionary enumeration order.
            foreach (int key in namesByIndex.Keys)
            {
                result[i++] = key;
            }

            return result;
        }
    }
}
