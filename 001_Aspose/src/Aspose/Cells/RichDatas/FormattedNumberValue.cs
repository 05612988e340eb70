/*
 * Holds a number shown with a rich style, storing only the position of that style in the rich
 * style sheet. FromRichValue reads the position from the first read value, and ToStructure writes
 * it back under a single _Format key. GetRichStyle uses it to fetch the style from the workbook's
 * rich data.
 */
using Aspose.Cells.Metas;
using Aspose.Cells.Internal.Porting;

namespace Aspose.Cells.RichDatas
{
	internal class FormattedNumberValue: CellRichValue
	{
		internal int _index;
		internal override Metas.CellRichValueType Type => CellRichValueType.FormattedNumber;
        /// <summary>
        /// CellDataValue returns this as stored; no method of this class fills it.
        /// </summary>
        internal CellsSs.CellData _Value;
        internal override CellsSs.CellData CellDataValue => _Value;
        internal override RichStyle GetRichStyle(WorksheetCollection sheets)
		{
			var rds=sheets._RichData;
            var rsth = rds._RichStyleSheet;
            // With no rich style sheet there is no style to return; a position outside the style
            // list still throws from the list indexer.
            if (rsth == null) return null;
			var rFormat = rsth._richStyles[_index];
			return rFormat;
		}
		internal void Copy(FormattedNumberValue v)
		{
			// Copies the VM index and the style position but not the cell data value.
			VM = v.VM;
			_index = v._index;
		}
		internal static FormattedNumberValue FromRichValue(WorksheetCollection sheets, RichValue richValue)
		{
			FormattedNumberValue value = new FormattedNumberValue();
			value._index=PalFormatter.ParseInt(richValue.ReadValues[0]);
			return value;
		}
		internal override RichValue ToStructure(RichValueStructure s, RichDataSetting richDataSetting)
		{
			s._Name = "_formattednumber";
			s._keys = new System.Collections.Generic.List<RichValueKey>();
			System.Collections.Generic.List<string> values = new System.Collections.Generic.List<string>();
			RichValueKey rk = null;
			rk = new RichValueKey("_Format", RichValueKeyType.Format, RichValueValueType.IsSupportingPropertyBag);
			s._keys.Add(rk);
			values.Add(PalFormatter.IntToStr(_index));
			var sa = new string[values.Count];
			int ii = 0;
			foreach (var item in values)
			{
				sa[ii++] = item;
			}
			RichValue rs = new RichValue();
			rs.ReadValues = sa;
			return rs;
		}
    }
}
