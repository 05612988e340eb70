/*
 * Describes one element of an XML map tree: its name, parent, child elements and attribute
 * entries, plus flags such as IsMuti, which the cell-linking code treats as a repeating element
 * that needs a table. An element counts as linked once LinkInfo is set and needs export while
 * ExportCount is above zero.
 */
namespace Aspose.Cells
{
    using System;
    using System.Collections;
    using System.IO;

    internal class MapNode
    {
        internal string Name;
        internal static object Eval;
        internal MapNode Parent = null;
        internal ArrayList Nodes = new ArrayList();
        internal ArrayList Attributes = new ArrayList();
        internal bool IsMuti = false;
        internal bool CanOmitted = false;
        internal bool IsSimpleContent = false;
        internal XmlMapLinkInfo LinkInfo = null;
        internal int ExportCount = 0;

        internal bool IsLinked
        {
            get { return LinkInfo != null; }
        }

        internal bool IsNeedExport
        {
            get { return ExportCount > 0; }
        }

        /// <summary>
        /// Returns the first attribute whose name equals the given one exactly (case-sensitive), or
        /// null.
        /// </summary>
        internal MapAttribute GetAttribute(string name)
        {
            foreach (MapAttribute attr in this.Attributes)
            {
                if (attr.name.Equals(name))
                {
                    return attr;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first attribute marked as XML text, or null when the element has none.
        /// </summary>
        internal MapAttribute GetXmlText()
        {
            foreach (MapAttribute attr in this.Attributes)
            {
                if (attr.isXmlText)
                {
                    return attr;
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the subtree as tag-like text without indentation, e.g. a linked repeating item
        /// with attribute id gives &lt;item(True) id "Muti"&gt;, then each child in turn and a
        /// closing &lt;/item&gt; line.
        /// </summary>
        internal void ToLog(TextWriter writer)
        {
            string label = this.Name;
            if (this.IsLinked)
            {
                label += "(True)";
            }
            writer.Write("<" + label);
            foreach (MapAttribute attr in this.Attributes)
            {
                writer.Write(" ");
                attr.ToLog(writer);
            }
            if (this.IsMuti)
            {
                writer.Write(" \"Muti\"");
            }
            writer.WriteLine(">");
            foreach (MapNode node in this.Nodes)
            {
                node.ToLog(writer);
            }
            writer.WriteLine("</" + this.Name + ">");
        }
    }
}
