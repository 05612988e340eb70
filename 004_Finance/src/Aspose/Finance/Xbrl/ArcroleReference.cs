/*
 * Links to an arcrole type and keeps its URI alongside. The public constructor and the ArcroleType
 * setter both derive Href and ArcroleUri from the given type, so the three stay in step. The two
 * parsing constructors instead read the arcroleURI attribute, build the Uri from it and, when a
 * schema reference collection is supplied, look the matching type up there.
 */
using System;
using System.Xml;

using Aspose.Finance.Xbrl.Dom;

namespace Aspose.Finance.Xbrl
{
    /// <summary>
    /// See definition: <a href="http://www.xbrl.org/2003/xlink-2003-12-31.xsd">xlink-2003-12-31.xsd</a>.
    /// </summary>
    public class ArcroleReference : SimpleLink
    {
        private Uri _arcroleUri;
        private ArcroleType _arcroleType;

        /// <summary>
        /// refers to an ArcroleType element.
        /// </summary>
        /// <param name="arcroleType"></param>
        public ArcroleReference(ArcroleType arcroleType)
        {
            // arcroleType must not be null: it is dereferenced at once for MakeHref and
            // ArcroleUri.
            _arcroleType = arcroleType;
            Href = arcroleType.MakeHref();
            _arcroleUri = arcroleType.ArcroleUri;
        }

        internal ArcroleReference(Element elm, SchemaRefCollection schemaRefs) : base(elm)
        {
            foreach (Attr attr in elm.Attributes)
            {
                if (attr.LocalName.Equals(XlinkConstants.AttributeArcroleUri))
                {
                    string val = attr.Value;
                    if (!string.IsNullOrEmpty(val))
                    {
                        // new Uri(string) throws UriFormatException for a relative or malformed
                        // value, so the attribute must hold an absolute URI.
                        _arcroleUri = new Uri(val);
                        if (schemaRefs != null)
                        {
                            // With no schema references the URI is kept but ArcroleType stays
                            // null.
                            _arcroleType = schemaRefs.GetArcroleType(val);
                        }
                    }
                }
            }
        }

        internal ArcroleReference(XmlNode elm, SchemaRefCollection schemaRefs) : base(elm)
        {
            string arceroleRef = XbrlNames2.GetAttributeValue(elm, XlinkConstants.AttributeArcroleUri);
            if (!XbrlNames2.IsEmpty(arceroleRef))
            {
                _arcroleUri = new Uri(arceroleRef);
                if (schemaRefs != null)
                {
                    _arcroleType = schemaRefs.GetArcroleType(arceroleRef);
                }
            }
        }

        /// <summary>
        /// Read-only; it changes only through the constructors or the ArcroleType setter.
        /// </summary>
        public Uri ArcroleUri
        {
            get { return _arcroleUri; }
        }

        public ArcroleType ArcroleType
        {
            get { return _arcroleType; }
            set
            {
                _arcroleType = value;
                Href = _arcroleType.MakeHref();
                _arcroleUri = _arcroleType.ArcroleUri;
            }
        }
    }
}
