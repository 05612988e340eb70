namespace DraneZo
{
    using System;

    /// <summary>
    /// Represwnt XMP field (property, structure or array.)
    /// </summary>
    public class XmpField
    {
        /// <summary>
        /// Represent empty XMP field. Should not be changed.
        /// </summary>
        private static readonly XmpField s_empty = new XmpField(string.Empty, string.Empty, string.Empty, null);

        /// <summary>
        /// Represent language description structure. Should not be changed.
        /// </summary>
        private static readonly XmpField s_langAltDefField = new XmpField("rdf", "li", "http://www.w3.org/1999/02/22-rdf-syntax-ns#", new XmpValue("x-default"));
        /// <summary>
        /// Equality and hashing use only the prefix, namespace URI and local name; the value takes
        /// no part in them.
        /// </summary>
        private string m_prefix;
        private string m_namespaceUri;
        private string m_localName;
        private XmpValue m_value;

        internal XmpField(string prefix, string localName, string namespaceUri, XmpValue value)
        {
            Prefix = prefix;
            LocalName = localName;
            NamespaceUri = namespaceUri;
            // Goes through SetValue, which also sets the value for the internal callers after
            // construction.
            SetValue(value);
        }

        /// <summary>
        /// Represent empty XMP field.
        /// </summary>
        public static XmpField Empty
        {
            get { return s_empty; }
        }

        /// <summary>
        /// Represent language description structure.
        /// </summary>
        public static XmpField Lang
        {
            get { return s_langAltDefField; }
        }

        /// <summary>
        /// Gets or sets the prefix of the field.
        /// </summary>
        public string Prefix
        {
            get { return m_prefix; }
            set { m_prefix = value; }
        }

        /// <summary>
        /// Gets or sets the namespace URI of the field.
        /// </summary>
        public string NamespaceUri
        {
            get { return m_namespaceUri; }
            set { m_namespaceUri = value; }
        }

        /// <summary>
        /// Gets or sets the local name of the field.
        /// </summary>
        public string LocalName
        {
            get { return m_localName; }
            set { m_localName = value; }
        }

        /// <summary>
        /// Gets the full name of the field.
        /// </summary>
        public string Name
        {
            // For example, prefix "dc" and local name "title" give "dc:title".
            get { return string.Format("{0}:{1}", Prefix, LocalName); }
        }

        /// <summary>
        /// Gets value of the field.
        /// </summary>
        public XmpValue Value
        {
            get { return m_value; }
        }

        /// <summary>
        /// Sets value of the field.
        /// </summary>
        /// <param name="value">The value of the field.</param>
        internal void SetValue(XmpValue value)
        {
            m_value = value;
        }

        /// <summary>
        /// Gets XMP field type.
        /// </summary>
        public XmpFieldType FieldType
        {
            get
            {
                // Arrays are checked first, so a value that is an array and also a structure is
                // reported as Array.
                if (Value.IsArray)
                    return XmpFieldType.Array;

                // Named values are treated as a structure too.
                if (Value.IsStructure || Value.IsNamedValues)
                    return XmpFieldType.Struct;

                return XmpFieldType.Property;
            }
        }

        /// <summary>
        /// Determines if an instance of the <see cref="XmpField"/> is empty field.
        /// </summary>
        public bool IsEmpty
        {
            // Uses the overloaded ==, which compares names rather than references, so any field
            // with empty prefix, local name and namespace URI counts as empty.
            get { return (XmpField.Empty == this); }
        }

        /// <summary>
        /// Determines whether the specified System.Object is equal to the current instance.
        /// </summary>
        /// <param name="obj">The System.Object to compare with the current instance.</param>
        /// <returns>true if the specified System.Object is equal to the current instance; otherwise, false.</returns>
        public override bool Equals(object obj)
        {
            // Two fields with different values but the same prefix, namespace URI and local name
            // are equal.
            if (obj is XmpField)
            {
                var exObj = (XmpField)obj;
                if (exObj.LocalName == LocalName)
                    if (exObj.NamespaceUri == NamespaceUri && exObj.Prefix == Prefix)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Equal fields have the same prefix, local name and namespace URI, so they get the
            // same hash. The sum may overflow, which simply wraps in an unchecked context.
            return Name.GetHashCode() + NamespaceUri.GetHashCode();
        }

        /// <summary>
        /// Compares two XmpField structures for equality.
        /// </summary>
        public static bool operator ==(XmpField field1, XmpField field2)
        {
            // A null left side equals only another null; otherwise Equals handles a null right
            // side by returning false.
            if (ReferenceEquals(field1, null))
                return ReferenceEquals(field2, null);

            return field1.Equals(field2);
        }

        /// <summary>
        /// Compares two XmpField structures for inequality.
        /// </summary>
        public static bool operator !=(XmpField field1, XmpField field2)
        {
            return !(field1 == field2);
        }

        /// <summary>
        /// Extracts an array of XMP fields from the structure field.
        /// </summary>
        public XmpField[] ToStructure()
        {
            // Returns null for array and plain property fields.
            if (XmpFieldType.Struct == FieldType)
                return Value.ToStructure();

            return null;
        }

        /// <summary>
        /// Extracts an array of XMP fields from the array field.
        /// </summary>
        public XmpValue[] ToArray()
        {
            // Structures are accepted too, so their members can be read as values. Plain
            // properties return null.
            if (XmpFieldType.Struct == FieldType || XmpFieldType.Array == FieldType)
            {
                var values = Value.ToArray();
                int length = values.Length;
                // A new array is built, so replacing entries in the result does not change the
                // field's own value array.
                var results = new XmpValue[length];
                for (int i = 0; i < length; i++)
                {
                    results[i] = values[i];
                }
                return results;
            }
            return null;
        }
    }
}
