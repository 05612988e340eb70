/// <summary>
/// Starts elements with one string-table tag on a shared XmlStreamWriter and marks each with a
/// name, an index or both. The name goes through WriteNonEmptyAttribute and the index through
/// WriteAttribute. These methods only open the element, so the caller must close it. The static
/// WriteHeader writes three fixed attribute pairs onto whatever element the given writer has open.
/// </summary>
internal sealed class AttributeWriter {
    private XmlStreamWriter writer;

    internal AttributeWriter(XmlStreamWriter writer) {
        this.writer = writer;
    }

    internal void WriteElement(string name) {
        this.writer.StartElement(StringTable.GetString2(-231419257));
        this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), name);
    }

    internal void WriteElement(int index) {
        this.writer.StartElement(StringTable.GetString2(-231419257));
        this.writer.WriteAttribute(StringTable.GetString2(-231419198), index);
    }

    internal void WriteElement(string name, int index) {
        this.writer.StartElement(StringTable.GetString2(-231419257));
        this.writer.WriteNonEmptyAttribute(StringTable.GetString2(-231419542), name);
        this.writer.WriteAttribute(StringTable.GetString2(-231419198), index);
    }

    internal static void WriteHeader(XmlStreamWriter writer) {
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231420461), StringTable.GetString2(-231386422));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231380493), StringTable.GetString2(-231377841));
        writer.WriteNonEmptyAttribute(StringTable.GetString2(-231438220), StringTable.GetString2(-231438268));
    }
}
