/*
 * Serializes extended pivot table view settings. A flag byte sits at offset 4 and the allocation
 * method at 5, then alt text, alt text summary and weight expression follow as nullable wide
 * strings from offset 9.
 */
using Aspose.Cells.Pivot;

namespace Aspose.Cells.OpenXLSB.Record
{
    internal class XlsbBrtBeginSxview14Record : XlsbRecord
    {
        internal XlsbBrtBeginSxview14Record(PivotTable pivotTable)
        {
            identifier = 1062;
            // The 21 is 9 fixed bytes plus three four-byte length prefixes, which are reserved
            // even when the strings are null.
            int nLen = 21;

            SxView sxView = pivotTable._sxView;
            if (sxView._altText != null)
                nLen += sxView._altText.Length * 2;
            if (sxView._altTextSummary != null)
                nLen += sxView._altTextSummary.Length * 2;
            if (sxView._weightExpression != null)
                nLen += sxView._weightExpression.Length * 2;

            data = new byte[nLen];

            byte nMask = 0;
            if (sxView.FillDownLabelsDefault)
                nMask |= 0x01;
            if (sxView.OnlyVisualTotalsForSets)
                nMask |= 0x02;
            if (sxView.EnableWhatIfAnalysis)
                nMask |= 0x04;
            if (sxView.AutoApplyWhatIfAnalysis)
                nMask |= 0x08;
            // This bit is set when the values row is shown, the inverse of the property.
            if (!sxView.HideValuesRow)
                nMask |= 0x10;
            if (sxView.IsCalcMembersInAdvFilters)
                nMask |= 0x20;
            data[4] = nMask;
            // Only the low byte of the allocation method is stored, and bytes 6 to 8 stay zero.
            data[5] = (byte)(int)sxView.allocationMethod;

            // The string writer's return value is not used here, so each next offset is advanced
            // by hand: four for the prefix, plus two per character when the string is present.
            int nOffset = 9;
            XlsbHelper.WriteXLNullableWideString(data, nOffset, sxView._altText);
            nOffset = nOffset + 4;
            if (sxView._altText != null)
                nOffset += sxView._altText.Length * 2;

            XlsbHelper.WriteXLNullableWideString(data, nOffset, sxView._altTextSummary);
            nOffset = nOffset + 4;
            if (sxView._altTextSummary != null)
                nOffset += sxView._altTextSummary.Length * 2;

            XlsbHelper.WriteXLNullableWideString(data, nOffset, sxView._weightExpression);

        }
    }
}
