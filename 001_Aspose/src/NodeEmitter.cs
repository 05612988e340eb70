/*
 * Writes a shape as XML through the ShapeWriter base, using the element prefix that the
 * constructor stores in ahea. WriteAutoShape opens one of two elements, chosen by whether the
 * shape is a connector. It then writes locks, the shape start and effect styles. A non-connector
 * with cehm set also gets a text body, plus an optional block of four numbers from cehm.ceqn, and
 * finally the element is closed. WriteCommonProperties writes one element carrying an id and the
 * shape's name when it has one. The id comes from Context.bhse when present, otherwise from the
 * shape.
 */
using Aspose.Cells;

internal sealed class NodeEmitter : ShapeWriter
{
    internal NodeEmitter(ShapeContext context) : base(context, true)
    {
        ahea = StringTable.xjd(-301137585);
    }

    internal override void WriteAutoShape(XmlStreamWriter writer)
    {
        // The connector flag is computed once because it picks the opening element, changes the
        // lock output and keeps connectors from ever getting a text body.
        bool isConnector = ShapeWriter.IsConnector(Shape);
        if (isConnector)
        {
            writer.WriteSimpleElement(ahea + StringTable.xjd(-301136363));
        }
        else
        {
            writer.WriteSimpleElement(ahea + StringTable.xjd(-301136384));
        }

        if (Shape.cego != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301137836), Shape.cego);
        }

        this.WriteShapeLocks(writer, false, isConnector, false);
        this.WriteShapeStart(writer);
        this.WriteEffectStyles(writer);
        if (!isConnector && Shape.cehm != null)
        {
            TextBodyWriter textWriter = new TextBodyWriter(writer, Context, StringTable.xjd(-301288514), ahec);
            textWriter.WriteTextBody(StringTable.xjd(-301136258));
            // The block requires both cego and cehm.ceqn. ceqn must have at least four entries:
            // entries 0 and 1 go on one child element, and 2 and 3 on a second. Each is converted
            // to long before formatting.
            if (Shape.cego != null && Shape.cehm.ceqn != null)
            {
                writer.WriteSimpleElement(ahea + StringTable.xjd(-301136275));
                writer.WriteSimpleElement(StringTable.xjd(-301136289));
                writer.WriteEscapedAttribute(StringTable.xjd(-301208323), NumberFormatter.FormatLong((long)Shape.cehm.ceqn[0]));
                writer.WriteEscapedAttribute(StringTable.xjd(-301255337), NumberFormatter.FormatLong((long)Shape.cehm.ceqn[1]));
                writer.WriteFullEndElement();
                writer.WriteSimpleElement(StringTable.xjd(-301137520));
                writer.WriteEscapedAttribute(StringTable.xjd(-301136309), NumberFormatter.FormatLong((long)Shape.cehm.ceqn[2]));
                writer.WriteEscapedAttribute(StringTable.xjd(-301408356), NumberFormatter.FormatLong((long)Shape.cehm.ceqn[3]));
                writer.WriteFullEndElement();
                // Closes the outer element of the block, so its three opens are matched by three
                // closes.
                writer.WriteFullEndElement();
            }

        }

        // One close serves both branches, because each branch opened exactly one element.
        writer.WriteFullEndElement();
    }

    internal override void WriteCommonProperties(XmlStreamWriter writer, string text, bool option, bool extraOption)
    {
        writer.WriteSimpleElement(ahea + StringTable.xjd(-301136318));
        if (Context.bhse != null)
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301379500), Context.bhse.azfb);
        }
        else
        {
            // Without bhse on the context the id comes from the shape, and 0 is replaced by 1. So
            // when ceiz returns 0, the attribute is written from adba(1).
            int id = Shape.ceiz();
            if (id == 0)
            {
                id = 1;
            }

            writer.WriteEscapedAttribute(StringTable.xjd(-301379500), EnumStringConverter.adba(id));
        }

        // A null or empty name omits the attribute entirely rather than writing an empty one.
        string name = Shape.Name;
        if (!string.IsNullOrEmpty(name))
        {
            writer.WriteEscapedAttribute(StringTable.xjd(-301357850), name);
        }

        writer.WriteFullEndElement();
    }

}
