/*
 * Holds shape attributes, such as VML ids and type, z-index, drawing order, anchor type and raw
 * outer XML, along with connector, alternate-content and group flags. CopyPart copies only the
 * anchor type from the source shape.
 */
using Aspose.Cells;

namespace Aspose.Cells.OpenXML
{
	internal class DataKeepShape
	{
        internal bool _isCxnSp, AlternateContent;
        internal string VmlShape_Id = null;
        internal string VmlShape_Spid = null;
        internal string OldVmlShape_Spid = null;
        internal string VmlShapeType = null;
        internal int VmlShape_ZIndex = -1;
        internal int Origin_DrawingOrder = 0;
        internal string anchorType = null;
        internal string Origin_ElmOuterXML = null;
        internal string FPublishedString = null;
        internal bool IsGroupShape = false;

        internal DataKeepShape()
        {
        }
        internal DataKeepShape(bool isDrawingShape)
        {
        }

        internal void CopyPart(DataKeepShape source, CopyOptions copyOption, bool same)
        {
            this.anchorType = source.anchorType;
        }
	}
}
