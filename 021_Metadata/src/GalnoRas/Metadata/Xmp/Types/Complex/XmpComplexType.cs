/*
 * Stores the fields of a complex XMP value as a namespace prefix and URI plus a table of named
 * values whose keys match regardless of case. The internal setters wrap plain strings, integers
 * and string arrays in XMP value objects before storing them, and the getters turn the stored
 * object back into text, a string array or an integer through that object's own conversion.
 * GetXmpRepresentation writes the table out with one entry per line and skips entries that hold
 * null.
 */
using System;
using System.Collections.Generic;
using System.Text;
using GalnoRas.Metadata.Xmp.Resources;
using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex
{
    /// <summary>
    /// Describes the base complex type of XMP.
    /// </summary>
    public class XmpComplexType : XmpTypeBase
    {
        private readonly string prefix;
        private readonly string namespaceUri;
        /// <summary>
        /// Keys compare with OrdinalIgnoreCase, so "Width" and "width" address the same entry; an
        /// entry may hold null, which the getters and GetXmpRepresentation both tolerate.
        /// </summary>
        internal readonly Dictionary<string, XmpValueBase> Items;
        private bool isReadOnly;

        /// <summary>
        /// Initializes new instance of <see cref="XmpComplexType"/> with specified <paramref name="prefix"/> and <paramref name="namespaceUri"/>.
        /// </summary>
        /// <param name="prefix">Namespace prefix</param>
        /// <param name="namespaceUri">Namespace URI</param>
        public XmpComplexType(string prefix, string namespaceUri)
        {
            // Null and empty are both rejected, so Prefix and NamespaceUri always hold non-empty
            // text once an instance exists.
            if (string.IsNullOrEmpty(prefix))
            {
                throw new ArgumentNullException(Messages.Prefix);
            }

            if (string.IsNullOrEmpty(namespaceUri))
            {
                throw new ArgumentNullException(Messages.NamespaceUri);
            }

            this.prefix = prefix;
            this.namespaceUri = namespaceUri;
            Items = new Dictionary<string, XmpValueBase>(StringComparer.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gets prefix of the namespace.
        /// </summary>
        public string Prefix
        {
            get { return prefix; }
        }

        /// <summary>
        /// Gets URI of the namespace.
        /// </summary>
        public string NamespaceUri
        {
            get { return namespaceUri; }
        }

        internal bool IsReadOnly()
        {
            return isReadOnly;
        }

        internal void SetIsReadOnly(bool value)
        {
            isReadOnly = value;
        }

        #region Set value

        /// <summary>
        /// Replaces an existing entry or adds a new one, so each key (ignoring case) holds one
        /// value and a later call overwrites the earlier one instead of throwing as Add would.
        /// </summary>
        private void SetValue(string key, XmpValueBase value)
        {
            if (Items.ContainsKey(key))
            {
                Items[key] = value;
            }
            else
            {
                Items.Add(key, value);
            }
        }

        internal void SetValue(string key, string value)
        {
            var xmpValue = new XmpText(value);
            SetValue(key, xmpValue);
        }

        internal void SetValue(string key, int value)
        {
            var xmpValue = new XmpInteger(value);
            SetValue(key, xmpValue);
        }

        internal void SetValue(string key, string[] value)
        {
            // String arrays are always stored as an alternative-type XmpArray.
            var xmpValue = new XmpArray(XmpArrayType.ALTERNATIVE, value);
            SetValue(key, xmpValue);
        }

        #endregion

        #region Get values

        internal string GetValue(string key)
        {
            // The dictionary indexer throws KeyNotFoundException for a key that was never set; a
            // key that was set to null yields null instead.
            var value = Items[key];
            return value == null ? null : value.ToString();
        }

        internal string[] GetValues(string key)
        {
            var value = Items[key];
            return value == null ? null : value.ToStringArray();
        }

        internal int? GetValueInt(string key)
        {
            var value = Items[key];
            // The stored value's ToInt decides the result; the base XmpValueBase implementation
            // returns null.
            return value == null ? (int?)null : value.ToInt();
        }

        #endregion

        public override string GetXmpRepresentation()
        {
            var builder = new StringBuilder();
            foreach (var item in Items)
            {
                if (item.Value == null)
                {
                    continue;
                }

                // Key and value are joined with no separator; for key "k" holding an XmpArray of
                // "a" and "b", the line is "k" followed by "[" + root + "]: a, b, ".
                builder.AppendFormat("{0}{1}{2}", item.Key, item.Value, "\n");
            }
            
            return builder.ToString();
        }
    }
}
