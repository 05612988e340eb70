/*
 * Fills the eleven static slots Slot01 to Slot11 with ColorValue instances. They are built once in
 * the static constructor from fixed names ranging from Layout and Table to XML-1.00.
 */
using System.Collections.Generic;
 
 
internal sealed partial class SymbolTable : Dictionary<string, ColorValue>
{
    static SymbolTable()
    {
        Slot01 = new ColorValue("Layout");
        Slot02 = new ColorValue("Line");
        Slot03 = new ColorValue("List");
        Slot04 = new ColorValue("PageElement");
        Slot05 = new ColorValue("Table");
        Slot06 = new ColorValue("TaggedPDF-doctype");
        Slot07 = new ColorValue("TaggedPDF-schema");
        Slot08 = new ColorValue("TaggedPDF-product");
        Slot09 = new ColorValue("TaggedPDF-attribute");
        Slot10 = new ColorValue("XML-Attributes");
        Slot11 = new ColorValue("XML-1.00");
    }
}
