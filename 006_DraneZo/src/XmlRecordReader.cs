/// <summary>
/// Builds a placement record from an XML element. Child elements supply the anchor and offset
/// through BorderParser, and attributes supply the sequence, z-order, rotation, units, scales and a
/// tag. Names are matched by local name, ignoring case. Unknown children and attributes are
/// ignored, and a value that fails to parse leaves its setter uncalled.
/// </summary>
internal sealed class XmlRecordReader : Placement4 {
    private uint sequence;
    internal uint GetSequence() {
        return sequence;
    }
    internal void SetSequence(uint value) {
        sequence = value;
    }
    internal static XmlRecordReader FromXml(System.Xml.XmlNode node) {
        XmlRecordReader reader = new XmlRecordReader();
        ReadChildren(node, reader);
        ReadAttributes(node, reader);
        return reader;
    }
    private static void ReadChildren(System.Xml.XmlNode node, XmlRecordReader reader) {
        // When several children share a name, the last one wins, because each match calls the
        // setter again.
        foreach (System.Xml.XmlNode child in node.ChildNodes) {
            if (child.LocalName.Equals(StringTable5.Lookup(-844292748), System.StringComparison.OrdinalIgnoreCase)) {
                reader.SetAnchor(BorderParser.Parse(child));
            } else if (child.LocalName.Equals(StringTable5.Lookup(-844457090), System.StringComparison.OrdinalIgnoreCase)) {
                reader.SetOffset(BorderParser.Parse(child));
            }
        }
    }
    private static void ReadAttributes(System.Xml.XmlNode node, XmlRecordReader reader) {
        foreach (System.Xml.XmlAttribute attribute in node.Attributes) {
            if (attribute.LocalName.Equals(StringTable5.Lookup(-845035548), System.StringComparison.OrdinalIgnoreCase)) {
                uint sequenceValue;
                // The sequence must be a whole number in uint range: text such as -1 or 1.0 fails,
                // and the sequence keeps its previous value.
                if (uint.TryParse(attribute.Value, out sequenceValue)) {
                    reader.SetSequence(sequenceValue);
                }
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457204), System.StringComparison.OrdinalIgnoreCase)) {
                uint zOrder;
                if (uint.TryParse(attribute.Value, out zOrder)) {
                    // Z-order is passed as a nullable uint, and the setter is not called for an
                    // absent or unparsable attribute.
                    reader.SetZOrder(new System.Nullable<uint>(zOrder));
                }
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844355515), System.StringComparison.OrdinalIgnoreCase)) {
                double rotation;
                // Only digits and a decimal point are allowed, with the invariant culture. So 1.5
                // parses, but -1.5, 1e3 and 1,5 fail, and rotation is left unset.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out rotation)) {
                    reader.SetRotation(rotation);
                }
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-845079328), System.StringComparison.OrdinalIgnoreCase)) {
                // Unit values are stored as raw strings, with no checking.
                reader.SetUnitX(attribute.Value);
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844184743), System.StringComparison.OrdinalIgnoreCase)) {
                reader.SetUnitY(attribute.Value);
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844196635), System.StringComparison.OrdinalIgnoreCase)) {
                double scaleX;
                // ScaleX follows the same restricted number rule as rotation, so negative scales
                // are rejected.
                if (double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out scaleX)) {
                    reader.SetScaleX(scaleX);
                }
            } else if (attribute.LocalName.Equals(StringTable5.Lookup(-844457187), System.StringComparison.OrdinalIgnoreCase)) {
                reader.SetTag(attribute.Value);
            } else {
                double scaleY;
                // The last branch combines the name test and the parse, so any attribute that
                // matched no earlier name ends up here and is ignored.
                if (attribute.LocalName.Equals(StringTable5.Lookup(-844457173), System.StringComparison.OrdinalIgnoreCase) && double.TryParse(attribute.Value, System.Globalization.NumberStyles.AllowDecimalPoint, System.Globalization.CultureInfo.InvariantCulture, out scaleY)) {
                    reader.SetScaleY(scaleY);
                }
            }
        }
    }
}
