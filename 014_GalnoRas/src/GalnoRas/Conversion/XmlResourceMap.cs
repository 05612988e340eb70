/*
 * Reads key/value pairs from an XML stream into a dictionary and serves lookups by key. Each
 * matching element gives a key from one of its attributes and a value from the text inside a named
 * descendant.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace GalnoRas.Conversion
{
    internal sealed class XmlResourceMap
    {
        private readonly Dictionary<string ,string> values;

        /// <summary>
        /// Chains to the private constructor so the dictionary exists before parsing starts.
        /// </summary>
        public XmlResourceMap(Stream a) : this()
        {
            using (XmlReader reader = XmlReader.Create(a))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.LocalName == ResourceStrings.GetString(1061110663))
                        {
                            reader.MoveToAttribute(ResourceStrings.GetString(1061148763));
                            string key = reader.Value;
                            // MoveToContent returns the reader from the attribute to its element,
                            // so ReadToDescendant searches that element's children.
                            reader.MoveToContent();
                            reader.ReadToDescendant(ResourceStrings.GetString(1061110717));
                            // Steps onto the node inside the descendant, whose Value is the text
                            // stored.
                            reader.Read();
                            string value = reader.Value;
                            // A repeated key makes Dictionary.Add throw ArgumentException, and the
                            // map is then never built.
                            values.Add(key, value);
                        }
                    }
                }
                reader.Close();
            }
        }

        private XmlResourceMap()
        {
            values = new Dictionary<string ,string>();
        }

        /// <summary>
        /// A missing key raises ResourceNotFoundException with the key in its message, never a null
        /// value.
        /// </summary>
        internal string GetValue(string a)
        {
            if (!values.ContainsKey(a))
            {
                throw new ResourceNotFoundException(String.Format(ResourceStrings.GetString(1061148748), a));
            }

            return values[a];
        }
    }
}
