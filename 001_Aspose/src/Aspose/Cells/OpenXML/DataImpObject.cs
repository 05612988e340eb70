/*
 * Base record for an object read from a sheet's drawing; OLE objects and controls derive from it
 * and add their own fields.
 */
using Aspose.Cells.Diagram;
using Aspose.Cells.Xml;

namespace Aspose.Cells.OpenXML
{
    internal class DataImpObject
    {
        internal string Name = null;
        internal string ShapeId = null;
        internal string ImpEntryName = null;
        internal string ImageTarget = null;
        internal bool IsLocked = true;
        internal XmlNode ControlPrNode = null;
        internal bool Alternate = false;

        /// <summary>
        /// Alternate is fixed at construction, and the subclasses pass it straight through.
        /// </summary>
        internal DataImpObject(bool alternate)
        {
            Alternate = alternate;
        }
    }
}
