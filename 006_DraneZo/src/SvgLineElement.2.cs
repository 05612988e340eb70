/*
 * Exposes four coordinate attributes as DOM properties. Each getter creates its AttributeNode on
 * the first read, bound to this element and an attribute name from the string table, and keeps it
 * in a field. Every later read reuses that node and returns a fresh call to its value accessor.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[ElementMarker]
[DomName("SVGLineElement")]
[Config(ElementFlags.Default)]
internal sealed class SvgLineElement : NoteNode {
    /// <summary>
    /// Each field stays null until its property is first read, and is never reset.
    /// </summary>
    private AttributeNode x1Attribute;
    private AttributeNode y1Attribute;
    private AttributeNode x2Attribute;
    private AttributeNode y2Attribute;

    [DomName("x1")]
    public AttributeValue X1 {
        get {
            if (x1Attribute == null) {
                x1Attribute = new AttributeNode(this, StringTable2.GetString2(2122039281));
            }
            return x1Attribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    [DomName("y1")]
    public AttributeValue Y1 {
        get {
            if (y1Attribute == null) {
                y1Attribute = new AttributeNode(this, StringTable2.GetString2(2122039290));
            }
            return y1Attribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    [DomName("x2")]
    public AttributeValue X2 {
        get {
            if (x2Attribute == null) {
                x2Attribute = new AttributeNode(this, StringTable2.GetString2(2122317204));
            }
            return x2Attribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }

    [DomName("y2")]
    public AttributeValue Y2 {
        get {
            if (y2Attribute == null) {
                y2Attribute = new AttributeNode(this, StringTable2.GetString2(2122035328));
            }
            return y2Attribute.__n4c1912e5b7ede2c4b735fc37();
        }
    }
}
