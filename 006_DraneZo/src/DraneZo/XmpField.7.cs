using System;

namespace DraneZo
{
    /// <summary>
    /// XMP field
    /// </summary>
    public class XmpField
    {
        /// <summary>
        /// XMP empty field
        /// </summary>
        private static readonly XmpField empty = new XmpField(string.Empty, string.Empty, string.Empty, null);

        /// <summary>
        /// XMP empty field
        /// </summary>
        public static XmpField Empty
        {
            get { return empty; }
        }

        /// <summary>
        /// XMP lang field
        /// </summary>
        private static readonly XmpField lang = new XmpField("xml", "lang",
            "http://www.w3.org/XML/1998/namespace", new XmpValue("x-default"));

        /// <summary>
        /// XMP lang field
        /// </summary>
        public static XmpField Lang
        {
            get { return lang; }
        }

        /// <summary>
        /// Field prefix (namespace prefix)
        /// </summary>
        private string prefix;

        /// <summary>
        /// Field prefix (namespace prefix)
        /// </summary>
        public string Prefix
        {
            get { return prefix; }
            set { prefix = value; }
        }

        /// <summary>
        /// Store prefix
        /// </summary>
        /// <param name="value">Value to store</param>
        private void SetPrefix(string value)
        {
            prefix = value;
        }

        /// <summary>
        /// Backing up field for namespace URI
        /// </summary>
        private string namespaceUri;

        /// <summary>
        /// Field namespace URI
        /// </summary>
        public string NamespaceUri
        {
            get { return namespaceUri; }
            set { namespaceUri = value; }
        }

        /// <summary>
        /// Store URI of namespace
        /// </summary>
        /// <param name="value">Value to store</param>
        private void SetNamespaceUri(string value)
        {
            namespaceUri = value;
        }

        /// <summary>
        /// Backing up field for local name of namespace
        /// </summary>
        private string localName;

        /// <summary>
        /// Field local name
        /// </summary>
        public string LocalName
        {
            get { return localName; }
            set { localName = value; }
        }

        /// <summary>
        /// Store local namespace name
        /// </summary>
        /// <param name="value">Value to store</param>
        private void SetLocalName(string value)
        {
            localName = value;
        }

        /// <summary>
        /// Field name
        /// </summary>
        public string Name
        {
            // For example, prefix "xml" and local name "lang" give "xml:lang". A null prefix gives
            // ":lang".
            get { return string.Format("{0}:{1}", Prefix, LocalName); }
        }

        /// <summary>
        /// Backing field for value
        /// </summary>
        private XmpValue val;

        /// <summary>
        /// Field value
        /// </summary>
        public XmpValue Value
        {
            get { return val; }
        }

        /// <summary>
        /// Store value
        /// </summary>
        /// <param name="value">Value to store</param>
        internal void SetValue(XmpValue value)
        {
            val = value;
        }

        /// <summary>
        /// Field type
        /// </summary>
        public XmpFieldType FieldType
        {
            get
            {
                // Reads Value without a null check, so a value must be set. An array value is
                // reported as Array even if it is also a structure.
                if (Value.IsArray)
                {
                    return XmpFieldType.Array;
                }
                if (Value.IsStructure || Value.IsNamedValues)
                {
                    return XmpFieldType.Struct;
                }
                return XmpFieldType.Property;
            }
        }

        /// <summary>
        /// Check whether field empty
        /// </summary>
        public bool IsEmpty
        {
            // Uses == and therefore Equals, which compares names rather than references. Any field
            // whose prefix, local name and namespace URI are all empty counts as empty, not only
            // the shared instance.
            get { return Empty == this; }
        }

        /// <summary>
        /// Check equal of objects.
        /// Backup standart functional
        /// </summary>
        /// <param name="obj">Object to compare</param>
        /// <returns>Compare result</returns>
        public override bool Equals(object obj)
        {
            if (obj is XmpField)
            {
                XmpField field = (XmpField)obj;

                // Only prefix, local name and namespace URI are compared. Two fields with the same
                // names but different values are equal.
                if (field.LocalName == LocalName)
                {
                    if (field.NamespaceUri == NamespaceUri && field.Prefix == Prefix)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Create hach field
        /// Backup standart functional
        /// </summary>
        /// <returns>Hash field</returns>
        public override int GetHashCode()
        {
            // Hashes the same three parts that Equals compares, with prefix and local name
            // combined through Name, so equal fields get equal hashes.
            return Name.GetHashCode() + NamespaceUri.GetHashCode();
        }

        /// <summary>
        /// Check on equal
        /// </summary>
        /// <param name="field1">First object</param>
        /// <param name="field2">Second object</param>
        /// <returns>Compare result</returns>
        public static bool operator ==(XmpField field1, XmpField field2)
        {
            // The null case is handled first so that Equals is never called on a null reference.
            // Two nulls are equal, and null never equals a field.
            if (ReferenceEquals(field1, null))
            {
                return ReferenceEquals(field2, null);
            }
            return field1.Equals(field2);
        }

        /// <summary>
        /// Check on non-equal
        /// </summary>
        /// <param name="field1">First object</param>
        /// <param name="field2">Second object</param>
        /// <returns>Compare result</returns>
        public static bool operator !=(XmpField field1, XmpField field2)
        {
            return !(field1 == field2);
        }

        /// <summary>
        /// Convert to structure
        /// </summary>
        /// <returns>Structure fields</returns>
        public XmpField[] ToStructure()
        {
            // Returns null rather than an empty array for arrays and plain properties.
            if (FieldType == XmpFieldType.Struct)
            {
                return Value.ToStructure();
            }
            return null;
        }

        /// <summary>
        /// To array
        /// </summary>
        /// <returns>Array of objects</returns>
        public XmpValue[] ToArray()
        {
            if (FieldType == XmpFieldType.Struct || FieldType == XmpFieldType.Array)
            {
                // The values are copied into a new array, so writes into the result never reach
                // the array returned by Value.ToArray. Plain properties give null.
                XmpValue[] tmp = Value.ToArray();
                int length = tmp.Length;
                XmpValue[] result = new XmpValue[length];

                for (int i = 0; i < length; i++)
                {
                    result[i] = tmp[i];
                }
                return result;
            }
            return null;
        }

        /// <summary>
        /// Create new XMP field
        /// </summary>
        /// <param name="prefix">Field prefix</param>
        /// <param name="localName">Local name of field</param>
        /// <param name="namespaceUri">Name space URI</param>
        /// <param name="value">XMP value</param>
        internal XmpField(string prefix, string localName, string namespaceUri, XmpValue value)
        {
            // Fields can only be created inside the library. The value may be null, as the shared
            // empty field shows.
            SetPrefix(prefix);
            SetLocalName(localName);
            SetNamespaceUri(namespaceUri);
            SetValue(value);
        }
    }
}
