/*
 * Represents one XMP property by its prefix, local name and namespace URI, plus an XmpValue, and
 * classifies it as array, struct or simple property from that value. Identity ignores the value:
 * Equals, ==, GetHashCode and IsEmpty all rest on the three name parts. Two shared instances
 * exist: an all-empty field and xml:lang with the value x-default.
 */
using System;

namespace DraneZo
{
    public class XmpField
    {
        private string prefix;
        private string namespaceUri;
        private string localName;
        private XmpValue fieldValue;

        internal XmpField(string namespacePrefix, string localName, string namespaceUri, XmpValue val)
        {
            SetPrefix(namespacePrefix);
            SetNamespaceUri(namespaceUri);
            SetLocalName(localName);
            SetValue(val);
        }

        private static readonly XmpField emptyField = new XmpField(string.Empty, string.Empty, string.Empty, null);
        private static readonly XmpField langField = new XmpField("xml", "lang", "http://www.w3.org/XML/1998/namespace", new XmpValue("x-default"));

        public static XmpField Empty => emptyField;
        public static XmpField Lang => langField;

        /// <summary>
        /// Public setters change equality and the hash code, so don't change a name part while the
        /// field is a key in a hash-based collection.
        /// </summary>
        public string Prefix { get => prefix; set => prefix = value; }

        private void SetPrefix(string newPrefix)
        {
            prefix = newPrefix;
        }

        public string NamespaceUri { get => namespaceUri; set => namespaceUri = value; }

        private void SetNamespaceUri(string newNamespaceUri)
        {
            namespaceUri = newNamespaceUri;
        }

        public string LocalName { get => localName; set => localName = value; }

        private void SetLocalName(string newLocalName)
        {
            localName = newLocalName;
        }

        /// <summary>
        /// Joins prefix and local name with a colon: prefix dc and local name title give dc:title,
        /// and an empty prefix gives :title.
        /// </summary>
        public string Name => string.Format("{0}:{1}", Prefix, LocalName);
        public XmpValue Value => fieldValue;

        internal void SetValue(XmpValue newValue)
        {
            fieldValue = newValue;
        }

        public XmpFieldType FieldType
        {
            get
            {
                // Array is tested first, so a value that is both an array and a structure is
                // reported as Array.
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
        /// Goes through the == operator. Any field whose prefix, local name and namespace URI are
        /// all empty therefore counts as empty, whatever its value, not just the shared instance.
        /// </summary>
        public bool IsEmpty => Empty == this;

        public override bool Equals(object obj)
        {
            if (obj is XmpField)
            {
                XmpField xmpField = (XmpField)obj;
                // The value is not compared, so two fields with the same names but different
                // values are equal.
                if ((xmpField.LocalName == LocalName) && (xmpField.NamespaceUri == NamespaceUri) && (xmpField.Prefix == Prefix))
                {
                    return true;
                }
            }

            return false;
        }

        public override int GetHashCode()
        {
            // Equal fields share prefix, local name and namespace, so they always get equal
            // hashes, as Equals requires.
            return Name.GetHashCode() + NamespaceUri.GetHashCode();
        }

        public static bool operator ==(XmpField field1, XmpField field2)
        {
            // Two nulls are equal. Null against a field gives false, and a field against null also
            // gives false, because null is not an XmpField in Equals.
            if (ReferenceEquals(field1, null))
            {
                return ReferenceEquals(field2, null);
            }

            return field1.Equals(field2);
        }

        public static bool operator !=(XmpField field1, XmpField field2)
        {
            return !(field1 == field2);
        }

        /// <summary>
        /// Return an XmpField[] of sub-fields (available only if this field is a Struct).
        /// </summary>
        public XmpField[] ToStructure()
        {
            if (FieldType == XmpFieldType.Struct)
            {
                return Value.ToStructure();
            }

            return null;
        }

        /// <summary>
        /// Return an XmpValue[] with the elements of the value (available if this field is an array or a Struct).
        /// </summary>
        public XmpValue[] ToArray()
        {
            if (FieldType == XmpFieldType.Struct || FieldType == XmpFieldType.Array)
            {
                XmpValue[] values = Value.ToArray();
                // Returns a new array, so writes to it don't reach the array Value produced; the
                // XmpValue elements themselves are shared.
                XmpValue[] copy = new XmpValue[values.Length];
                Array.Copy(values, copy, values.Length);
                return copy;
            }

            return null;
        }
    }
}
