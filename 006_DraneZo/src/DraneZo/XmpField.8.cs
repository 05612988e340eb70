using System;

namespace DraneZo
{
    /// <summary>
    /// Represents simple, structured or array XMP metadata.
    /// </summary>
    public class XmpField
    {
        /// <summary>
        /// Empty has a null value, so FieldType, ToStructure and ToArray, which read Value, must
        /// not be called on it.
        /// </summary>
        private readonly static XmpField m_empty = new XmpField(String.Empty, String.Empty, String.Empty, null);
        /// <summary>
        /// Lang carries the value "x-default".
        /// </summary>
        private readonly static XmpField m_lang = new XmpField(XmpConstants.LangPrefix, XmpConstants.LangLocalName, XmpConstants.LangNamespaceUri, new XmpValue("x-default"));

        private string m_prefix;
        private string m_namespaceUri;
        private string m_localName;
        private XmpValue m_value;

        internal XmpField(string prefix, string localName, string namespaceUri, XmpValue value)
        {
            this.Prefix = prefix;
            this.LocalName = localName;
            this.NamespaceUri = namespaceUri;
            this.SetValue(value);
        }

        /// <summary>
        /// Gets the empty field.
        /// </summary>
        public static XmpField Empty
        {
            get { return m_empty; }
        }

        /// <summary>
        /// Gets the XMP field for lang attribute.
        /// </summary>
        public static XmpField Lang
        {
            get { return m_lang; }
        }

        /// <summary>
        /// Gets or sets the prefix (alias) for namespace of the that field.
        /// </summary>
        public string Prefix
        {
            get { return this.m_prefix; }
            set { this.m_prefix = value; }
        }

        /// <summary>
        /// Gets or sets the namespace URI for the field.
        /// </summary>
        public string NamespaceUri
        {
            get { return this.m_namespaceUri; }
            set { this.m_namespaceUri = value; }
        }

        /// <summary>
        /// Gets or sets the local name of the field.
        /// </summary>
        public string LocalName
        {
            get { return this.m_localName; }
            set { this.m_localName = value; }
        }

        /// <summary>
        /// Gets the full name of the field.
        /// <para/>
        /// Result string is concatenation of Prefix, colon and LocalName.
        /// </summary>
        public string Name
        {
            // Example: prefix "dc" and local name "title" give "dc:title"; a null prefix gives
            // ":title".
            get { return string.Format("{0}:{1}", this.Prefix, this.LocalName); }
        }

        /// <summary>
        /// Gets the field value.
        /// </summary>
        public XmpValue Value
        {
            get { return this.m_value; }
        }

        internal void SetValue(XmpValue xmpFieldValue)
        {
            this.m_value = xmpFieldValue;
        }

        /// <summary>
        /// Gets the type of the field.
        /// </summary>
        public XmpFieldType FieldType
        {
            get
            {
                // Array is tested first, so a value that reports both array and structure is typed
                // Array.
                if (Value.IsArray)
                    return XmpFieldType.Array;
                if (Value.IsStructure || Value.IsNamedValues)
                    return XmpFieldType.Struct;
                return XmpFieldType.Property;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this field is empty.
        /// </summary>
        public bool IsEmpty
        {
            // This goes through operator == and Equals, so any field whose prefix, local name and
            // namespace are all empty counts as empty, whatever its value.
            get { return Empty == this; }
        }

        /// <summary>
        /// Indicates whether this instance and a specified object are equal.
        /// </summary>
        /// <param name="obj">Another object to compare to.</param>
        /// <returns>
        /// true if <paramref name="obj"/> and
        /// this instance are the same type and represent the same value; otherwise,
        /// false.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Equality compares only prefix, local name and namespace URI; the value is ignored.
            // Two fields with the same namespace and local name but different prefixes are
            // unequal.
            if (obj is XmpField)
            {
                XmpField field = (XmpField)obj;
                if (field.LocalName == LocalName)
                {
                    if (field.NamespaceUri == NamespaceUri &&
                        field.Prefix == Prefix)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>
        /// A 32-bit signed integer hash code.
        /// </returns>
        public override int GetHashCode()
        {
            // Hashes the same parts Equals compares, so equal fields hash equally. A null
            // NamespaceUri throws here. The sum wraps on overflow in the default unchecked
            // context.
            return Name.GetHashCode() + this.NamespaceUri.GetHashCode();
        }

        /// <summary>
        /// Equal
        /// </summary>
        /// <param name="field1">The field1.</param>
        /// <param name="field2">The field2.</param>
        /// <returns>The result.</returns>
        public static bool operator ==(XmpField field1, XmpField field2)
        {
            // ReferenceEquals is used for the null check so this operator does not call itself.
            if (ReferenceEquals(field1, null))
                return ReferenceEquals(field2, null);
            return field1.Equals(field2);
        }

        /// <summary>
        /// Nots the equal.
        /// </summary>
        /// <param name="field1">The field1.</param>
        /// <param name="field2">The field2.</param>
        /// <returns>The result.</returns>
        public static bool operator !=(XmpField field1, XmpField field2)
        {
            return !(field1 == field2);
        }

        /// <summary>
        /// Gets the inner fields of the structure.
        /// <para/>
        /// Result contains structure subfields or field for NamedValues.
        /// <para/>
        /// null, if field is not a structure.
        /// </summary>
        public XmpField[] ToStructure()
        {
            if (this.FieldType == XmpFieldType.Struct)
                return Value.ToStructure();
            else
                return null;
        }

        /// <summary>
        /// Gets the values of the array field.
        /// <para/>
        /// null, if field is not an array.
        /// </summary>
        public XmpValue[] ToArray()
        {
            // Struct fields also return values here, not only array fields.
            if (this.FieldType == XmpFieldType.Struct || this.FieldType == XmpFieldType.Array)
            {
                XmpValue[] values = this.Value.ToArray();
                int lenght = values.Length;
                // The result is a fresh array, so writing to its slots leaves the array from
                // Value.ToArray untouched; the elements themselves are shared.
                XmpValue[] result = new XmpValue[lenght];
                for (int i = 0; i < lenght; i++)
                    result[i] = values[i];
                return result;
            }
            else
                return null;
        }
    }
}
