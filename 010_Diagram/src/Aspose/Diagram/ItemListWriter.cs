/*
 * Writes a collection of three-part items as one node with a fixed optional attribute. Each item
 * becomes a child node carrying its first, second and third values as optional attributes.
 */
using System.Drawing.Drawing2D;

namespace Aspose.Diagram
{
    internal sealed class ItemListWriter : ShapeGeometryBase
    {
        //fields
        private ShapeNamedCollection items;
        private PropertyWriter writer;

        //constructors
        public ItemListWriter(ShapeNamedCollection target, PropertyWriter writer)
        {
            this.items = target;
            this.writer = writer;
        }

        //methods
        public override void Save()
        {
            // Begin(true) is called before the root node is started.
            writer.Begin(true);

            //create node
            writer.StartNode(StringTable.GetString2(-231441502));

            //add attribute to node
            writer.WriteOptional(StringTable.GetString2(-231420461), StringTable.GetString2(-231352533));

            //write elements
            foreach (TripleItem item in items)
            {
                // Items are written in the collection's enumeration order.
                WriteItem(item);
            }

            writer.EndNode();
        }

        /// <summary>
        /// Opens a child node, writes the three values, and closes it. Nothing else is written
        /// between items.
        /// </summary>
        private void WriteItem(TripleItem item)
        {
            //create node
            writer.StartNode(StringTable.GetString2(-231352317));

            //add attribute to node
            writer.WriteOptional(StringTable.GetString2(-231352082), item.GetFirst());

            //add attribute to node
            writer.WriteOptional(StringTable.GetString2(-231412324), item.GetSecond());

            //add attribute to node
            writer.WriteOptional(StringTable.GetString2(-231450996), item.GetThird());

            //close node
            writer.EndNode();
        }
    }
}
