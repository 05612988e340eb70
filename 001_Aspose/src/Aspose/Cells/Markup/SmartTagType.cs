/*
 * Keeps smart-tag type entries, each a URI and a name with an optional URL, in an indexed list.
 * Add never stores two entries whose URI and name match ignoring case; it returns the index of the
 * existing entry instead. Copy replaces the contents with new objects built from the source
 * entries.
 */
using System;

namespace Aspose.Cells.Markup
{
    internal class SmartTagType
    {
        private string m_Uri;

        private string m_Name;

        internal string URL;
        internal SmartTagType(string uri, string name)
        {
            m_Uri = uri;
            m_Name = name;
        }
        internal SmartTagType(string uri, string name, string url)
        {
            m_Uri = uri;
            m_Name = name;
            URL = url;
        }
        public string Uri
        {
            get { return m_Uri; }
            set { m_Uri = value; }
        }

        public string Name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }
    }

    internal class SmartTagTypeCollection : CollectionBase<SmartTagType>
    {
        public new SmartTagType this[int index]
        {
            get
            {
                return InnerList[index];
            }
        }

        /// <summary>
        /// Returns the zero-based position of the first entry whose URI and name both match
        /// ignoring case, or appends a new entry and returns its position.
        /// </summary>
        internal int Add(string uri, string name)
        {
            for (int i = 0; i < Count; i++)
            {
                SmartTagType info = InnerList[i];
                if (string.Compare(uri, info.Uri, true) == 0 && string.Compare(name, info.Name,true)==0)
                    return i;
            }
            SmartTagType type1 = new SmartTagType(uri, name);
            InnerList.Add(type1);
            return Count - 1;
        }
        /// <summary>
        /// When a matching entry already exists, its URL is left as it is and the given url is
        /// dropped.
        /// </summary>
        internal int Add(string uri, string name,string url)
        {
            for (int i = 0; i < Count; i++)
            {
                SmartTagType info = InnerList[i];
                if (string.Compare(uri, info.Uri, true) == 0 && string.Compare(name, info.Name, true) == 0)
                    return i;
            }
            SmartTagType type1 = new SmartTagType(uri, name);
            type1.URL = url;
            
            InnerList.Add(type1);
            return Count - 1;
        }

        /// <summary>
        /// Clears first, so entries from the source replace the current ones rather than being
        /// added to them, and they share no SmartTagType objects with the source.
        /// </summary>
        internal void Copy(SmartTagTypeCollection source)
        {
            Clear();
            for (int i = 0; i < source.Count; i++)
            {
                SmartTagType info = source.InnerList[i];
                SmartTagType type1 = new SmartTagType(info.Uri, info.Name,info.URL);
                InnerList.Add(type1);
            }
        }

        /// <summary>
        /// SmartTagType does not override Equals, so this finds the same instance, not an entry
        /// with equal values.
        /// </summary>
        internal int IndexOf(SmartTagType type)
        {
            return InnerList.IndexOf(type);
        }
    }
}
