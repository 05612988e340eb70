/*
 * Holds the name, unique name, caption and measure flag of one OLAP dimension in a pivot cache.
 */
using Aspose.Cells.BinaryRecord.Pivot;
using Aspose.Cells.BinaryRecord;
using Aspose.Cells.Internal;
using Aspose.Cells.OpenXML;
using Aspose.Cells.Serialization;
using Aspose.Cells.Properties;
using Aspose.Cells.Utility;
using Aspose.Cells.Charts;
using Aspose.Cells.Drawing;
using Aspose.Cells.Rendering.Editors;
using Aspose.Cells.Text;
using Aspose.Cells.Serialization.Attribute;
using Aspose.Cells.Date;
using Aspose.Cells.Query;

namespace Aspose.Cells.Pivot
{
    internal class PivotOlapDimension
    {
        internal bool _IsMeasure;
        internal string _Name;
        internal string _UniqueName;
        internal string _Caption;

        internal PivotOlapDimension()
        {

        }

        /// <summary>
        /// Copies all four fields. Strings are immutable, so the copy does not change when the
        /// source is later reassigned.
        /// </summary>
        internal PivotOlapDimension(PivotOlapDimension source)
        {
            this._IsMeasure = source._IsMeasure;
            this._Name = source._Name;
            this._UniqueName = source._UniqueName;
            this._Caption = source._Caption;
        }

    }
}
