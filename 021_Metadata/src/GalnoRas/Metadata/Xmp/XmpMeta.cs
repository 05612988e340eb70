/*
 * Represents the XmpMeta element, which carries a toolkit string plus extra attributes, and writes
 * it as XML: the opening tag, the namespace declaration and toolkit attribute first, then every
 * stored attribute with its value escaped, then the end text and closing tag. AddAttribute filters
 * out the namespace and toolkit attributes because GetXmlValue emits those itself. Equality checks
 * the toolkit first and then falls back to the inherited attribute comparison.
 */
using System;
using System.Security;
using System.Text;
using GalnoRas.Metadata.Xmp.Resources;
using GalnoRas.Metadata.Xmp.Helper;

namespace GalnoRas.Metadata.Xmp
{
    /// <summary>
    /// Describes the XmpMeta element of XMP metadata.
    /// </summary>
    public sealed class XmpMeta : XmpElementBase, IEquatable<XmpMeta>, IXmlValue
    {
        private string adobeXmpToolkit;

        /// <summary>
        /// Initializes new instance of <see cref="XmpMeta"/> class.
        /// </summary>
        /// <param name="toolkitVersion">Adobe's XMP Toolkit version</param>
        public XmpMeta(string toolkitVersion)
        {
            AdobeXmpToolkit = toolkitVersion;
        }

        #region Properties

        public string AdobeXmpToolkit
        {
            get { return adobeXmpToolkit; }
            set { adobeXmpToolkit = value; }
        }

        #endregion

        public override void AddAttribute(string attribute, string value)
        {
            // An attribute named like the xmlns attribute, or one whose value is the XmpMeta
            // namespace URI, is dropped; GetXmlValue already writes that declaration, so storing
            // it would emit it twice.
            if (attribute == Values.XmlnsAttrName || value == Values.XmpMetaNsUri)
            {
                return;
            }

            // The toolkit value lives in AdobeXmpToolkit rather than the dictionary, so this
            // attribute is ignored here; set the property to change it.
            if (attribute == Values.XmpMetaAdobeXmpToolkitAttribute)
            {
                return;
            }

            base.AddAttribute(attribute, value);
        }

        public string GetXmlValue()
        {
            var builder = new StringBuilder();
            builder.AppendFormat(Values.OpenTag, Values.XmpMetaTag);
            builder.AppendFormat(Values.GenericElementStartTemplate, XmlExtensions.EncodeXmlString(Values.XmpMetaNsPrefix, Values.XmpMetaNsUri));
            // SecurityElement.Escape replaces XML special characters such as < and & so the
            // toolkit text cannot break out of the attribute.
            builder.AppendFormat(Values.XmpMetaAttributeTemplate, Values.XmpMetaAdobeXmpToolkitAttribute, SecurityElement.Escape(AdobeXmpToolkit));
            foreach (var item in attributes)
            {
                // Only the values pass through SecurityElement.Escape; the keys are written as
                // stored.
                builder.AppendFormat(Values.GenericAttributeTemplate, item.Key, SecurityElement.Escape(item.Value));
            }

            builder.AppendLine(Values.XmpMetaEnd);
            builder.AppendFormat(Values.EndTag, Values.XmpMetaTag);
            return builder.ToString();
        }

        #region Equals & GetHashCode

        public bool Equals(XmpMeta other)
        {
            if (other == null)
            {
                return false;
            }

            bool result = false;
            // A null or empty toolkit matches only another null or empty one; otherwise the two
            // compare ignoring case, so "Tk 1" equals "TK 1".
            if (string.IsNullOrEmpty(AdobeXmpToolkit))
            {
                if (string.IsNullOrEmpty(other.AdobeXmpToolkit))
                {
                    result = true;
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(AdobeXmpToolkit) && !string.IsNullOrEmpty(other.AdobeXmpToolkit))
                {
                    result = AdobeXmpToolkit.Equals(other.AdobeXmpToolkit, StringComparison.OrdinalIgnoreCase);
                }
            }

            if (!result)
            {
                return false;
            }

            // The attribute dictionaries are compared only once the toolkits match.
            return base.Equals(other);
        }

        public override bool Equals(object other)
        {
            if (other == null)
            {
                return false;
            }

            if (object.ReferenceEquals(this, other))
            {
                return true;
            }

            // The exact runtime type must match, so this overload never treats an object of
            // another element type as equal.
            if (GetType() != other.GetType())
            {
                return false;
            }

            return Equals(other as XmpMeta);
        }

        public override int GetHashCode()
        {
            // The base hash is scaled by 5 and the toolkit hash is added. A null or empty toolkit
            // adds nothing.
            int result = 5 * base.GetHashCode();
            if (!string.IsNullOrEmpty(AdobeXmpToolkit))
            {
                // OrdinalIgnoreCase hashing gives toolkit strings that differ only in case the
                // same hash, since Equals treats them as equal.
                result += StringComparer.OrdinalIgnoreCase.GetHashCode(AdobeXmpToolkit);
            }

            return result;
        }

        #endregion
    }
}
