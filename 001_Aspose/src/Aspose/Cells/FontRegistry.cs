/*
 * Extends FontMetricsBase with one optional ConfigNode that the getter creates lazily. On write,
 * the node's namespace becomes an attribute of this element, and the node itself follows after the
 * element is closed.
 */
namespace Aspose.Cells
{
    internal sealed class FontRegistry : FontMetricsBase
    {
        // Fields
        private ConfigNode geometry;

        // Methods
        internal FontRegistry(BlockStore store) : base(store)
        {
        }

        /// <summary>
        /// The first call creates a node bound to Owner, so HasNoGeometry turns false once this
        /// runs; use HasNoGeometry to test without creating one.
        /// </summary>
        internal ConfigNode Geometry()
        {
            if (this.geometry == null)
            {
                this.geometry = new ConfigNode(this.Owner);
            }
            return this.geometry;
        }

        internal void Geometry(ConfigNode node)
        {
            this.geometry = node;
        }

        internal bool HasNoGeometry()
        {
            return (this.geometry == null);
        }

        public override void Accept(PdfWriter2 writer)
        {
            writer.BeginElement(this);
            writer.BeginAttributes();
            if (this.geometry != null)
            {
                writer.WriteAttribute(StringTable.GetString(-301289918), this.geometry.GetNamespace());
            }
            writer.EndAttributes();
            writer.EndElement(this);
            if (this.geometry != null)
            {
                this.geometry.WriteNode(writer);
            }
        }
    }
}
