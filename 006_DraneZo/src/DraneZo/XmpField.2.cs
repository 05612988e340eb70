namespace DraneZo
{
    using System;

    /// <summary>
    /// Defines the single field of XMP schema.
    /// </summary>
    public class XmpField
    {
        /// <summary>
        /// Shared instance, and its value is null. Equals compares names only, so any field whose
        /// prefix, local name and namespace are all empty strings counts as Empty.
        /// </summary>
        private static readonly XmpField emptyField = new XmpField(string.Empty, string.Empty, string.Empty, null);

        /// <summary>
        /// Shared instance: setting Prefix, NamespaceUri or LocalName on it changes it for every
        /// caller.
        /// </summary>
        private static readonly XmpField langField = new XmpField(Resource.PdfaIdLangPrefix, Resource.PdfaIdLang, Resource.PdfaIdNamespaceUri, new XmpValue(Resource.XmpValueLanguageTag));

        private string localName;

        private string namespaceUri;

        private string prefix;

        private XmpValue xmpValue;

        /// <summary>
        /// Arguments go in the order prefix, local name, namespace, value. The value may be null.
        /// </summary>
        internal XmpField(string nsPrefix, string localName, string nsUri, XmpValue value)
        {
            this.SetPrefix(nsPrefix);
            this.SetLocalName(localName);
            this.SetNamespaceUri(nsUri);
            this.SetValue(value);
        }

        /// <summary>
        /// Gets an empty field
        /// </summary>
        public static XmpField Empty
        {
            get { return emptyField; }
        }

        /// <summary>
        /// Gets field for language UI selector
        /// </summary>
        public static XmpField Lang
        {
            get { return langField; }
        }

        /// <summary>
        /// Gets or sets the prefix of the namespace. For example, xmp, dc, et cetera.
        /// </summary>
        public string Prefix
        {
            get
            {
                return this.prefix;
            }

            set
            {
                this.prefix = value;
            }
        }

        private void SetPrefix(string value)
        {
            this.prefix = value;
        }

        /// <summary>
        /// Gets or sets the namespace of the prefix. For example, http://ns.adobe.com/xap/1.0/, http://purl.org/dc/elements/1.1/, et cetera.
        /// </summary>
        public string NamespaceUri
        {
            get
            {
                return this.namespaceUri;
            }

            set
            {
                this.namespaceUri = value;
            }
        }

        private void SetNamespaceUri(string value)
        {
            this.namespaceUri = value;
        }

        /// <summary>
        /// Gets or sets the local name of the field.
        /// </summary>
        public string LocalName
        {
            get
            {
                return this.localName;
            }

            set
            {
                this.localName = value;
            }
        }

        private void SetLocalName(string value)
        {
            this.localName = value;
        }

        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        public string Name
        {
            get
            {
                // Built from the prefix and local name only; the namespace takes no part.
                return string.Format(Resource.XmpValueName, this.Prefix, this.LocalName);
            }
        }

        /// <summary>
        /// Gets the value of the field, which may a struct or array or property
        /// </summary>
        public XmpValue Value
        {
            get
            {
                return this.xmpValue;
            }
        }

        internal void SetValue(XmpValue value)
        {
            this.xmpValue = value;
        }

        /// <summary>
        /// Gets the type of the field - property, array or struct
        /// </summary>
        public XmpFieldType FieldType
        {
            get
            {
                // Value must not be null here. Array is checked first, and both structures and
                // named values report as Struct.
                if (this.Value.IsArray)
                {
                    return XmpFieldType.Array;
                }

                if (this.Value.IsStructure)
                {
                    return XmpFieldType.Struct;
                }

                if (this.Value.IsNamedValues)
                {
                    return XmpFieldType.Struct;
                }

                return XmpFieldType.Property;
            }
        }

        /// <summary>
        /// Gets a value showing whether this instance is Empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // This goes through == and so through Equals, which compares names rather than
                // references.
                return Empty == this;
            }
        }

        /// <summary>
        /// Overrides the Object.Equals(Object obj).
        /// </summary>
        /// <param name="obj">TThe Object to compare.</param>
        /// <returns>True if obj and this instance are the same type and represent the same value.</returns>
        public override bool Equals(object obj)
        {
            // Value is ignored: two fields with the same prefix, local name and namespace are
            // equal even if their values differ.
            if (obj is XmpField)
            {
                XmpField field = (XmpField)obj;
                if (field.LocalName == this.LocalName)
                {
                    if (field.NamespaceUri == this.NamespaceUri && field.Prefix == this.Prefix)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. GetHashCode is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>Hash code for the current Object.</returns>
        public override int GetHashCode()
        {
            // Combines the formatted name with the namespace. In the default unchecked context the
            // sum wraps on overflow.
            return this.Name.GetHashCode() + this.NamespaceUri.GetHashCode();
        }

        /// <summary>
        /// Compares two XmpField class instances for equality
        /// </summary>
        /// <param name="field1">Left instance of XmpField</param>
        /// <param name="field2">Right instance of XmpField</param>
        /// <returns>Returns boolean value</returns>
        public static bool operator ==(XmpField field1, XmpField field2)
        {
            // Two nulls are equal; a null and a field are not.
            if (ReferenceEquals(field1, null))
            {
                return ReferenceEquals(field2, null);
            }

            return field1.Equals(field2);
        }

        /// <summary>
        /// compares two XmpField class instances for inequality
        /// </summary>
        /// <param name="field1">Left instance of XmpField</param>
        /// <param name="field2">Right instance of XmpField</param>
        /// <returns>Returns boolean value</returns>
        public static bool operator !=(XmpField field1, XmpField field2)
        {
            return !(field1 == field2);
        }

        /// <summary>
        /// Converts structure field to an array of fields
        /// </summary>
        /// <returns>Array of fields</returns>
        public XmpField[] ToStructure()
        {
            // Array and Property fields return null.
            if (this.FieldType == XmpFieldType.Struct)
            {
                return this.Value.ToStructure();
            }

            return null;
        }

        /// <summary>
        /// Converts array field to an array of values
        /// </summary>
        /// <returns>Array of values</returns>
        public XmpValue[] ToArray()
        {
            // Struct fields are accepted too. The result is a new array, so replacing its items
            // leaves the value's own array untouched, but the XmpValue items themselves are
            // shared.
            if (this.FieldType == XmpFieldType.Struct || this.FieldType == XmpFieldType.Array)
            {
                XmpValue[] values = this.Value.ToArray();
                int length = values.Length;
                XmpValue[] converted = new XmpValue[length];
                for (int idx = 0; idx < length; idx++)
                {
                    converted[idx] = values[idx];
                }

                return converted;
            }

            return null;
        }
    }
}
