using System;
using System.Collections.Generic;
using System.Text;

namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Represents "Language Alternative" value. It's a key-value object where key is language code.
    /// </summary>
    public sealed class LangAlt : XmpValueBase, IXmlValue
    {
        /// <summary>
        /// Dictionary of language - value pairs.
        /// </summary>
        private readonly Dictionary<string, string> _values;

        /// <summary>
        /// Initializes a new instance of the <see cref="LangAlt"/> class.
        /// </summary>
        /// <param name="defaultValue">The default value.</param>
        public LangAlt(string defaultValue)
            : this()
        {
            // "x-default" is the XMP language tag for the default value, used when no specific
            // language matches.
            AddLanguage("x-default", defaultValue);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LangAlt"/> class.
        /// </summary>
        public LangAlt()
        {
            _values = new Dictionary<string, string>();
        }

        /// <summary>
        /// Adds value for specific language.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <param name="value">The value.</param>
        public void AddLanguage(string language, string value)
        {
            // The value is serialized when it is stored, and a second call for the same language
            // replaces the earlier value.
            this[language] = XmpUtility.SerializeString(value);
        }

        /// <summary>
        /// Convert to XML string.
        /// </summary>
        /// <returns>XML value.</returns>
        public override string ToString()
        {
            return GetXmlValue();
        }

        /// <summary>
        /// Gets the XML value.
        /// </summary>
        /// <returns>XML value of the value.</returns>
        public string GetXmlValue()
        {
            // <rdf:Alt><rdf:li xml:lang="x-default">string value</rdf:li></rdf:Alt>
            
            string key;
            StringBuilder sb = new StringBuilder();
            sb.Append("<rdf:Alt>");
            // Entries are written in the dictionary's enumeration order, so the x-default entry
            // comes first only when it was added first.
            foreach (string language in _values.Keys)
            {
                key = language;
                string node = string.Format(
                    @"<rdf:li {0}=""{1}"">{2}</rdf:li>", "xml:lang", language, this[key]);
                sb.Append(node);
            }
            sb.AppendFormat("</{0}>", "rdf:Alt");

            return sb.ToString();
        }

        /// <summary>
        /// Indexer by the language.
        /// </summary>
        /// <value>
        /// The <see cref="System.String"/>.
        /// </value>
        /// <param name="language">The language.</param>
        /// <returns></returns>
        private string this[string language]
        {
            get
            {
                string value;
                // An unknown language yields null instead of throwing.
                _values.TryGetValue(language, out value);
                return value;
            }
            set
            {
                // Assigning through the indexer overwrites, so each language appears at most once
                // in the output.
                _values[language] = value;
            }
        }
    }
}
