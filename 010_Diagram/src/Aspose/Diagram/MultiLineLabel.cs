/*
 * Positioned label holding a list of text lines, drawn by whichever NodeVisitor is passed to
 * Apply. Its location is shifted 1.75 left of the given point, and GetBounds spans the widest and
 * tallest measured line, at least the font size each way, plus 3.5 of width.
 */
using System.Drawing;
using System.Collections;

namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for SplitRectLegend.
	/// </summary>
	internal sealed class MultiLineLabel : PositionedNode2
	{
		private readonly int _popLength;
		private readonly ArrayList _texts;
		/// <summary>
		/// One default font shared by all instances; SetFont replaces it for a single label only.
		/// </summary>
		private static readonly TextMeasurer _font = FontCatalog.GetInstance().mst(StringTable.GetString2(-231458126), 12.0f, System.Drawing.FontStyle.Regular);

		private TextMeasurer m_txt_font = _font;


		public MultiLineLabel(PointF pt, string text, ArrayList texts, int length):base(new PointF(pt.X-1.75f, pt.Y),text)
		{
			this._texts = texts;
			this._popLength = length;
		}

		public override void Apply(NodeVisitor axn_renderer)
		{
			axn_renderer.Visit(this);
		}

		public TextMeasurer GetFont()
		{
			return m_txt_font;
		}

		public void SetFont(TextMeasurer value)
		{
			m_txt_font = value;
		}

		public ArrayList GetLines()
		{
			return _texts;
		}

		public int GetLineCount()
		{
			// Returns the count given to the constructor, which need not equal the number of
			// lines.
			return _popLength;
		}

        
        public override RectangleF GetBounds()
        {
            float w = m_txt_font.FontSize();
            float h = m_txt_font.FontSize();

            for(int i = 0; i < _texts.Count; i++)
            {
                // Entries must be strings; the cast throws for anything else.
                string str = (string)_texts[i];
                SizeF sz = m_txt_font.MeasureSize(str);
                if(sz.Width>w)w = sz.Width;
                if(sz.Height>h)h = sz.Height;
            }

            return new RectangleF(this.Location(), new SizeF(w + 3.5f, h));
        }
	}
}
