/*
 * Lays out an annotation's styled text inside its rectangle and turns it into PDF content
 * operators. Callers feed text through AddWords, which splits it into word runs (TextRun); each
 * run resolves its own fonts and width from a TextStyle. BuildOperators then calls ArrangeLines,
 * which breaks the runs into TextLine rows and positions them horizontally and vertically. It
 * emits one BT/ET text block followed by any underline or strikeout strokes. The cells and rows
 * lists are the shared state: AddWords fills cells, ArrangeLines reads cells and fills rows, and
 * BuildOperators reads rows. TextStyle keeps style properties as a string map parsed from a style
 * declaration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using DraneZo;
using DraneZo.Annotations;
using Operators = DraneZo.Operators;

/// <summary>
/// Lays out styled text of an annotation into lines that fit its rectangle and builds the text operators
/// </summary>
internal sealed class AnnotationTextLayout
{
	private Annotation _ann;
	/// <summary>
	/// When true, layout is top-aligned and runs wider than the rectangle are split and wrapped.
	/// When false, runs are never split or wrapped and the block is centred vertically.
	/// </summary>
	private bool _ver_align_top;

	/// <summary>
	/// Runs in input order, filled by AddWords and consumed by ArrangeLines.
	/// </summary>
	private List<TextRun> cells = new List<TextRun>();
	/// <summary>
	/// Lines built by ArrangeLines and read by BuildOperators.
	/// </summary>
	private List<TextLine> rows = new List<TextLine>();

	internal AnnotationTextLayout(Annotation a, bool b)
	{
		_ann = a;
		_ver_align_top = b;
	}

	private TextRun FitRun(string a, TextStyle b)
	{
		// Returns the run for all of a when it fits the rectangle width. Otherwise it binary
		// searches the prefix length so the prefix fits width (rectangle minus 4). For a
		// 10-character string, start=1 and end=10 first try mid 5, and the range narrows until end
		// equals start + 1. The result is the last prefix tried, which may be one character too
		// long; the final check then drops one character. At least one character is always kept,
		// which SplitRun relies on to make progress.
		int mid;

		double width = _ann.Rect.Width - 4;

		TextRun ret = new TextRun(_ann, a, b);

		if (ret.Width() > _ann.Rect.Width)
		{
			int start = 1;
			int end = a.Length;

			while (end > start + 1)
			{
				mid = (start + end) / 2;
				ret = new TextRun(_ann, a.Substring(0, mid), b);
				if (ret.Width() > width)
					end = mid;
				else
					start = mid;
			}

			if (ret.Width() > width)
				if (ret.Text().Length > 1)
					ret = new TextRun(_ann, a.Substring(0, ret.Text().Length - 1), b);
		}

		return ret;
	}

	private List<TextRun> SplitRun(TextRun a)
	{
		// Cuts a run into consecutive pieces of the same style that each fit the rectangle, by
		// repeatedly taking FitRun's prefix and continuing with the rest. Because FitRun keeps at
		// least one character, the loop always shortens s and ends. A single character wider than
		// the box becomes a piece of its own.
		List<TextRun> ret = new List<TextRun>();
		string s = a.ToString();

		TextStyle p = a.Style();
		while (s.Length > 0)
		{
			TextRun c = FitRun(s, p);
			ret.Add( c);
			int x = c.ToString().Length;
			// Drop the characters the piece consumed.
			s = s.Substring(x, s.Length - x);
		}

		return ret;
	}

	internal void AddWords( string a, TextStyle b)
	{
		// Splits on the space character and appends one run per piece to cells. Every piece but
		// the last gets the string table entry appended before the empty check. Each run gets its
		// own clone of b, so Initialize writing the resource name into the style does not change
		// the caller's style.
		string[] words = a.Split(' ');
		for (int i = 0; i < words.Length; i++)
		{
			string temp = words[i];
			if (i < words.Length - 1)
			{
				temp = temp + StringTable.cpps(-1036713005);
			}
			if (temp != string.Empty)
			{
				TextRun _Cell = new TextRun(_ann, temp, (b.Clone() as TextStyle));
				// Only top-aligned layout splits an over-wide word into pieces; otherwise the word
				// is kept whole and may overflow.
				if (_Cell.Width() > _ann.Rect.Width && _ver_align_top)
				{
					foreach (TextRun cell in SplitRun(_Cell))
					{
						cells.Add(cell);
					}
				}
				else
				{
					cells.Add(_Cell);
				}
			}
		}
	}

	internal void ArrangeLines()
	{
		TextRun _last = null;
		double _start = 2;
		TextLine _current_line = null;
		foreach (TextRun a in cells)
		{
			_last = a;
			// A new line starts for the first run, when a top-aligned run would pass the right
			// edge, or when the run's text equals either of two string table entries. Such marker
			// runs only force the break and are never placed in a line.
			if ((_current_line == null) || (_start + _last.Width() > _ann.Rect.Width && _ver_align_top) || ((_last.Text() == StringTable.cpps(-1036706490)) || (_last.Text() == StringTable.cpps(-1036706472))))
			{
				// Each line begins 2 units in from the left edge.
				double m = 2;
				TextLine n = new TextLine(_ann);
				_current_line = n;
				rows.Add(_current_line);
				_start = m;
			}
			if (_last.Text() != StringTable.cpps(-1036706490) && _last.Text() != StringTable.cpps(-1036706472))
			{
				// Runs are placed end to end with no gap; any spacing comes from the runs' own
				// text.
				_last.SetX(_start);
				double q = _start + _last.Width();
				_current_line.AddRun(_last);
				_start = q;
			}
		}

		double _left = 0;
		if (rows.Count > 0)
		{
			if (_ver_align_top)
			{
				// Top alignment puts the first baseline 2 units below the top, minus 1.156 times
				// the first run's font size. For example, height 100 and size 10 give 86.44.
				_left = _ann.Rect.Height - 2 - 1.156 * rows[0]._runs[0].FontSize();
			}
			else
			{
				// Otherwise the first line's height is centred in the box and shifted by a factor
				// from MathUtil.ceor for the first font family times the first run's size. Height
				// 100 and line height 20 give 40 before that shift.
				_left = (_ann.Rect.Height - rows[0].GetHeight()) / 2;
				_left += MathUtil.ceor(rows[0]._runs[0].Glyphs[0].Font().GetFontFamily()) * rows[0]._runs[0].FontSize();
			}
			foreach (TextLine a in rows)
			{
				// An empty line, and any alignment not matched below, keeps Left: the x positions
				// set in the first pass.
				HorizontalAlignment _alignStyle = HorizontalAlignment.Left;
				if (a._runs.Count > 0)
				{
					_alignStyle = a._runs[0].Alignment();
				}
				switch (_alignStyle)
				{
					case HorizontalAlignment.Center:
						// Centre offset: rectangle width 100 and line width 60 give (100-60-4)/2 =
						// 18.
						a.AlignRuns((_ann.Rect.Width - a.GetWidth() - 4.0) / 2.0);
						break;
					case HorizontalAlignment.Right:
						// With the same numbers the right offset is 36, leaving 4 units of total
						// margin.
						a.AlignRuns(_ann.Rect.Width - a.GetWidth() - 4.0);
						break;
					case HorizontalAlignment.Justify:
						if (a._runs.Count > 1)
						{
							// Spreads the spare width over the gaps between runs, starting at 2.
							// Width 100, line width 60 and 3 runs give a gap of 18 after each run.
							a.AlignRuns(2.0, (_ann.Rect.Width - a.GetWidth() - 4.0) / ((double)(a._runs.Count - 1)));
						}
						else
						{
							// A single run has no gaps to stretch, so it is left-aligned at 2.
							a.AlignRuns(2.0);
						}
						break;
				}
				a.SetTop(_left);
				// Y grows upwards here (the first top-aligned baseline is near Height), so each
				// following line sits one line height lower.
				_left -= a.GetHeight();
			}
		}
	}

	internal List<Operator> BuildOperators()
	{
		// Lays out the runs, then builds the operator list. The list holds one BT/ET text block
		// with every run's position, colour, font and text, followed by the decoration strokes
		// collected separately.
		ArrangeLines();
		List<Operator> _op, _connect_extension;
		double _pos_y;
		List<Operator> _operators = new List<Operator>();
		double OLD_X_VALUE = 0;
		double _OLD_Y_VALUE = 0;
		_op = new List<Operator>();
		_connect_extension = new List<Operator>();
		foreach (TextLine a in rows)
		{
			foreach (TextRun b in a)
			{
				// Positions are given relative to the previous run, so the move is the difference.
				// Runs at (2, 80) and then (40, 80) give moves of (2, 80) and (38, 0).
				_op.Add(new Operators.MoveTextPosition((b.X() - OLD_X_VALUE), (b.Y() - _OLD_Y_VALUE)));
				OLD_X_VALUE = b.X();
				_OLD_Y_VALUE = b.Y();

				// Both fill and stroke colours are set to the run's colour.
				_op.Add(new Operators.SetRGBColor(b.Color()));

				_op.Add(new Operators.SetRGBColorStroke(b.Color()));

				// A run resolved into several font parts emits one font selection and one
				// show-text per part, in order.
				foreach (TextRun.FontRun text in b.Glyphs)
				{
					_op.Add(new Operators.SelectFont(text.Text(), b.FontSize()));

					_op.Add(new Operators.ShowText(-1, new PdfTextString(text.Resource())));
				}

				// Decorations are drawn with path operators, so they are gathered in their own
				// list and placed after ET.
				if (b.Decoration() != TextStyle.TextDecoration.None)
				{
					_connect_extension.Add(new Operators.SetRGBColor(b.Color()));

					_connect_extension.Add(new Operators.SetRGBColorStroke(b.Color()));
					_connect_extension.Add(new Operators.SetLineWidth(0.5));

					_pos_y = b.Y();

					if (b.Decoration() == TextStyle.TextDecoration.Strikeout)
					{
						// Strikeout runs half the font size above the baseline; underline sits 2
						// units below it.
						_pos_y += b.FontSize() / 2.0;
					}
					else
					{
						_pos_y -= 2;
					}

					_connect_extension.Add(new Operators.MoveTo(b.X(), _pos_y));
					_connect_extension.Add(new Operators.LineTo(b.X() + b.Width(), _pos_y));
					_connect_extension.Add(new Operators.Stroke());
				}
			}
		}

		_operators.Add(new Operators.BT());
		_operators.AddRange(_op);
		_operators.Add(new Operators.ET());
		// Decoration paths follow the text block, in run order.
		_operators.AddRange(_connect_extension);
		return _operators;
	}


	/// <summary>
	/// A line of text runs
	/// </summary>
	internal sealed class TextLine : IEnumerable<TextRun>, IEnumerable
	{
		private Annotation _ann;
		/// <summary>
		/// Runs in left-to-right order; ArrangeLines reads this list directly for alignment and for
		/// the first run's font.
		/// </summary>
		internal List<TextRun> _runs = new List<TextRun>();
		internal TextLine(Annotation a)
		{
			_ann = a;
		}

		/// <summary>
		/// Find the largest font size of the line
		/// </summary>
		/// <returns></returns>
		internal double GetMaxFontSize()
		{
			// Scales each run's size by a per-family factor from MathUtil.ceou and keeps the
			// largest; an empty line returns 0.
			TextRun c = null;
			double _size = 0;
			foreach (TextRun a in _runs)
			{
				c = a;
				double d = MathUtil.ceou(c.Style().GetFontName()) * c.Style().GetFontSize();
				if (d > _size)
				{
					_size = d;
				}
			}

			return _size;
		}

		/// <summary>
		/// Add a run to this line
		/// </summary>
		/// <param name="a"></param>
		internal void AddRun(TextRun a)
		{
			_runs.Add(a);
		}

		/// <summary>
		/// Line implicit public methods for IEnumerable<TextRun>
		/// </summary>
		/// <returns></returns>
		public IEnumerator<TextRun> GetEnumerator()
		{
			return _runs.GetEnumerator();
		}

		/// <summary>
		/// Line implicit public methods for IEnumerable
		/// </summary>
		/// <returns></returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			return _runs.GetEnumerator();
		}

		/// <summary>
		/// Set the top position for the line
		/// </summary>
		/// <param name="a"></param>
		internal void SetTop(double a)
		{
			foreach (TextRun s in _runs)
			{
				s.SetLineY(a);
			}
		}

		internal void AlignRuns(double a)
		{
			// The single-argument form places runs end to end with no extra gap.
			AlignRuns(a, 0);
		}

		internal void AlignRuns(double a, double _space)
		{
			// Sets each run's x from a, adding the run width plus _space before the next run.
			// Centre, right and justify alignment all use this.
			TextRun _last = null;
			double _start = a;
			foreach (TextRun b in _runs)
			{
				_last = b;
				_last.SetX(_start);
				double s = _start + _last.Width() + _space;
				_start = s;
			}
		}

		private double GetAscent(IFormattingOptions a, double size)
		{
			// Tries three sources for the font's vertical extent at size. For an embedded font
			// whose aulr is present, it takes entry 3 minus entry 1 of the dxgp array in
			// thousandths of size: 700 and -200 at size 10 give 9.
			double _width = 0;

			if (a is EmbeddedFont && (a as EmbeddedFont).aulr() != null)
			{
				int[] lorrivans = (a as EmbeddedFont).aulr().dxgp();
				_width = size * (lorrivans[3] - lorrivans[1]) / 1000;
				return _width;
			}

			// When the page setup or either of its two values is missing, a Type3 font uses its
			// glyph's top minus bottom, divided by the cursor value and multiplied by size. This
			// applies only when neither top nor bottom is within 0.1 of zero.
			if (a.GetPageSetup() == null || a.GetPageSetup().__n88d0773b02750a2bf26eedf0() == null || a.GetPageSetup().__nfdf7231f0b8d91a8023f83fb() == null)
			{
				if (a is Type3Font)
				{
					Type3Glyph glyph = (Type3Glyph)a.__n846b50baeb87b02bbba28962();
					double bottom = glyph.__n2046367e999d977be7599a6f().atsa().aqsq();
					double top = glyph.__n2046367e999d977be7599a6f().atsa().aqsu();
					if (!Diagnostics2.cefl(bottom, 0, 0.1) && !Diagnostics2.cefl(top, 0, 0.1))
					{
						return (top - bottom) / glyph.GetCursor().__nefeef319962c2d9f56d21d2a() * size;
					}
				}
			}

			// Fallback for every other case: Absolute(size) minus Truncate(size).
			_width = a.Absolute(size) - a.Truncate(size);
			return _width;
		}

		private double GetFontHeight(TextRun a)
		{
			// Get ascent & descent
			double _max_font_height = 0;
			// A run's height is the tallest of its font parts. Each part's height is its ascent
			// plus a family factor from MathUtil.ceot times the size.
			foreach (TextRun.FontRun text in a.Glyphs)
			{
				double h = this.GetAscent(text.Font(), a.FontSize()) + MathUtil.ceot(text.Font().GetFontFamily()) * a.FontSize();
				if (_max_font_height < h)
					_max_font_height = h;
			}
			return _max_font_height;
		}

		internal double GetHeight()
		{
			double _top = 0; // We should calculate distance from top to Line Height
			double _bottom = 0; // We should calculate distance from bottom to descent

			// Measures the line's vertical span, from the lowest run y to the highest y plus
			// height; a positive leading replaces the font height. Runs at y 80 and 83 with
			// heights 14 and 10 give 94 - 80 = 14. An empty line has height 0.
			for (int i = 0; i < _runs.Count; i++)
			{
				TextRun a = _runs[i];
				double h = this.GetFontHeight(a);

				// GetLeading returns -1 when unset, so only an explicit leading overrides the font
				// height.
				if (a.Style().GetLeading() > 0)
				{
					h = a.Style().GetLeading();
				}

				// Get Top - bottom Position for this cell
				if (i == 0)
				{
					_top = a.Y();
					_bottom = a.Y() + h;
				}
				else
				{
					if (_top > a.Y())
						_top = a.Y();

					if (_bottom < a.Y() + h)
						_bottom = a.Y() + h;
				}
			}

			return (_bottom - _top);
		}


		internal double GetWidth()
		{
			// Sum of run widths with no gaps; this is the width ArrangeLines aligns against.
			TextRun _last = null;
			double _width = 0;
			foreach (TextRun _cell in _runs)
			{
				_last = _cell;
				_width += _last.Width();
			}
			return _width;
		}
	}

	/// <summary>
	/// A piece of text with one style, split into parts by the fonts that can show it
	/// </summary>
	internal sealed class TextRun
	{
		private Annotation _ann;
		private TextStyle _format;
		private TextStyle.TextDecoration _decoration;
		private HorizontalAlignment _hor_align;
		private System.Drawing.Color _color;
		/// <summary>
		/// Layout x and line y, set by ArrangeLines and AlignRuns. Y() adds the rise, so a positive
		/// rise puts the run above its line's y.
		/// </summary>
		private double _base_point_x;
		private double _base_point_y;
		private double _width;
		private double _rise;
		private double _size;
		private string _text;
		/// <summary>
		/// Font parts that GetTexts split the text into. There is one part per character when the
		/// resolved font does not match the requested family and style, and a single part
		/// otherwise.
		/// </summary>
		internal FontRun[] Glyphs;

		internal TextRun( Annotation a, string b, TextStyle c)
		{
			_ann = a;
			_text = b;
			_format = c;
			// Fonts and width are resolved once, here, so later changes to the style do not alter
			// this run's cached values.
			Initialize();
		}

		internal string Text()
		{
			return _text;
		}

		internal TextStyle Style()
		{
			return _format;
		}

		public override string ToString()
		{
			return _text;
		}

		internal TextStyle.TextDecoration Decoration()
		{
			return _decoration;
		}

		internal HorizontalAlignment Alignment()
		{
			return _hor_align;
		}

		internal System.Drawing.Color Color()
		{
			return _color;
		}

		internal double X()
		{
			return _base_point_x;
		}

		internal void SetX( double a)
		{
			_base_point_x = a;
		}

		internal void SetLineY( double a)
		{
			_base_point_y = a;
		}

		internal double Y()
		{
			return _base_point_y + _rise;
		}

		internal double Width()
		{
			return _width;
		}

		internal double FontSize()
		{
			return _size;
		}

		private FontFlags GetFontType( string a, bool b, bool c)
		{
			// Picks a standard font. The style index adds 2 for the first flag and 1 for the
			// second, giving 0 regular, 1 bold, 2 italic and 3 bold italic per the cases; callers
			// pass italic first and bold second. The family comes from a prefix match against two
			// string table entries, with Helvetica as the default.
			FontFlags ret = FontFlags.Helvetica;
			int s = (b ? 2 : 0) + (c ? 1 : 0);

			if (a.StartsWith(StringTable.cpps(-1036592127)))
			{
				switch (s)
				{
					case 0:
						ret = FontFlags.TimesRoman;
						break;
					case 1:
						ret = FontFlags.TimesBold;
						break;
					case 2:
						ret = FontFlags.TimesItalic;
						break;
					case 3:
						ret = FontFlags.TimesBoldItalic;
						break;
				}
			}
			else if (a.StartsWith(StringTable.cpps(-1036853832)))
			{
				switch (s)
				{
					case 0:
						ret = FontFlags.Courier;
						break;
					case 1:
						ret = FontFlags.CourierBold;
						break;
					case 2:
						ret = FontFlags.CourierOblique;
						break;
					case 3:
						ret = FontFlags.CourierBoldOblique;
						break;
				}
			}
			else
			{
				switch (s)
				{
					case 0:
						ret = FontFlags.Helvetica;
						break;
					case 1:
						ret = FontFlags.HelveticaBold;
						break;
					case 2:
						ret = FontFlags.HelveticaOblique;
						break;
					case 3:
						ret = FontFlags.HelveticaBoldOblique;
						break;
				}
			}
			return ret;
		}

		private string GetFontFormat( string a)
		{
			// Removes spaces so family names compare regardless of spacing.
			string ret = string.Empty;

			foreach (char c in a)
			{
				if (c != ' ')
					ret += c.ToString();
			}

			return ret;
		}

		private bool CheckFontType( IFormattingOptions f, string a, bool b, bool c)
		{
			// Accepts a font only if its family, ignoring spaces, starts with the requested one
			// and its style flags equal the requested mix: Regular alone, or Italic and/or Bold
			// without Regular.
			if (f == null)
				return false;

			if (!GetFontFormat(f.GetFontFamily()).StartsWith(GetFontFormat(a)))
				return false;

			FontStyleFlags s = FontStyleFlags.Regular;
			if (b)
			{
				s = s & ~FontStyleFlags.Regular;
				s = s | FontStyleFlags.Italic;
			}
			if (c)
			{
				s = s & ~FontStyleFlags.Regular;
				s = s | FontStyleFlags.Bold;
			}

			if (s != f.__n846b50baeb87b02bbba28962().GetEncoding())
				return false;

			return true;
		}

		private string GetFontName( string a)
		{
			// Strips single and double quotes from a family name.
			string ret = string.Empty;

			foreach (char c in a)
			{
				switch (c)
				{
					case '"':
					case '\'':
						continue;
				}
				ret += c.ToString();

			}

			return ret;
		}

		private FontRun[] GetTexts( string a, ref string b, bool c, bool d, string e)
		{
			// Resolves fonts for text e: a is the style's family list, b the resource name
			// (updated with the one chosen), c italic and d bold. It builds an ordered list of
			// candidate sources and lets FontResolver.cudl choose among them. If the chosen font
			// does not match the requested family and style, each character is resolved on its
			// own, so one run can mix fonts.
			List<FontRun> _cells = new List<FontRun>();

			DraneZo.Text.Font _font = null;

			List<IParserResult> _list;
			var fSet = _ann.Appearance[StringTable.cpps(-1036571146)].GetResources().hcrs;
			INamedResourceMap resources = ColorSpaceFactory.csxn(fSet);

			if (a == null)
				a = StringTable.cpps(-1036958861);


			string[] _f = a.Split(',');
			// Only the first family of the list is kept, with quotes removed, so the later split
			// yields a single entry.
			a = GetFontName(_f[0]);

			ITextNode _m_tag_opers;
			IFormattingOptions _found;
			string _resource;
			// The candidate path runs when dfij is false for the name or for the resource.
			// Otherwise cudo resolves the text directly into a single part.
			if (!StringHelper.dfij(a) || !StringHelper.dfij(b))
			{
				_list = new List<IParserResult>();

				// An existing resource name is tried first; lookup failures are passed to
				// Diagnostics2.cefs and skipped.
				if (!StringHelper.dfij(b))
				{
					try
					{
						_font = _ann.Appearance[StringTable.cpps(-1036571146)].GetResources().Fonts[b];
						if (_font != null)
						{
							_list.Add( new EmbeddedFontSource(_font.hdej(), b));
						}
					}
					catch (Exception ex)
					{
						Diagnostics2.cefs(ex);
					}
				}

				if (!StringHelper.dfij(a))
				{
					// Analyse all family here to check that requested family is set
					_f = a.Split(',');
					foreach (string _fstring in _f)
					{
						// Each font in the appearance resources whose family and style match is
						// added twice: as an embedded source and by resource name.
						foreach (string nm in _ann.Appearance[StringTable.cpps(-1036571146)].GetResources().Fonts.hdfg().GetKeys())
						{
							IFormattingOptions af = _ann.Appearance[StringTable.cpps(-1036571146)].GetResources().Fonts[nm].hdej();

							if (CheckFontType( af, _fstring, c, d))
							{
								_list.Add( new EmbeddedFontSource(af, nm));
								_list.Add(new FontNameSource(nm));
							}
						}

						IExtendedObject fa = null;

						DraneZo.Text.FontStyles ss = (c ? DraneZo.Text.FontStyles.Italic : 0) | (d ? DraneZo.Text.FontStyles.Bold : 0);

						// A failed repository lookup is treated as no font.
						try
						{
							fa = DraneZo.Text.FontRepository.FindFont(a, ss).hdek();
						}
						catch
						{
							fa = null;
						}

						if (fa != null)
						{
							_list.Add( new FontObjectSource(fa.GetFamilyName()));
						}

						// Each family's candidates end with a standard font for that family and
						// style.
						IFormattingOptions standardFont = ColorSpaceFactory.csyw((INodeInfo)_ann.gwku(),
							//Care Index & font weight
							GetFontType(_fstring, c, d));

						_list.Add( new FontObjectSource( standardFont));
					}
				}

				// Name, object and core sources come last.
				_list.Add(new FontNameSource(a));
				_list.Add(new FontObjectSource(a));
				_list.Add(new CoreFontSource());

				IParserResult[] _p = new IParserResult[_list.Count];
				for (int i = 0; i < _list.Count; i++)
				{
					_p[i] = _list[i];
				}

				FontResolver.cudl(_p, e, resources, FontEmbedMode.Embedded, true, Annotation.UseFontSubset, out _m_tag_opers, out _found, out _resource);
				// Writes the chosen resource back through the ref parameter, which Initialize then
				// stores in the style.
				b = _resource;

				if (!CheckFontType( _found, a, c, d))
				{
					// Per-character resolution: text "ab" gives two FontRun parts, each with its
					// own font and resource.
					foreach (char ch in e)
					{
						string of = ch.ToString();
						FontResolver.cudl(_p, of, resources, FontEmbedMode.Embedded, true, Annotation.UseFontSubset, out _m_tag_opers, out _found, out _resource);
						_cells.Add( new FontRun(_found, _resource, _m_tag_opers));
					}
				}
				else
				{
					_cells.Add( new FontRun(_found, _resource, _m_tag_opers));
				}

			}
			else
			{
				// Generate this
				FontResolver.cudo(e, resources, out _m_tag_opers, out _found, out _resource);
				_cells.Add(new FontRun(_found, _resource, _m_tag_opers));
			}

			FontRun[] texts = new FontRun[_cells.Count];
			for (int i = 0; i < _cells.Count; i++)
			{
				texts[i] = _cells[i];
			}

			return texts;
		}

		internal void Initialize()
		{
			// Caches the size, resolves the glyph parts and sums their widths, then copies rise,
			// colour, decoration and alignment from the style.
			_size = _format.GetFontSize();

			string _resource = _format.GetResourceName();
			Glyphs = GetTexts(_format.GetFontName(), ref _resource, _format.IsItalic(), _format.IsBold(), _text);
			// Storing the resource name in the style lets later runs that share this style start
			// from the same font resource.
			_format.SetResourceName( _resource);
			_width = 0;
			foreach (FontRun a in Glyphs)
			{
				// Width is the sum of each part's measured width at the run's size.
				_width += a.Font().ComputeWidth(a.Resource(), _size);
			}

			_rise = _format.GetRise();
			_color = _format.GetColor();
			_decoration = _format.GetDecoration();
			_hor_align = _format.GetAlignment();
		}

		/// <summary>
		/// One font-resolved piece of a run: its font, the resource name passed to SelectFont, and
		/// the text node passed to ShowText.
		/// </summary>
		internal sealed class FontRun
		{
			private string _s;
			private ITextNode _b;
			private IFormattingOptions _at;

			internal FontRun( IFormattingOptions a, string b, ITextNode c)
			{
				_at = a;
				_s = b;
				_b = c;
			}

			internal string Text()
			{
				return _s;
			}

			internal ITextNode Resource()
			{
				return _b;
			}

			internal IFormattingOptions Font()
			{
				return _at;
			}
		}
	}


	/// <summary>
	/// Style properties of a text run, kept as key/value pairs: font family, size, weight,
	/// italic style, alignment, line height, rise, decoration and color
	/// </summary>
	internal sealed class TextStyle : ICloneable
	{
		internal enum TextDecoration
		{
			None = 0,
			Underline = 1,
			Strikeout = 2
		}

		/// <summary>
		/// All properties are stored here as strings and parsed on each read, so every getter
		/// reflects the latest write.
		/// </summary>
		internal StyleMap<string, string> Values;

		public TextStyle()
		{
			Values = new StyleMap<string, string>();
		}

		public TextStyle( string value) : this()
		{
			ParseStyle( value );
		}

		public TextStyle(TextStyle propertySource)
		{
			Values = new StyleMap<string, string>(propertySource.Values);
		}


		/// <summary>
		/// Regexes built from string table patterns. GetNumber reads group 1, GetRGB reads groups 1
		/// to 3, and ParseStyle reads groups 1, 2, 4 and 5.
		/// </summary>
		private static readonly Regex _fontSizeRegex = DraneZo.Text.RegexManager.hdkw(StringTable.cpps(-1036123034));
		private static readonly Regex _fontWeightRegex = DraneZo.Text.RegexManager.hdkw(StringTable.cpps(-1036123010));
		private static readonly Regex _styleRegex = DraneZo.Text.RegexManager.hdkw(StringTable.cpps(-1036123127));
		private static readonly Regex _numberRegex = DraneZo.Text.RegexManager.hdkw(StringTable.cpps(-1036122936));

		private static readonly Regex _hexColorRegex =
			DraneZo.Text.RegexManager.hdkw(StringTable.cpps(-1036122893));
		private static readonly Regex _rgbColorRegex =
			DraneZo.Text.RegexManager.hdkw(StringTable.cpps(-1036122965));

		internal void ParseStyle( string a)
		{
			Match _m;
			_m = _styleRegex.Match(a);
			if (_m.Success)
			{
				// Each capture in group 1 is a key whose value is the capture at the same index in
				// group 2; groups 4 and 5 form a second set of pairs. Later pairs overwrite
				// earlier keys.
				int c = 0;
				while (c < _m.Groups[1].Captures.Count)
				{
					string key, _v;
					key = _m.Groups[1].Captures[c].Value.Trim();
					_v = _m.Groups[2].Captures[c].Value.Trim();
					Values[key] = _v;
					c++;
				}
				for (var i = 0; i < _m.Groups[4].Captures.Count; i++)
				{
					string key, _v;
					key = _m.Groups[4].Captures[i].Value.Trim();
					_v = _m.Groups[5].Captures[i].Value.Trim();
					Values[key] = _v;
				}
			}
			// The shorthand is expanded after all pairs are stored, so it overwrites individual
			// font properties set earlier in the same string.
			ExpandFontShorthand();
		}

		internal TextStyle WithStyle(string a)
		{
			// Works on a clone so this style is left unchanged.
			TextStyle retValue = (TextStyle)Clone();

			retValue.ParseStyle( a);
			return retValue;
		}

		private double GetNumber(string key, double defaultValue, Regex regEx)
		{
			// Returns defaultValue when the key is missing, the regex does not match, or group 1
			// does not parse with the invariant culture.
			double retValue = defaultValue;

			if (Values.ContainsKey(key))
			{
				Match _m = regEx.Match(Values[key].ToString());
				if (_m.Success)
				{
					double tempVal;
					if (double.TryParse(_m.Groups[1].Captures[0].Value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out tempVal))
					{
						retValue = tempVal;
					}
				}
			}

			return retValue;
		}

		private double GetNumber(string key, double defaultValue)
		{
			double retValue = GetNumber( key, defaultValue, _numberRegex);

			return retValue;
		}

		internal double GetFontWeight()
		{
			// Default weight is 400. Two string table keywords map to 400 and 700, and any other
			// value is read as a number, staying 400 if it does not parse.
			double retValue = 400;
			if (Values.ContainsKey(StringTable.cpps(-1036689832)))
			{
				string s = Values[StringTable.cpps(-1036689832)].ToString();
				if (s == StringTable.cpps(-1036678264))
				{
					retValue = 400;
				}
				else if (s == StringTable.cpps(-1036705692))
				{
					retValue = 700;
				}
				else
				{
					double tempVal;
					bool b = double.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out tempVal);
					if (b)
					{
						retValue = tempVal;
					}
				}
			}

			return retValue;
		}

		internal double GetLeading()
		{
			// -1 marks an unset leading, which GetHeight skips through its > 0 test; a present but
			// unreadable value gives 16.
			if (!Values.ContainsKey(StringTable.cpps(-1036689918)))
			{
				return -1;
			}

			double val = GetNumber( StringTable.cpps(-1036689918), 16.0);

			return val;
		}

		internal void SetLeading( double fontHeight )
		{
			this.Values[StringTable.cpps(-1036689918)] =
				string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat, StringTable.cpps(-1036122261),
					fontHeight );

		}

		internal bool IsBold()
		{
			// Weights above 500 count as bold: 600 and 700 are bold, 500 is not.
			var retValue = GetFontWeight() > 500;
			return retValue;
		}

		internal void SetBold(bool a)
		{
			var val = this.Values;
			string key = StringTable.cpps(-1036689832);
			// Writes the same keywords that GetFontWeight maps to 700 and 400.
			val[key] = a ? StringTable.cpps(-1036705692) : StringTable.cpps(-1036678264);
		}

		internal HorizontalAlignment GetAlignment()
		{
			HorizontalAlignment _t = HorizontalAlignment.Left;

			if (Values.ContainsKey(StringTable.cpps(-1036690983)))
			{
				string _v = Values[StringTable.cpps(-1036690983)].ToString();
				if (_v == StringTable.cpps(-1036685152))
				{
					_t = HorizontalAlignment.Center;
				}
				else if (_v == StringTable.cpps(-1036683469))
				{
					_t = HorizontalAlignment.Right;
				}
				else if (_v == StringTable.cpps(-1036698384))
				{
					_t = HorizontalAlignment.Justify;
				}
			}

			return _t;
		}

		/// <summary>
		/// Check whether the font style is italic
		/// </summary>
		/// <returns>true for italic font style</returns>
		internal bool IsItalic()
		{
			bool _retValue = false;
			if (Values.ContainsKey(StringTable.cpps(-1036689484)))
			{
				if (Values[StringTable.cpps(-1036689484)].ToString() == StringTable.cpps(-1036705786))
					_retValue = true;
			}
			return _retValue;
		}

		/// <summary>
		/// Set the font style to italic or normal
		/// </summary>
		/// <param name="__param_1">italic font style</param>
		internal void SetItalic(bool __param_1)
		{
			var val = this.Values;
			string key = StringTable.cpps(-1036689484);
			// The non-italic value reuses the entry that GetFontWeight treats as 400.
			val[key] = __param_1 ? StringTable.cpps(-1036705786) : StringTable.cpps(-1036678264);
		}

		internal string GetFontName()
		{
			string retValue = null;

			if (Values.ContainsKey(StringTable.cpps(-1036689518)))
				retValue = Values[StringTable.cpps(-1036689518)].ToString();

			return retValue;
		}

		/// <summary>
		/// Set the font family name
		/// </summary>
		/// <param name="v">font family name</param>
		internal void SetFontName(string v)
		{
			var val = this.Values;
			string key = StringTable.cpps(-1036689518);
			string s = v;
			val[key] = s;
		}

		internal string GetResourceName()
		{
			string retValue = null;

			if (Values.ContainsKey(StringTable.cpps(-1036122245)))
				retValue = Values[StringTable.cpps(-1036122245)].ToString();

			return retValue;
		}

		internal void SetResourceName(string font_family)
		{
			var val = this.Values;
			string key = StringTable.cpps(-1036122245);
			string s = font_family;
			val[key] = s;
		}

		internal double GetRise()
		{
			// Rise defaults to 0; GetFontSize below defaults to 16.
			double val = GetNumber(StringTable.cpps(-1036691052), 0);
			return val;
		}

		internal double GetFontSize()
		{
			double val = GetNumber(StringTable.cpps(-1036689500), 16);
			return val;
		}

		internal void SetFontSize(double size)
		{
			var val = this.Values;
			string key = StringTable.cpps(-1036689500);
			// Formatted with the invariant culture so GetNumber can read it back.
			string s = string .Format(
				System.Globalization.CultureInfo.InvariantCulture.NumberFormat, StringTable.cpps(-1036122261), size);
			val[key] = s;
		}

		internal TextDecoration GetDecoration()
		{
			// Only two exact values map to a decoration; anything else is None.
			TextDecoration _t = TextDecoration.None;
			if (Values.ContainsKey(StringTable.cpps(-1036690966)))
			{
				string s = Values[StringTable.cpps(-1036690966)].ToString();
				if (s == StringTable.cpps(-1036705596))
				{
					_t = TextDecoration.Underline;
				}
				else if (s == StringTable.cpps(-1036705580))
				{
					_t = TextDecoration.Strikeout;
				}
			}

			return _t;
		}

		private int ParseHex( string str ) {
			// Shifts four bits per character and adds its hex digit. Characters outside 0-9, a-f
			// and A-F add nothing but still shift. "1A" gives 16 + 10 = 26.
			int result = 0;
			// For each character in the string, accumulate result as a hex value
			foreach (char c in str) {
				result <<= 4;
				if (c >= '0' && c <= '9') {
					result += (byte)(c - '0');
				} else if (c >= 'a' && c <= 'f') {
					result += (byte)(c - 'a' + 10);
				} else if (c >= 'A' && c <= 'F') {
					result += (byte)(c - 'A' + 10);
				}
			}
			return result;
		}
		private int ParseDecimal( string str ) {
			int result = 0;
			// For each character in the string, accumulate result
			for (int i = 0, cEnd = str.Length; i < cEnd; ++i) {
				// "255" gives 255; a non-digit character adds its code minus '0'.
				result = result * 10 + str[i] - '0';
			}
			return result;
		}
		private System.Drawing.Color GetRGB( string color )
		{
			int r;
			// The result is black unless the hex form matches or, failing that, the decimal form.
			System.Drawing.Color retValue = System.Drawing.Color.Black;
			Match _m = _hexColorRegex.Match( color );

			if ( _m.Success )
			{
				r = ParseHex( _m.Groups [ 1 ].Captures [ 0 ].Value );
				int g = ParseHex( _m.Groups [ 2 ].Captures [ 0 ].Value );
				int b = ParseHex( _m.Groups [ 3 ].Captures [ 0 ].Value );
				// Color.FromArgb throws ArgumentException if any component is outside 0 to 255.
				retValue = System.Drawing.Color.FromArgb(r, g, b);
			}
			else
			{
				_m = _rgbColorRegex.Match(color);
				if (_m.Success)
				{
					r = ParseDecimal(_m.Groups[1].Captures[0].Value);
					int g = ParseDecimal(_m.Groups[2].Captures[0].Value);
					int b = ParseDecimal(_m.Groups[3].Captures[0].Value);
					retValue = System.Drawing.Color.FromArgb(r, g, b);
				}
			}

			return retValue;
		}

		internal System.Drawing.Color GetColor()
		{
			System.Drawing.Color color = System.Drawing.Color.Black;
			if (Values.ContainsKey(StringTable.cpps(-1036702557)))
			{
				string s = Values[StringTable.cpps(-1036702557)].ToString();
				color = GetRGB(s);
			}
			return color;
		}

		internal void SetColor(System.Drawing.Color color)
		{
			// Formats R, G and B with a string table pattern.
			Values[StringTable.cpps(-1036702557)] = string.Format(
				StringTable.cpps(-1036122352), color.R, color.G, color.B);
		}

		private bool IsSpace( char a )
		{
			char c = a;
			bool retValue = c == ' ';
			return retValue;
		}

		private bool IsComma( char a )
		{
			char c = a;
			bool retValue = c == ',';
			return retValue;
		}

		private void SkipSeparators(string s, ref int i)
		{
			while (i < s.Length && (IsSpace(s[i]) || IsComma(s[i])))
				i++;
		}

		private string ReadQuoted(string s, ref int i)
		{
			string retValue = string.Empty;
			// Reads up to the closing single quote and consumes it; an unclosed quote reads to the
			// end.
			while (i < s.Length && s[i] != '\'')
			{
				retValue = retValue + s[i].ToString();
				i++;
			}
			if( i < s.Length )
				i ++ ;

			return retValue;
		}
		private string ReadToken(string s, ref int i)
		{
			string retValue = string.Empty;
			// Reads up to a space or comma and consumes that one separator.
			while (i < s.Length && !IsSpace(s[i]) && !IsComma(s[i]))
			{
				retValue = retValue + s[i].ToString();
				i++;
			}

			if( i < s.Length )
				i ++ ;

			return retValue;
		}

		private void ParseFontShorthand(string str)
		{
			var hashTable = new System.Collections.Generic.Dictionary<string, string>();

			// Weight and style both start as the entry GetFontWeight treats as 400, so parts left
			// out of the shorthand reset to it instead of keeping old values.
			hashTable[ StringTable.cpps(-1036689832)] = StringTable.cpps(-1036678264);
			hashTable[ StringTable.cpps(-1036689484)] = StringTable.cpps(-1036678264);
			int i = 0;
			while (i < str.Length)
			{
				SkipSeparators(str, ref i);
				if (i >= str.Length)
					break;
				string token;
				// Quoted tokens may contain spaces and commas.
				if (str[i] == '\'')
				{
					++i;
					token = ReadQuoted(str, ref i);
				}
				else
				{
					token = ReadToken(str, ref i);
				}

				// Tokens are checked in order: the keyword IsItalic tests, the keyword
				// GetFontWeight maps to 700, the size pattern, then the weight pattern. The first
				// unmatched token becomes the family, and later unmatched ones are dropped.
				if (token == StringTable.cpps(-1036705786))
				{
					hashTable[StringTable.cpps(-1036689484)] = token;
				}
				else if (token == StringTable.cpps(-1036705692))
				{
					hashTable[StringTable.cpps(-1036689832)] = token;
				}
				else if (_fontSizeRegex.Match(token).Success)
				{
					hashTable[StringTable.cpps(-1036689500)] = token;
				}
				else if (_fontWeightRegex.Match(token).Success)
				{
					hashTable[StringTable.cpps(-1036689832)] = token;
				}
				else if (!hashTable.ContainsKey(StringTable.cpps(-1036689518)))
				{
					hashTable[StringTable.cpps(-1036689518)] = token;
				}

			}
			// Parsed values overwrite existing entries in Values.
			foreach (string key in hashTable.Keys)
			{
				this.Values[key] = hashTable[key];
			}

		}

		private void ExpandFontShorthand()
		{
			if (!this.Values.ContainsKey(StringTable.cpps(-1036702187)))
				return;

			this.ParseFontShorthand(this.Values[StringTable.cpps(-1036702187)]);

			// The shorthand key is removed once expanded, so a later ParseStyle on a clone does
			// not apply it again.
			this.Values.Remove(StringTable.cpps(-1036702187));
		}

		public object Clone()
		{
			// Clone goes through the copy constructor, which builds a new StyleMap from Values.
			return new TextStyle(this);
		}
	}
}
