/// <summary>
/// Emits a small element tree through ContentWriter. The tree starts with a fixed header of start
/// document plus six attributes and can be followed by size and orientation sections. Both public
/// entry points end the document themselves, so a writer passed in ends up holding one complete
/// document. Every element opened by the Begin helpers carries the same attribute key and stays
/// open until the caller writes its end element.
/// </summary>
internal sealed class ChartWriter4 {
    /// <summary>
    /// The private constructor means the class is used only through its static methods.
    /// </summary>
    private ChartWriter4() {
    }
    public static void WriteAll(ContentWriter writer, System.Drawing.SizeF size, bool flag) {
        WriteHeader(writer);
        WriteSize(writer, size);
        WriteOrientation(writer, flag);
        writer.WriteEndDocument();
    }
    public static void WriteDefault(ContentWriter writer) {
        WriteHeader(writer);
        writer.WriteEndDocument();
    }
    private static void WriteHeader(ContentWriter writer) {
        writer.WriteStartDocument(StringTable.Get(-301274657));
        writer.WriteAttribute(StringTable.Get(-301424990), StringTable.Get(-301362082));
        writer.WriteAttribute(StringTable.Get(-301274687), StringTable.Get(-301274831));
        writer.WriteAttribute(StringTable.Get(-301406217), StringTable.Get(-301406233));
        writer.WriteAttribute(StringTable.Get(-301274784), StringTable.Get(-301274800));
        writer.WriteAttribute(StringTable.Get(-301273431), StringTable.Get(-301273442));
        writer.WriteAttribute(StringTable.Get(-301273557), StringTable.Get(-301273573));
    }
    private static void WriteSize(ContentWriter writer, System.Drawing.SizeF size) {
        // Size is in millimetres, and the short side is always written first. 297 by 210 is
        // landscape and writes 210 then 297; 210 by 297 writes the same two numbers and differs
        // only in the orientation value written below. A square size counts as portrait.
        bool landscape = size.Width > size.Height;
        int shortSide = landscape ? UnitConverter2.MillimetersToPointUnitsRounded((double)size.Height) : UnitConverter2.MillimetersToPointUnitsRounded((double)size.Width);
        int longSide = landscape ? UnitConverter2.MillimetersToPointUnitsRounded((double)size.Width) : UnitConverter2.MillimetersToPointUnitsRounded((double)size.Height);
        // The nesting is outer, then inner, then two dimension elements, each holding one named
        // value. WriteNamedValue closes its own element, so the four end calls close the two
        // dimensions, then the inner element, then the outer one.
        BeginOuter(writer, StringTable.Get(-301273525));
        BeginInner(writer, SizeFormatter.Format(size));
        BeginDimension(writer, StringTable.Get(-301273165));
        WriteNamedValue(writer, StringTable.Get(-301243939), NumberFormatter.Format(shortSide));
        writer.WriteEndElement();
        BeginDimension(writer, StringTable.Get(-301273190));
        WriteNamedValue(writer, StringTable.Get(-301243939), NumberFormatter.Format(longSide));
        writer.WriteEndElement();
        writer.WriteEndElement();
        writer.WriteEndElement();
        // A second outer block records the landscape or portrait choice as the inner element's
        // value.
        BeginOuter(writer, StringTable.Get(-301273216));
        BeginInner(writer, landscape ? StringTable.Get(-301273133) : StringTable.Get(-301273106));
        writer.WriteEndElement();
        writer.WriteEndElement();
    }
    private static void WriteOrientation(ContentWriter writer, bool flag) {
        // The flag selects only the outer element's value; the inner value is the same in both
        // cases.
        BeginOuter(writer, flag ? StringTable.Get(-301273303) : StringTable.Get(-301273145));
        BeginInner(writer, StringTable.Get(-301273326));
        writer.WriteEndElement();
        writer.WriteEndElement();
    }
    /// <summary>
    /// The Begin helpers leave their element open so that children can be nested. Each call must be
    /// matched by a WriteEndElement from the caller.
    /// </summary>
    private static void BeginOuter(ContentWriter writer, string value) {
        writer.WriteStartElement(StringTable.Get(-301273339));
        writer.WriteAttribute(StringTable.Get(-301357850), value);
    }
    private static void BeginInner(ContentWriter writer, string value) {
        writer.WriteStartElement(StringTable.Get(-301273237));
        writer.WriteAttribute(StringTable.Get(-301357850), value);
    }
    private static void BeginDimension(ContentWriter writer, string value) {
        writer.WriteStartElement(StringTable.Get(-301273254));
        writer.WriteAttribute(StringTable.Get(-301357850), value);
    }
    private static void WriteNamedValue(ContentWriter writer, string name, string value) {
        writer.WriteStartElement(StringTable.Get(-301273930));
        writer.WriteAttribute(StringTable.Get(-301250630), name);
        writer.WriteString(value);
        writer.WriteEndElement();
    }
}
