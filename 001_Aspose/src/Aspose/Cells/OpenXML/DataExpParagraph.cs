/*
 * Carries the text, alignment, reading order, font and rich-text runs of a chart text frame into
 * the export step.
 */
using System.Collections;
using Aspose.Cells.Charts;

namespace Aspose.Cells.OpenXML
{
    internal class DataExpParagraph
	{
		internal bool CheckFld = false;
		internal TextAlignmentType TextHorizontalAlignment = TextAlignmentType.Left;
		internal TextAlignmentType DefaultTextHorizontalAlignment = TextAlignmentType.Left;
		internal TextDirectionType TextDirection = TextDirectionType.LeftToRight;
		internal Font TextFont = null;
        internal string Text = null;
        internal ArrayList CharsList = null;
		internal Workbook Workbook = null;
        private string _txfldGuid;
        public string TxfldGuid { get => _txfldGuid; set => _txfldGuid = value; }
        internal string TextFieldType = null;

		internal DataKeep OpenXMLKeepData = null;

		/// <summary>
		/// Copies the frame's settings. When the frame has both a run list and text,
		/// RichTextHelper.ReConstructChararacters receives that list with the text length and the
		/// frame's font first; labels.CharsList is then read again and assigned directly, so the
		/// paragraph shares the frame's list instead of copying it.
		/// </summary>
		internal static DataExpParagraph GetDataExpParagraph(ChartTextFrame labels, Workbook book)
		{
			DataExpParagraph exp = new DataExpParagraph();

			exp.TextHorizontalAlignment = labels.TextHorizontalAlignment;
			exp.TextDirection = labels.ReadingOrder;
            exp.TextFont = labels.GetDisplayFont();
            exp.Text = labels.GetInternalText();

            if (labels.CharsList != null && labels.GetInternalText() != null)
            {
                RichTextHelper.ReConstructChararacters(labels.CharsList, labels.GetInternalText().Length, labels.Font, true);
                exp.CharsList = labels.CharsList;
            }
            exp.Workbook = book;

			return exp;
		}
	}
}
