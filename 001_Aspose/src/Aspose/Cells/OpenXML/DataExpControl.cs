/*
 * Holds the export data for one control: its kept control data, its drawing shape, and the
 * relationship ids assigned during export.
 */
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.OpenXML
{
    class DataExpControl
    {
        [CXXRawPointerMember]
        internal DataKeepControl KeepControl;
        [CXXRawPointerMember]
        internal Drawing.Shape Shape;
        internal string ExpRId = null;
        internal string ExpImageRelId = null;
        internal int ActiveId = 1;

        internal DataExpControl(DataKeepControl kepControl, Drawing.Shape shape)
        {
            KeepControl = kepControl;
            Shape = shape;
        }
    }
}
