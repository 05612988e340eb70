/*
 * Writes a TextBlock's properties as elements through an XmlStreamWriter. WriteAll calls one
 * method per property in a fixed order: four margins, vertical alignment, background, default tab
 * stop, text direction and background transparency. Each method can also be called alone. Margins,
 * tab stop and transparency are written as double values, the background as a color, and alignment
 * and direction with their formula and integer value.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
	/// 
	/// Save the properties of TextBlock into myXML.
	/// 
	/// 
	internal sealed class TextBlockWriter
	{
		private TextBlock _txt_frame;
        /// <summary>
        /// Target of every element written by this class.
        /// </summary>
        private XmlStreamWriter _reader;
        /// 
        /// 
        /// Constructor method for TextBlockImp
        /// TextBlock source and MyXML reader.
        /// 
        /// actual TextBlock object.
        /// The MyXML information.
        internal TextBlockWriter(TextBlock text_frame, XmlStreamWriter reader)
		{
			_txt_frame = text_frame;
			_reader = reader;

		}

        /// 
        /// Save properties
        /// 
		internal void WriteAll()
		{
			WriteLeftMargin();
			WriteRightMargin();
			WriteTopMargin();
			WriteBottomMargin();
			WriteVerticalAlign();
			WriteBackground();
			WriteDefaultTabStop();
			WriteTextDirection();
			WriteTextBkgndTrans();
		}

        /// 
        /// Save LeftMargin
        /// 
		internal void WriteLeftMargin()
		{
            _reader.WriteDoubleValueElement(StringTable.GetString2(-231456411), this._txt_frame.LeftMargin);
		}
        /// 
        /// Save RightMargin
        /// 
		internal void WriteRightMargin()
		{
            _reader.WriteDoubleValueElement(StringTable.GetString2(-231456394), this._txt_frame.RightMargin);
		}
        /// 
        /// Save top margin
        /// 
		internal void WriteTopMargin()
		{
            _reader.WriteDoubleValueElement(StringTable.GetString2(-231456448), this._txt_frame.TopMargin);
		}
        /// 
        /// Save bottom margin
        /// 
		internal void WriteBottomMargin()
		{
            _reader.WriteDoubleValueElement(StringTable.GetString2(-231456432), this._txt_frame.BottomMargin);
		}

		/// 
		/// Save Vertical Align
		/// 
		internal void WriteVerticalAlign()
		{
            // Writes the formula together with the enum value cast to int.
            _reader.WriteFormulaElement(StringTable.GetString2(-231456477), this._txt_frame.VerticalAlign.Ufe, (int)this._txt_frame.VerticalAlign.Value);
		}

		/// 
		/// Save background
		/// 
		internal void WriteBackground()
		{
            _reader.WriteColorValueElement(StringTable.GetString2(-231456497), this._txt_frame.TextBkgnd);
		}
        /// 
        /// Save default tabstop
        /// 
		internal void WriteDefaultTabStop()
		{
            _reader.WriteDoubleValueElement(StringTable.GetString2(-231456481), this._txt_frame.DefaultTabStop);
		}

		/// 
		/// Save text Direction
		/// 
		internal void WriteTextDirection()
		{
            // Same form as vertical alignment: formula plus integer value.
            _reader.WriteFormulaElement(StringTable.GetString2(-231456284), this._txt_frame.TextDirection.Ufe, (int)this._txt_frame.TextDirection.Value);
		}
        /// 
        /// Save text background transparency
        /// 
		internal void WriteTextBkgndTrans()
		{
            _reader.WriteDoubleValueElement(StringTable.GetString2(-231456272), this._txt_frame.TextBkgndTrans);
		}
	}
}
