/*
 * Describes one attribute entry of an element in an XML map tree, with its name, paths, parent
 * node and collected values. Entries with isXmlText set map to the element's own path rather than
 * an @ path. An entry counts as linked once LinkInfo is set.
 */
namespace Aspose.Cells
{
    using System;
    using System.Collections;
    using System.IO;

    internal class MapAttribute
    {
        internal string path;
        internal string fatherPath;
        internal string name;
        internal MapNode Parent = null;
        internal bool isXmlText = false;
        internal XmlMapLinkInfo LinkInfo = null;
        internal ArrayList valueList;
        internal int level;
        internal bool IsNeedExport = false;
        internal string Type;

        internal MapAttribute()
        {
            this.valueList = new ArrayList();
        }

        internal bool IsLinked
        {
            get { return LinkInfo != null; }
        }

        internal void ToLog(TextWriter writer)
        {
            string label = this.name;
            if (this.IsLinked)
            {
                label += "(True)";
            }
            writer.Write(label);
        }
    }
}
