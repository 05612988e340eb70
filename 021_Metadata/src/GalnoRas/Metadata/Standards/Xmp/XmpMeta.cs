/*
 * XmpMeta models the root element of an XMP packet, storing its attributes in the property map
 * inherited from XmpElementBase. One attribute name is refused on set. GetXmpRepresentation writes
 * a start tag with a fixed escaped attribute plus every stored attribute, then fixed inner content
 * and the closing tag.
 */
using System;
using System.Security;
using System.Text;
using GalnoRas.Metadata.Common;

namespace GalnoRas.Metadata.Standards.Xmp
{
    /// <summary>
    /// Provides description of the root element a serialized XMP packet.
    /// </summary>
    public sealed class XmpMeta : XmpElementBase, IXmpType
    {
        /// <summary>
        /// Gets the string identifying the tool that serializes the data.
        /// </summary>
        public string AdobeXmpToolkit
        {
            get { return this.GetAttribute(StringTable.GetTagName(-510156765)); }
        }

        /// <inheritdoc/>
        public override void SetAttribute(string attribute, string value)
        {
            // Setting this attribute is ignored without error, so any value already in the map
            // stays.
            if (attribute == StringTable.GetTagName(-510156755))
                return;

            base.SetAttribute(attribute, value);
        }

        /// <inheritdoc/>
        public string GetXmpRepresentation()
        {
            var builder = new StringBuilder();
            builder.AppendFormat(StringTable.GetTagName(-510156737), StringTable.GetTagName(-510148329));
            builder.AppendFormat(StringTable.GetTagName(-510285904), XmlEscaper.Escape(StringTable.GetTagName(-510156789), StringTable.GetTagName(-510148228)));

            foreach (MetadataProperty property in this.GetPropertyMap().Values)
            {
                // Convert.ToString turns a null value into an empty string. SecurityElement.Escape
                // then replaces the characters &, <, >, " and ' with their entities.
                builder.AppendFormat(StringTable.GetTagName(-510156781), property.Name, SecurityElement.Escape(Convert.ToString(property.Value)));
            }

            // Drops the last character appended so far before closing the start tag. With an empty
            // map, that character comes from the fixed attribute written above.
            builder.Length -= 1;
            builder.Append('>');

            builder.Append(StringTable.GetTagName(-510277516));
            builder.AppendFormat(StringTable.GetTagName(-510149413), StringTable.GetTagName(-510148329));

            return builder.ToString();
        }
    }
}
