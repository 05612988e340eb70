/*
 * Maps a list of names to consecutive integers starting at a base index, and maps those integers
 * back to names. With base 1 and names {"a","b"}, this["b"] is 2, this[2] is "b", LowerBound is 1
 * and UpperBound is 2.
 */
using System;

namespace Aspose.Cells.Rendering
{
    internal class EnumDescriptor
    {
        internal string[] m_names;
        private System.Collections.Hashtable m_map;
        private int m_baseIndex = 0;

        public EnumDescriptor(string[] names)
            : this(0, names)
        {
        }

        public EnumDescriptor(int baseIndex, string[] names)
        {
            m_baseIndex = baseIndex;
            m_names = names;
            m_map = new System.Collections.Hashtable(names.Length);
            for (int i = 0; i < names.Length; i++)
            {
                // Hashtable.Add throws ArgumentException on a duplicate name, so the names must be
                // distinct.
                m_map.Add(names[i], i + baseIndex);
            }
        }

        public int Get(string name)
        {
            return this[name];
        }

        public int this[string name]
        {
            get
            {
                // An unknown name makes the lookup return null and the unboxing cast throw, so
                // call Contains first when the name may be missing.
                return (int)m_map[name];
            }
        }

        public string this[int index]
        {
            get
            {
                return m_names[index - m_baseIndex];
            }
        }

        public int LowerBound
        {
            get
            {
                return m_baseIndex;
            }
        }

        public int UpperBound
        {
            get
            {
                return m_baseIndex + m_names.Length - 1;
            }
        }

        public bool Contains(string name)
        {
            return m_map.Contains(name);
        }
    }
}
