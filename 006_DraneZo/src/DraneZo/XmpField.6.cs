namespace DraneZo
{
    /// <summary>
    /// Contains information about an XMP field.
    /// </summary>
    public class XmpField
    {
        #region Fields

        private string prefix;
        private string namespaceUri;
        private string localName;
        private XmpValue fieldValue;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Only the library can create fields. The value may be null, as with Empty.
        /// </summary>
        internal XmpField(string prefix, string localName, string namespaceUri, XmpValue value)
        {
            SetPrefix(prefix);
            this.localName = localName;
            SetNamespaceUri(namespaceUri);
            SetValue(value);
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// One shared instance for all callers. Its Value is null, so FieldType, ToStructure and
        /// ToArray must not be called on it. The setters are public, so changing its names changes
        /// it everywhere.
        /// </summary>
        private static readonly XmpField empty = new XmpField(string.Empty, string.Empty, string.Empty, null);
        /// <summary>
        /// Also a shared, mutable instance. Setting its names affects every later use of Lang.
        /// </summary>
        private static readonly XmpField lang = new XmpField(Utils.Decode("2BcKBA=="), Utils.Decode("BgAMCAQA"), Utils.Decode("a2hodHRwOi8vd3d3LnczLm9yZy9YTUwvMTk5OC9uYW1lc3BhY2U+"), new XmpValue(Utils.Decode("b3hkZg==")));

        /// <summary>
        /// Gets empty XMP field.
        /// </summary>
        public static XmpField Empty
        {
            get { return empty; }
        }

        /// <summary>
        /// Gets xml:lang field.
        /// </summary>
        public static XmpField Lang
        {
            get { return lang; }
        }

        /// <summary>
        /// Gets or sets the field prefix.
        /// Example: http://www.aiim.org/pdfa/ns/schema#.
        /// </summary>
        public string Prefix
        {
            get
            {
                return prefix;
            }
            set
            {
                prefix = value;
            }
        }

        void SetPrefix(string value)
        {
            prefix = value;
        }

        /// <summary>
        /// Gets or sets the URI of the field namespace.
        /// Example: http://www.w3.org/XML/1998/namespace.
        /// </summary>
        public string NamespaceUri
        {
            get
            {
                return namespaceUri;
            }
            set
            {
                namespaceUri = value;
            }
        }

        void SetNamespaceUri(string value)
        {
            namespaceUri = value;
        }

        /// <summary>
        /// Gets or sets the field name.
        /// Example: rdf.
        /// </summary>
        public string LocalName
        {
            get
            {
                return localName;
            }
            set
            {
                localName = value;
            }
        }

        void SetLocalName(string value)
        {
            localName = value;
        }

        /// <summary>
        /// Gets name of the XMP field.
        /// Example: xml:lang.
        /// </summary>
        public string Name
        {
            get
            {
                string format = "IAA=";
                // Prefix and LocalName are joined through a format string. Null parts format as
                // empty text, so Name itself is never null.
                return string.Format(Utils.Decode(format), Prefix, LocalName);
            }
        }

        /// <summary>
        /// Gets value of the XMP field.
        /// </summary>
        public XmpValue Value
        {
            get
            {
                return fieldValue;
            }
        }

        internal void SetValue(XmpValue value)
        {
            fieldValue = value;
        }

        /// <summary>
        /// Gets the XMP field type.
        /// </summary>
        public XmpFieldType FieldType
        {
            get
            {
                // Array is checked first, so a value that is both an array and a structure reports
                // Array. Structures and named values both map to Struct.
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
        /// Gets a value indicating whether the XMP field is empty.
        /// </summary>
        public bool IsEmpty
        {
            // This uses the overloaded ==, not reference identity. Any field whose prefix, local
            // name and namespace are all empty strings counts as empty, whatever its value.
            get { return Empty == this; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Equality compares only LocalName, NamespaceUri and Prefix, as ordinal, case-sensitive
        /// strings. Value is ignored, so two fields with the same names but different values are
        /// equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is XmpField)
            {
                XmpField item = (XmpField)obj;
                if (item.LocalName == LocalName)
                {
                    if (item.NamespaceUri == NamespaceUri && item.Prefix == Prefix)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Consistent with Equals, because Name is built from Prefix and LocalName.
            // NamespaceUri must not be null here or this throws. The fields are mutable, so
            // changing names after adding a field to a hash set or dictionary loses it. The sum
            // wraps on overflow in the default unchecked context.
            return Name.GetHashCode() + NamespaceUri.GetHashCode();
        }

        /// <summary>
        /// Verifies that field1 and field2 are the same.
        /// </summary>
        /// <param name="field1">The first field.</param>
        /// <param name="field2">The second field.</param>
        /// <returns><b>true</b> if field1 and field2 are the same, otherwise <b>false</b>.</returns>
        public static bool operator ==(XmpField field1, XmpField field2)
        {
            // ReferenceEquals avoids calling this operator again. Two nulls are equal; null and
            // non-null are not.
            if (ReferenceEquals(field1, null))
            {
                return ReferenceEquals(field2, null);
            }
            // Equals returns false for a null field2, so no extra check is needed.
            return field1.Equals(field2);
        }

        /// <summary>
        /// Verifies that field1 and field2 are not the same.
        /// </summary>
        /// <param name="field1">The first field.</param>
        /// <param name="field2">The second field.</param>
        /// <returns><b>true</b> if field1 and field2 are not the same, otherwise <b>false</b>.</returns>
        public static bool operator !=(XmpField field1, XmpField field2)
        {
            return !(field1 == field2);
        }
        /// <summary>
        /// Converts XMP field to a collection of fields if the field type is Struct, 
        /// otherwise returns null.
        /// </summary>
        /// <returns>XMP fields.</returns>
        public XmpField[] ToStructure()
        {
            // Array and Property fields give null, not an empty array.
            if (FieldType == XmpFieldType.Struct)
            {
                return Value.ToStructure();
            }
            return null;
        }

        /// <summary>
        /// Converts a XMP field to an array of XMP values if the field type is Array or Struct, 
        /// otherwise returns null.
        /// </summary>
        /// <returns>XMP values.</returns>
        public XmpValue[] ToArray()
        {
            if (FieldType == XmpFieldType.Array || FieldType == XmpFieldType.Struct)
            {
                // Value must not be null here. Empty fails at the FieldType check before this
                // point.
                XmpValue[] source = Value.ToArray();
                int count = source.Length;
                // The result is a new array holding the same XmpValue references. Replacing its
                // entries does not touch source, but changing an entry's contents does.
                var result = new XmpValue[count];
                for (int i = 0; i < count; i++)
                {
                    result[i] = source[i];
                }
                return result;
            }
            return null;
        }

        #endregion Methods
    }
}
