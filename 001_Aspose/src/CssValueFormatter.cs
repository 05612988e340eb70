/*
 * Static helpers that turn worksheet styles, alignments, borders, gradients, images and hyperlinks
 * into CSS and HTML text. Most of that text comes from StringTable entries. ParseLengthValue reads
 * CSS-like length strings into points and returns -100000 when it fails, which IsValidNumber tests
 * for. Text wrapped in table-defined delimiters goes through a small arithmetic parser:
 * EvaluateCalcExpression, then ParseAdditive, ParseMultiplicative and ParsePrimary, and
 * ParsePrimary feeds each operand back into ParseLengthValue. Other helpers escape text for HTML
 * content, attributes, URLs and formula strings. EncodeCellText builds a cell's HTML and caches
 * each result in a table the caller owns.
 */
using System;
using Aspose.Cells;

internal sealed class CssValueFormatter {
	public CssValueFormatter() {}

	/// <summary>
	/// Characters that TryResolveHyperlink trims from both ends of the sheet-name part of an
	/// address.
	/// </summary>
	private static char[] QuoteTrimChars = new char[] { '\'', '=' };

	/// <summary>
	/// Tests against the -100000 failure value that ParseLengthValue and its helpers return.
	/// Anything above it passes, so -99999 counts as valid and -100000 does not.
	/// </summary>
	internal static bool IsValidNumber(int v) {
		return v > -100000;
	}

	/// <summary>
	/// Expands one to four space-separated lengths into a four-element array. Returns null when
	/// there are more than four tokens or when any token fails to parse to a value above zero.
	/// </summary>
	internal static double[] ParseBoxValues(string text) {
		string[] vals = text.Split(' ');
		double[] res = null;
		// Split(' ') keeps empty tokens, so doubled spaces add tokens. For "1  2" there are three
		// tokens, and the empty middle one parses to -100000, so the result is null.
		if (vals.Length > 4) {
			return null;
		}
		switch (vals.Length) {
			case 4:
				double i = ParseLengthValue(-1000.0, vals[0], -1), k = ParseLengthValue(-1000.0, vals[1], -1), j = ParseLengthValue(-1000.0, vals[2], -1), h = ParseLengthValue(-1000.0, vals[3], -1);
				// The second value is checked as well, so a bad second token leaves the result null.
				if (i > 0 && k > 0 && h > 0 && j > 0) {
					// If the four tokens parse to a, b, c and d, the array is {d, a, b, c}.
					res = new double[] { h, i, k, j };
				}
				break;
			case 3:
				double g = ParseLengthValue(-1000.0, vals[0], -1), l = ParseLengthValue(-1000.0, vals[1], -1), f = ParseLengthValue(-1000.0, vals[2], -1);
				if (g > 0 && l > 0 && f > 0) {
					// Three tokens a, b and c give {b, a, b, c}, so the second value fills the
					// first and third places.
					res = new double[] { l, g, l, f };
				}
				break;
			case 2:
				double e = ParseLengthValue(-1000.0, vals[0], -1), m = ParseLengthValue(-1000.0, vals[1], -1);
				if (e > 0 && m > 0) {
					// Two tokens a and b give {b, a, b, a}.
					res = new double[] { m, e, m, e };
				}
				break;
			case 1:
				// With one token the whole text is parsed, which is the same string as vals[0]
				// because it contains no space.
				double d = ParseLengthValue(-1000.0, text, -1);
				if (d > 0) {
					res = new double[] { d, d, d, d };
				}
				break;
			default:
				return res;
		}
		return res;
	}

	/// <summary>
	/// Returns the file path only when the stream is a FileStream. Any other stream, and null, give
	/// null.
	/// </summary>
	internal static string GetFileStreamName(System.IO.Stream ous) {
		if (ous != null && ous is System.IO.FileStream) {
			return (ous as System.IO.FileStream).Name;
		}
		return null;
	}

	/// <summary>
	/// Maps code 150 to an en dash and 151 to an em dash. Every other value, underscore included,
	/// is cast straight to char.
	/// </summary>
	public static char ToPlainChar(int c) {
		switch (c) {
			case 150:
				return '–';
			case 151:
				return '—';
			case '_':
				return '_';
			default:
				return (char)c;
		}
	}

	/// <summary>
	/// Treats tab, LF, CR, space, U+0085, no-break space and ideographic space as spaces. Form feed
	/// and other Unicode spaces are not in the set.
	/// </summary>
	public static bool IsCssSpace(char c) {
		switch (c) {
			case '\t':
			case '\n':
			case '\r':
			case ' ':
			case '\u0085':
			case '\u00a0':
			case '\u3000': 
				return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true only for U+0020. No-break, narrow no-break and ideographic spaces are rejected
	/// before that comparison.
	/// </summary>
	public static bool IsRegularSpace(char ch) {
		switch (ch) {
			case '\u00a0':
			case '\u202f':
			case '\u3000': 
				return false;
		}
		return ch == ' ';
	}

	/// <summary>
	/// Null or empty is blank. Otherwise every character must be U+0020, so a string holding a tab
	/// or a no-break space is not blank.
	/// </summary>
	public static bool IsBlank(string str) {
		if (string.IsNullOrEmpty(str)) {
			return true;
		}
		foreach (char ch in str) {
			if (!IsRegularSpace(ch)) {
				return false;
			}
		}
		return true;
	}

	public static string TrimWhitespace(string str) {
		if (string.IsNullOrEmpty(str)) {
			return str;
		}
		int startIndex = 0;
		int endIndex = str.Length - 1;
		while ((startIndex <= endIndex) && IsTrimmableWhitespace(str[startIndex])) {
			startIndex++;
		}
		while ((endIndex >= startIndex) && IsTrimmableWhitespace(str[endIndex])) {
			endIndex--;
		}
		// When nothing was trimmed, the same instance is returned instead of a new substring.
		if ((startIndex == 0) && (endIndex == (str.Length - 1))) {
			return str;
		}
		return str.Substring(startIndex, (endIndex - startIndex) + 1);
	}

	/// <summary>
	/// Decides which characters TrimWhitespace may remove: whitespace as .NET defines it, minus the
	/// three non-breaking kinds.
	/// </summary>
	private static bool IsTrimmableWhitespace(char c) {
		if (!char.IsWhiteSpace(c)) {
			return false;
		}
		switch (c) {
			case '\u00a0':
			case '\u202f':
			case '\u3000': 
				return false;
		}
		return true;
	}

	/// <summary>
	/// Parses the length in points and converts it with UnitConverter3.ToEmuFromScale at
	/// CellsHelper.DPI. Zero is returned without conversion.
	/// </summary>
	public static double ParseLengthPixels(double defLenUnits, string strFillHeightAuto, int o) {
		double ret = ParseLengthValue(defLenUnits, strFillHeightAuto, o);
		if (ret == 0) {
			return ret;
		}
		return UnitConverter3.ToEmuFromScale(ret, CellsHelper.DPI);
	}

	/// <summary>
	/// Parses a length such as a number, a number with a unit, or a bare unit, and returns points.
	/// On any failure it returns -100000. o picks how bare units and unitless numbers are read.
	/// Text wrapped in the delimiter entries tested here goes to the arithmetic evaluators instead.
	/// </summary>
	public static double ParseLengthValue(double defLenUnits, string strFillHeightAuto, int o) {
		// -100000 is the failure value that IsValidNumber and the negation step at the end check
		// for.
		double res = -100000;
		if (string.IsNullOrEmpty(strFillHeightAuto)) {
			return res;
		}
		strFillHeightAuto = strFillHeightAuto.Trim();
		if (strFillHeightAuto.Length == 0) {
			return res;
		}
		// When StringHelper.bfhc and bfhd accept the start and end of the text, it is evaluated as
		// an arithmetic expression.
		if (StringHelper.bfhc(strFillHeightAuto, StringTable.xjd(-301268055))) {
			if (StringHelper.bfhd(strFillHeightAuto, StringTable.xjd(-301355198))) {
				return EvaluateCalcExpression(defLenUnits, strFillHeightAuto, o);
			}
		}
		// A second start entry with the same closing check selects the square-root evaluator.
		if (StringHelper.bfhc(strFillHeightAuto, StringTable.xjd(-301268059))) {
			if (StringHelper.bfhd(strFillHeightAuto, StringTable.xjd(-301355198))) {
				return EvaluateSqrtExpression(defLenUnits, strFillHeightAuto, o);
			}
		}
		System.Text.StringBuilder sbVal = new System.Text.StringBuilder();
		char[] chars = strFillHeightAuto.ToCharArray();
		string strDtUnit = null, strUnit = null;
		int startLoc = 0, len = chars.Length;
		bool isUnit = false;
		bool needDot = true;
		bool isNeg = false;
		// A leading apostrophe is skipped, and len is reduced so the last character is also left
		// out. A lone "'" gives startLoc 1 and len 0 and fails.
		if (chars[0] == '\'') {
			startLoc++;
			len--;
			if (startLoc > len) {
				return res;
			}
		} else if (chars[0] == '-') {
			startLoc++;
			isNeg = true;
		}
		while (startLoc < len) {
			// The first letter after digits moves those digits into strDtUnit, the number. Later
			// letters collect into sbVal as the unit.
			if (char.IsLetter(chars[startLoc])) {
				if (!isUnit && strDtUnit == null && sbVal.Length != 0) {
					strDtUnit = sbVal.ToString();
					sbVal = new System.Text.StringBuilder();
				}
				isUnit = true;
				sbVal.Append(chars[startLoc]);
			} else if (char.IsDigit(chars[startLoc])) {
				// A digit after a unit has started ends the scan. In "12px3" the trailing 3 is
				// ignored.
				if (strDtUnit != null) {
					break;
				}
				sbVal.Append(chars[startLoc]);
			} else {
				switch (chars[startLoc]) {
					// A semicolon is skipped. This break leaves only the switch, not the loop.
					case ';':
						break;
					// Only the first dot of the number is kept and later dots are dropped. A dot
					// after the unit ends the scan.
					case '.':
						if (strDtUnit != null) {
							startLoc = len;
						} else if (needDot) {
							sbVal.Append(chars[startLoc]);
							needDot = false;
						}
						break;
					// A percent sign takes the digits so far as the number, sets the unit to a
					// fixed table entry and ends the scan. sbVal is nulled so the step after the
					// loop does not overwrite it.
					case '%':
						if (strDtUnit == null) {
							strDtUnit = sbVal.ToString();
							sbVal = null;
							strUnit = StringTable.xjd(-301423968);
						}
						startLoc = len;
						break;
					// A slash ends the scan and keeps what has been collected.
					case '/':
						startLoc = len;
						break;
					// Any other character, a space included, discards sbVal and ends the scan. "12
					// px" fails, because the pending "12" is dropped and no number was split off
					// yet. In "12px!" only the unit is lost, so "12" is read as a unitless number.
					default:
						sbVal = null;
						startLoc = len;
						break;
				}
			}
			startLoc++;
		}
		// Text still pending after the scan becomes the number if nothing has been split off and
		// it starts with a digit. Otherwise it becomes the unit.
		if ((sbVal != null) && (sbVal.Length > 0)) {
			if (strDtUnit == null) {
				if (char.IsDigit(sbVal[0])) {
					strDtUnit = sbVal.ToString();
				} else {
					strUnit = sbVal.ToString();
				}
			} else {
				strUnit = sbVal.ToString();
			}
		}
		// A bare unit with no number: with o == 0 it scales defLenUnits by
		// FontSpecParser.GetRelativeScale, with o == 1 BorderParser.aqpr decides it, and any other
		// o fails.
		if (string.IsNullOrEmpty(strDtUnit)) {
			if (string.IsNullOrEmpty(strUnit)) {
				return res;
			}
			if (o == 0) {
				res = defLenUnits * FontSpecParser.GetRelativeScale(strUnit);
			} else if (o == 1) {
				res = BorderParser.aqpr(strUnit);
			} else {
				return res;
			}
		} else if (string.IsNullOrEmpty(strUnit)) {
			// A number that is just "." fails. Any other unitless number is left to
			// FontSpecParser.ToPointSize with the same o.
			if (((strDtUnit.Length == 1) && (strDtUnit[0] == '.'))) {
				return res;
			}
			res = FontSpecParser.ToPointSize(strDtUnit, o);
		} else {
			// A number with a unit: the unit is lowercased and matched against table entries. Each
			// entry selects a conversion. The first returns the number unchanged, and the percent
			// entry gives defLenUnits * val / 100. An unknown unit leaves -100000.
			double val = NumberFormatter.aped(strDtUnit);
			string unit = strUnit.ToLower();
			if (unit == StringTable.xjd(-301412079)) {
				res = val;
			} else if (unit == StringTable.xjd(-301252980)) {
				res = UnitConverter3.ScaleToPoints(val, UnitConverter3.GetDpi());
			} else if (unit == StringTable.xjd(-301452304)) {
				res = UnitConverter3.InchesToPoints(val);
			} else if (unit == StringTable.xjd(-301265325)) {
				res = UnitConverter3.InchesToPoints(UnitConverter3.CmToInches(val));
			} else if (unit == StringTable.xjd(-301416426)) {
				res = UnitConverter3.InchesToPoints(UnitConverter3.MmToInches(val));
			} else if (unit == StringTable.xjd(-301423968)) {
				res = defLenUnits * (val / 100);
			} else if (unit == StringTable.xjd(-301268079) || unit == StringTable.xjd(-301267970)) {
				double hVal = defLenUnits * val;
				if (o == 0) {
					if (val > 1) {
						if (hVal <= 24.0) {
							res = hVal;
						}
					} else {
						res = hVal;
					}
				} else {
					res = hVal;
				}
			}
		}
		// The sign is applied only to a successful result, so "-" followed by bad text still
		// returns -100000 and not +100000.
		if (isNeg && res != -100000) {
			return -res;
		}
		return res;
	}

	/// <summary>
	/// Returns a zero-based page index for a picture or OLE object whose image can be used as is,
	/// or -1 when it cannot. Pict images return their index before the format, rotation and flip
	/// checks.
	/// </summary>
	public static int GetImageIndexForShape(Aspose.Cells.Drawing.Shape drawing, Aspose.Cells.Rendering.ImageOrPrintOptions options) {
		ImageSource2 pic = null;
		int pageIndex = -1;
		if (drawing.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.Picture) {
			var picture = drawing as Aspose.Cells.Drawing.Picture;
			pic = picture.cedp();
			// The shape stores a one-based page number, so subtracting 1 gives a zero-based index.
			// A stored 0 therefore yields -1.
			pageIndex = picture.cedq() - 1;
		} else if (drawing.MsoDrawingType == Aspose.Cells.Drawing.MsoDrawingType.OleObject) {
			var ole = drawing as Aspose.Cells.Drawing.OleObject;
			pic = ole.cebl();
			pageIndex = ole.cebm() - 1;
		}
		if (pic == null) {
			return -1;
		}
		// EXIF orientations 3, 6 and 8 require the angle from ArcMath.apfe to be 180, 90 and 270
		// respectively. Any other orientation skips this check.
		switch (ImageLoader.GetExifOrientation(pic)) {
			case 3:
				if (ArcMath.apfe((float)drawing.RotationAngle) != 180) {
					return -1;
				}
				break;
			case 6:
				if (ArcMath.apfe((float)drawing.RotationAngle) != 90) {
					return -1;
				}
				break;
			case 8:
				if (ArcMath.apfe((float)drawing.RotationAngle) != 270) {
					return -1;
				}
				break;
		}
		if (pic.Format == Aspose.Cells.Drawing.ImageType.Pict) {
			return pageIndex;
		}
		// When options.chbw is set, the image format has to equal the requested ImageType.
		if (options.chbw && pic.Format != options.ImageType) {
			return -1;
		}
		if (drawing.cejw()) {
			return -1;
		}
		if (drawing.RotationAngle != 0) {
			return -1;
		}
		if ((drawing.IsFlippedHorizontally || drawing.IsFlippedVertically)) {
			return -1;
		}
		// EMF and WMF images are only usable when options.chbw is set.
		if (pic.Format == Aspose.Cells.Drawing.ImageType.Emf || pic.Format == Aspose.Cells.Drawing.ImageType.Wmf) {
			if (!options.chbw) {
				return -1;
			}
			return pageIndex;
		}
		return pageIndex;
	}

	/// <summary>
	/// True when compSty has chxz set and a foreground color whose RGB is not white, or when chyu()
	/// is non-null and the style has borders. A null compSty is false.
	/// </summary>
	internal static bool HasVisibleFill(Style compSty, Style demandSty) {
		if (compSty == null) {
			return false;
		}
		if (compSty.chxz != 0) {
			System.Drawing.Color compColor = compSty.ForegroundColor;
			if (!compColor.IsEmpty) {
				// The mask drops alpha, so any fully white RGB counts as no visible fill whatever
				// its transparency.
				if ((0xFFFFFF & compColor.ToArgb()) != 0xFFFFFF) {
					System.Drawing.Color demColor = demandSty.ForegroundColor;
					if (demColor.IsEmpty) {
						return true;
					}
					return true;
				}
			}
		}
		if ((compSty.chyu() != null) && compSty.HasBorders) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Left-pads the number with zeros to length characters. For v 7 and length 3 the loop inserts
	/// twice, giving "007". Longer numbers are not cut.
	/// </summary>
	internal static string PadNumber(int v, int length) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder(length);
		string intStr = NumberFormatter.aped(v);
		sb.Append(intStr);
		for (int i = 0; intStr.Length < (length - i); i++) {
			sb.Insert(0, '0');
		}
		return sb.ToString();
	}

	/// <summary>
	/// Escapes each character through EscapeChar. Null returns null and empty returns empty. With
	/// isHTML true, EscapeChar returns an empty string for spaces, so spaces are removed from the
	/// output.
	/// </summary>
	internal static string EscapeHtml(string strText, bool isHTML) {
		if (strText == null) {
			return null;
		}
		if (strText.Length == 0) {
			return string.Empty;
		}
		System.Text.StringBuilder encodedText = new System.Text.StringBuilder(strText.Length);
		for (int i = 0; i < strText.Length; i++) {
			char ch = strText[i];
			string encodedString = EscapeChar(ch, isHTML);
			if (encodedString != null) {
				encodedText.Append(encodedString);
			} else {
				encodedText.Append(ch);
			}
		}
		return encodedText.ToString();
	}

	internal static string EscapeHtmlText(string strText) {
		return EscapeHtml(strText, false);
	}

	/// <summary>
	/// Maps &amp;, newline, CR, double quote, apostrophe, &lt; and &gt; to table entries. Any other
	/// character returns null so the caller copies it unchanged.
	/// </summary>
	private static string EscapeChar(char c, bool isHTML) {
		switch (c) {
			case '&':
				return StringTable.xjd(-301382472);
			case '\n':
				return StringTable.xjd(-301268002);
			case '\r':
				return StringTable.xjd(-301268022);
			case '"':
				return StringTable.xjd(-301353985);
			case '\'':
				return StringTable.xjd(-301224413);
			case '<':
				return StringTable.xjd(-301224762);
			case '>':
				return StringTable.xjd(-301224920);
			// An empty string is not null, so the caller appends nothing and the space disappears.
			case ' ':
				return isHTML ? "" : null;
		}
		return null;
	}

	/// <summary>
	/// Uses the same entries as EscapeChar for &amp;, newline, CR, double quote, &lt; and &gt;. It
	/// leaves the apostrophe alone and encodes a space as its own entry.
	/// </summary>
	private static string EncodeAttributeChar(char c) {
		switch (c) {
			case '&':
				return StringTable.xjd(-301382472);
			case '\n':
				return StringTable.xjd(-301268002);
			case '\r':
				return StringTable.xjd(-301268022);
			case '"':
				return StringTable.xjd(-301353985);
			case '<':
				return StringTable.xjd(-301224762);
			case '>':
				return StringTable.xjd(-301224920);
			case ' ':
				return StringTable.xjd(-301351517);
		}
		return null;
	}

	/// <summary>
	/// Reverses each entry that EncodeAttributeChar produces. The apostrophe entry from EscapeChar
	/// is not in the chain and stays encoded. Null returns null and empty returns empty.
	/// </summary>
	internal static string UnescapeHtmlEntities(string strText) {
		if (strText == null) {
			return null;
		}
		if (strText.Length == 0) {
			return string.Empty;
		}
		// The order of replacement matters. The ampersand entity is decoded last, so input
		// holding an escaped entity like "&amp;lt;" decodes only once.
		return strText.Replace(StringTable.xjd(-301268002), StringTable.xjd(-301373166))
		.Replace(StringTable.xjd(-301268022), StringTable.xjd(-301432539))
		.Replace(StringTable.xjd(-301353985), StringTable.xjd(-301352431))
		.Replace(StringTable.xjd(-301224762), StringTable.xjd(-301382652))
		.Replace(StringTable.xjd(-301224920), StringTable.xjd(-301382549))
		.Replace(StringTable.xjd(-301351517), StringTable.xjd(-301352415))
		.Replace(StringTable.xjd(-301382472), StringTable.xjd(-301358165));
	}

	/// <summary>
	/// Space, #, %, &amp;, +, /, = and ? all map to one and the same entry, so the encoding cannot
	/// be reversed to tell them apart.
	/// </summary>
	private static string EncodeUrlChar(char c) {
		switch (c) {
			case ' ':
			case '#':
			case '%':
			case '&':
			case '+':
			case '/':
			case '=':
			case '?':
				return StringTable.xjd(-301353922);
		}
		return null;
	}

	/// <summary>
	/// Null-preserving per-character encoder for attribute values. It is built like EscapeHtml but
	/// uses EncodeAttributeChar.
	/// </summary>
	internal static string EncodeAttributeValue(string strText) {
		if (strText == null) {
			return null;
		}
		if (strText.Length == 0) {
			return string.Empty;
		}
		System.Text.StringBuilder encodedText = new System.Text.StringBuilder(strText.Length);
		for (int i = 0; i < strText.Length; i++) {
			char ch = strText[i];
			string encodedString = EncodeAttributeChar(ch);
			if (encodedString != null) {
				encodedText.Append(encodedString);
			} else {
				encodedText.Append(ch);
			}
		}
		return encodedText.ToString();
	}

	/// <summary>
	/// Null-preserving per-character encoder for URL parts, using EncodeUrlChar.
	/// </summary>
	internal static string EncodeUrlPart(string strText) {
		if (strText == null) {
			return null;
		}
		if (strText.Length == 0) {
			return string.Empty;
		}
		System.Text.StringBuilder encodedText = new System.Text.StringBuilder(strText.Length);
		for (int i = 0; i < strText.Length; i++) {
			char ch = strText[i];
			string encodedString = EncodeUrlChar(ch);
			if (encodedString != null) {
				encodedText.Append(encodedString);
			} else {
				encodedText.Append(ch);
			}
		}
		return encodedText.ToString();
	}

	/// <summary>
	/// Gives an underline style entry for the four underline kinds. None and any other value give
	/// an empty string.
	/// </summary>
	internal static string GetUnderlineCss(FontUnderlineType fut) {
		switch (fut) {
			case FontUnderlineType.Double:
				return StringTable.xjd(-301268026);
			case FontUnderlineType.DoubleAccounting:
				return StringTable.xjd(-301268222);
			case FontUnderlineType.Single:
				return StringTable.xjd(-301268805);
			case (FontUnderlineType.Accounting):
				return StringTable.xjd(-301268838);
			case FontUnderlineType.None:
				return string.Empty;
		}
		return string.Empty;
	}

	/// <summary>
	/// Horizontal alignment to a table entry. Unknown values give null. Left, Right and Center use
	/// different entries from GetTextAlignCss, while the other five cases share them.
	/// </summary>
	internal static string GetHorizontalAlignCss(TextAlignmentType vAlign) {
		switch (vAlign) {
			case TextAlignmentType.Center:
				return StringTable.xjd(-301268772);
			case TextAlignmentType.Distributed:
				return StringTable.xjd(-301268796);
			case TextAlignmentType.Justify:
				return StringTable.xjd(-301268953);
			case (TextAlignmentType.Left):
				return StringTable.xjd(-301268978);
			case TextAlignmentType.Right:
				return StringTable.xjd(-301268880);
			case TextAlignmentType.CenterAcross:
				return StringTable.xjd(-301268903);
			case TextAlignmentType.Fill:
				return StringTable.xjd(-301268550);
			case TextAlignmentType.General:
				return StringTable.xjd(-301268564);
		}
		return null;
	}

	/// <summary>
	/// Parses alignment names by length and, for length four, by first character, then compares
	/// exactly, so case matters. Null and any unmatched text give General.
	/// </summary>
	internal static Aspose.Cells.TextAlignmentType ParseHorizontalAlignment(string strVAlign) {
		if (strVAlign != null) {
			switch (strVAlign.Length) {
				case 4:
					switch (strVAlign[0]) {
						case 'l':
							if (strVAlign == StringTable.xjd(-301364575)) {
								return TextAlignmentType.Left;
							}
							break;
						case 'f':
							if (strVAlign == StringTable.xjd(-301252996)) {
								return TextAlignmentType.Fill;
							}
							break;
					}
					break;
				case 5:
					if (strVAlign == StringTable.xjd(-301364588)) {
						return TextAlignmentType.Right;
					}
					break;
				case 6:
					if (strVAlign == StringTable.xjd(-301417452)) {
						return TextAlignmentType.Center;
					}
					break;
				case 7:
					if (strVAlign == StringTable.xjd(-301253104)) {
						return TextAlignmentType.Justify;
					}
					break;
				case 11:
					if (strVAlign == StringTable.xjd(-301253086)) {
						return TextAlignmentType.Distributed;
					}
					break;
				case 13:
					if (strVAlign == StringTable.xjd(-301253015)) {
						return TextAlignmentType.CenterAcross;
					}
					break;
			}
		}
		return TextAlignmentType.General;
	}

	/// <summary>
	/// Compares with ==, so null is handled and falls to Bottom, as does any unmatched text. The
	/// Distributed and Justify entries are the ones ParseHorizontalAlignment uses, but Center is
	/// matched against a different entry.
	/// </summary>
	internal static Aspose.Cells.TextAlignmentType ParseVerticalAlignment(string strVAlign) {
		if (strVAlign == StringTable.xjd(-301253055)) {
			return TextAlignmentType.Center;
		}
		if (strVAlign == StringTable.xjd(-301253086)) {
			return TextAlignmentType.Distributed;
		}
		if (strVAlign == StringTable.xjd(-301253104)) {
			return TextAlignmentType.Justify;
		}
		if (strVAlign == StringTable.xjd(-301364578)) {
			return TextAlignmentType.Top;
		}
		return TextAlignmentType.Bottom;
	}

	/// <summary>
	/// Vertical alignment to a table entry. Values other than the five listed give an empty string.
	/// </summary>
	internal static string GetVerticalAlignCss(TextAlignmentType vAlign) {
		switch (vAlign) {
			case TextAlignmentType.Bottom:
				return StringTable.xjd(-301268597);
			case TextAlignmentType.Center:
				return StringTable.xjd(-301268489);
			case TextAlignmentType.Distributed:
				return StringTable.xjd(-301268525);
			case TextAlignmentType.Justify:
				return StringTable.xjd(-301268686);
			case TextAlignmentType.Top:
				return StringTable.xjd(-301268707);
		}
		return string.Empty;
	}

	/// <summary>
	/// Same case set as GetHorizontalAlignCss, with its own entries for Left, Right and Center.
	/// </summary>
	internal static string GetTextAlignCss(TextAlignmentType align) {
		switch (align) {
			case TextAlignmentType.Center:
				return StringTable.xjd(-301268732);
			case TextAlignmentType.Distributed:
				return StringTable.xjd(-301268796);
			case TextAlignmentType.Justify:
				return StringTable.xjd(-301268953);
			case TextAlignmentType.Left:
				return StringTable.xjd(-301268633);
			case TextAlignmentType.Right:
				return StringTable.xjd(-301268660);
			case TextAlignmentType.CenterAcross:
				return StringTable.xjd(-301268903);
			case TextAlignmentType.Fill:
				return StringTable.xjd(-301268550);
			case TextAlignmentType.General:
				return StringTable.xjd(-301268564);
		}
		return null;
	}

	/// <summary>
	/// Shares the Distributed and Justify entries with GetVerticalAlignCss but has its own entries
	/// for Bottom, Center and Top.
	/// </summary>
	internal static string GetLegacyVerticalAlign(TextAlignmentType align) {
		switch (align) {
			case TextAlignmentType.Bottom:
				return StringTable.xjd(-301267288);
			case TextAlignmentType.Center:
				return StringTable.xjd(-301267310);
			case TextAlignmentType.Distributed:
				return StringTable.xjd(-301268525);
			case TextAlignmentType.Justify:
				return StringTable.xjd(-301268686);
			case TextAlignmentType.Top:
				return StringTable.xjd(-301267207);
		}
		return string.Empty;
	}

	/// <summary>
	/// The product is computed in int before it widens to long, so w above 67,108,863 or below
	/// -67,108,864 wraps first.
	/// </summary>
	internal static long ScaleBy32(int w) {
		return (w * 32);
	}

	/// <summary>
	/// Resolves a hyperlink to a sheet name and a cell area when cfpw returns 2. It returns false
	/// with both outputs set in every other case, and when anything inside throws.
	/// </summary>
	internal static bool TryResolveHyperlink(WorksheetCollection sheets, Hyperlink drawing, out string cellRange, out CellArea valueRange) {
		if (drawing.cfpw(sheets) == 2) {
			try {
				string address = drawing.Address;
				// An address without '!' is looked up among sheets.cjcq by exact text. The first
				// match's RefersTo replaces it.
				if (address.IndexOf('!') == -1) {
					for (int i = 0; i < sheets.cjcq.Count; i++) {
						var name = sheets.cjcq[i];
						if ((name.Text).Equals(drawing.Address)) {
							address = name.RefersTo;
							break;
						}
					}
				}
				// This null exit sets valueRange to CellArea.cblj. The other failure paths below
				// use default(CellArea).
				if (address == null) {
					cellRange = null;
					valueRange = CellArea.cblj;
					return false;
				}
				string[] splitString = address.Split('!');
				// The address needs exactly one '!' with text on both sides. "Sheet1!A1"
				// qualifies, but "!A1" and "a!b!c" do not.
				if ((splitString.Length == 2) && (!string.IsNullOrEmpty(splitString[0])) && (!string.IsNullOrEmpty(splitString[1]))) {
					bool isAreaStr = false;
					int indexChar = splitString[1].IndexOf(':');
					// A cell part with no colon may be a name. If GetRangeByName finds a range,
					// its address text replaces the part before the colon check runs again.
					if (indexChar == -1) {
						Range range = sheets.GetRangeByName(address);
						if (range != null) {
							splitString[1] = range.chad().cbll();
						}
						indexChar = splitString[1].IndexOf(':');
					}
					// With a colon, both ends must be valid cell addresses. Without one, the whole
					// part must be.
					if (indexChar != -1) {
						string leftString = splitString[1].Substring(0, indexChar);
						string rightString = splitString[1].Substring(indexChar + 1);
						isAreaStr = SheetHelpers.IsValidCellAddress(leftString) && SheetHelpers.IsValidCellAddress(rightString);
					} else {
						isAreaStr = SheetHelpers.IsValidCellAddress(splitString[1]);
					}
					if (isAreaStr) {
						cellRange = splitString[0];
						cellRange = cellRange.Trim(QuoteTrimChars); //To remove ' at begin and '= at end.
						valueRange = (CellArea)CellArea.cbll(splitString[1], true);
						return true;
					}
				}
			}
			catch {}
		}
		// Reached when cfpw is not 2, when an exception is swallowed, or when the address did not
		// form a valid area.
		cellRange = null;
		valueRange = default(CellArea);
		return false;
	}

	/// <summary>
	/// Prefixes the area's text from cblo() with a fixed table entry.
	/// </summary>
	internal static string GetCellAreaReference(CellArea cellArea) {
		return StringTable.xjd(-301267231) + cellArea.cblo();
	}

	/// <summary>
	/// Escapes each character through EscapeFormulaChar. Null and empty both give an empty string,
	/// unlike the HTML escapers, which keep null.
	/// </summary>
	internal static string EscapeFormulaString(string v) {
		if ((v == null) || (v.Length == 0)) {
			return string.Empty;
		}
		System.Text.StringBuilder s = new System.Text.StringBuilder(v.Length);
		for (int i = 0; i < v.Length; i++)
		{
			char c = v[i];
			s.Append(EscapeFormulaChar(c));
		}
		return s.ToString();
	}

	/// <summary>
	/// Newline, CR and quotes get the prefix entry plus NumberFormatter.apej of the character.
	/// Delimiters get the prefix plus the character itself. Other characters are copied.
	/// </summary>
	private static string EscapeFormulaChar(char c) {
		if (NeedsEscape(c)) {
			return StringTable.xjd(-301423976) + NumberFormatter.apej(c);
		} else if (IsDelimiterChar(c)) {
			return StringTable.xjd(-301423976) + c;
		} 
		return c.ToString();
	}

	/// <summary>
	/// The characters written in the coded form by EscapeFormulaChar.
	/// </summary>
	internal static bool NeedsEscape(char c) {
		switch (c) {
			case '\n':
			case '\r':
			case '"':
			case '\'':
				return true;
		}
		return false;
	}

	/// <summary>
	/// Punctuation that EscapeFormulaChar prefixes but otherwise keeps literally.
	/// </summary>
	internal static bool IsDelimiterChar(char c) {
		switch (c) {
			case '#':
			case '(':
			case ')':
			case ',':
			case '.':
			case '/':
			case ':':
			case ';':
			case '@':
			case '[':
			case '\\':
			case ']':return true;
		}
		return false;
	}

	/// <summary>
	/// ASCII letters and digits only. Accented and other Unicode letters return false.
	/// </summary>
	internal static bool IsAlphanumeric(char c) {
		if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z')) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Joins font, border and fill CSS for the condition's style. If the result ends with the table
	/// entry tested here, one character is removed from the end.
	/// </summary>
	internal static string GetConditionalStyleCss(FormatCondition formatCond, HtmlSaveOptions options) {
		var stylizeSty = formatCond.Style;
		string fontStr = GetFontCss(stylizeSty, options);
		string borderStr = GetBorderCss(stylizeSty);
		string backgroundStr = GetFillCss(stylizeSty);
		string summaryText = fontStr + borderStr + backgroundStr;
		if (summaryText.EndsWith(StringTable.xjd(-301351693))) {
			summaryText = summaryText.Substring(0, summaryText.Length - 1);
		}
		return summaryText;
	}

	/// <summary>
	/// Empty unless the Font flag is modified. Color, weight, underline and strike are emitted only
	/// when their own flags are set, but italic is emitted whenever the font is italic.
	/// </summary>
	internal static string GetFontCss(Style sty, HtmlSaveOptions options) {
		if (!sty.IsModified(StyleModifyFlag.Font)) {
			return string.Empty;
		}
		Font font = sty.Font;
		System.Text.StringBuilder attrBuilder = new System.Text.StringBuilder(100);
		if (sty.IsModified(StyleModifyFlag.FontColor)) {
			// When font.cfew() is true a fixed entry is written. Otherwise the prefix, the color
			// text from EnumStringConverter.adba and ';' are written.
			if (font.cfew()) {
				attrBuilder.Append(StringTable.xjd(-301267245));
			} else {
				attrBuilder.Append(StringTable.xjd(-301259797)).Append(EnumStringConverter.adba(font.Color)).Append(';');
			}
		}
		if (font.IsItalic) {
			attrBuilder.Append(StringTable.xjd(-301259803));
		}
		if (sty.IsModified(StyleModifyFlag.FontWeight)) {
			if (font.IsBold) {
				attrBuilder.Append(StringTable.xjd(-301267397));
			} else {
				attrBuilder.Append(StringTable.xjd(-301267412));
			}
		}
		// The property prefix for underline depends on whether the output is HTML5. The value
		// comes from EnumNames.bbhq.
		if (sty.IsModified(StyleModifyFlag.FontUnderline)) {
			string underStr = EnumNames.bbhq(font.Underline);
			string decoPrefix = ((options.HtmlVersion == HtmlVersion.Html5)) ? StringTable.xjd(-301267344) : StringTable.xjd(-301267435);
			attrBuilder.Append(decoPrefix).Append(underStr).Append(';');
		}
		if (sty.IsModified(StyleModifyFlag.FontStrike)) {
			if (font.IsStrikeout) {
				attrBuilder.Append(StringTable.xjd(-301267374));
			} else {
				attrBuilder.Append(StringTable.xjd(-301267022));
			}
		}
		return attrBuilder.ToString();
	}

	/// <summary>
	/// Empty unless the Borders flag is modified. A style with borders writes top, right, bottom
	/// and left in that order. Otherwise a single fixed entry is written.
	/// </summary>
	internal static string GetBorderCss(Style sty) {
		if (!sty.IsModified(StyleModifyFlag.Borders)) {
			return string.Empty;
		}
		System.Text.StringBuilder attrBuilder = new System.Text.StringBuilder(100);
		if (sty.HasBorders) {
			attrBuilder.Append(StringTable.xjd(-301260230)).Append(EnumNames.bbhq(sty, BorderType.TopBorder)).Append(';');
			attrBuilder.Append(StringTable.xjd(-301260248)).Append(EnumNames.bbhq(sty, BorderType.RightBorder)).Append(';');
			attrBuilder.Append(StringTable.xjd(-301260260)).Append(EnumNames.bbhq(sty, BorderType.BottomBorder)).Append(';');
			attrBuilder.Append(StringTable.xjd(-301260281)).Append(EnumNames.bbhq(sty, BorderType.LeftBorder)).Append(';');
		} else {
			attrBuilder.Append(StringTable.xjd(-301257646));
		}
		return attrBuilder.ToString();
	}

	/// <summary>
	/// Any of the Pattern, BackgroundColor or ForegroundColor flags makes the whole fill text come
	/// from EnumNames.bbhq.
	/// </summary>
	internal static string GetFillCss(Style sty) {
		if (sty.IsModified(StyleModifyFlag.Pattern) || sty.IsModified(StyleModifyFlag.BackgroundColor) || sty.IsModified(StyleModifyFlag.ForegroundColor)) {
			return EnumNames.bbhq(sty);
		}
		return string.Empty;
	}

	/// <summary>
	/// A leading '=' drops the sign and attribute-encodes the rest. Text that DoubleFormatter.stv
	/// accepts is returned as is. Anything else is wrapped in the entry that UnescapeHtmlEntities
	/// writes for the double-quote entity.
	/// </summary>
	internal static string FormatFormulaOrText(string str) {
		if ((str == null) || (str.Length == 0)) {
			return string.Empty;
		}
		if (str[0] == '=') {
			return EncodeAttributeValue(str.Substring(1));
		}
		if (DoubleFormatter.stv(str)) {
			return str;
		}
		return StringTable.xjd(-301352431) + str + StringTable.xjd(-301352431);
	}

	/// <summary>
	/// Returns the operator text for cell-value conditions that have an operator, a fixed entry for
	/// each of the four text conditions, and null for every other condition.
	/// </summary>
	internal static string GetConditionOperatorText(FormatCondition formatCond) {
		string basStr = null;
		if ((formatCond.Type == FormatConditionType.CellValue) && (formatCond.cfgq != OperatorType.None)) {
			basStr = EnumNames.bbhq(formatCond.cfgq);
		} else if (formatCond.Type == FormatConditionType.ContainsText) {
			basStr = StringTable.xjd(-301267044);
		} else if (formatCond.Type == FormatConditionType.NotContainsText) {
			basStr = StringTable.xjd(-301267071);
		} else if (formatCond.Type == FormatConditionType.BeginsWith) {
			basStr = StringTable.xjd(-301266953);
		} else if (formatCond.Type == FormatConditionType.EndsWith) {
			basStr = StringTable.xjd(-301266970);
		}
		return basStr;
	}

	/// <summary>
	/// Builds the HTML for a cell's text. It escapes &amp;, &lt; and &gt; as htmlEncode and isStyle
	/// choose, turns line breaks into entries, replaces runs of spaces with spacing markup, and
	/// drops control characters 28 to 31 and U+009F. A split width marker is placed where the
	/// cell's SplitStart says. Null and empty are returned unchanged and are not cached.
	/// </summary>
	internal static string EncodeCellText(string value, HtmlCell dataType, bool isStyle, System.Collections.Hashtable strInfos, TextWidthCalculator strBuilder, bool htmlEncode) {
		if (value == null) {
			return null;
		}

		if (value.Length == 0) {
			return value;
		}
		// Results are cached in strInfos by input text. The key is the text as passed in, before
		// the split trimming changes value.
		string cacheKey = value;
		// A hit returns the earlier result unchanged, so later differences in dataType or flags do
		// not change the output for the same text.
		object obj = strInfos[value];
		if (obj != null) {
			return (string)obj;
		}

		Style style = dataType.CellStyle;
		int allBlankCount = dataType.SplitLength;
		CellValueType morphine = dataType.ValueType;
		bool isRich = dataType.AnchorCell.IsRichText();
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		ExportContext6 ctxt = dataType.Row.afvp.bqjr;
		// This call's result is not used. The same method is called again inside each space run,
		// where its result picks the opening markup.
		ctxt.bsaf();
		int begin;
		bool isFirstLine = false, needNewLine = false;
		// SplitStart 0 removes SplitLength leading characters and writes a marker as wide as that
		// many spaces, measured with the cell style and converted by PixelsToPoints.
		if (dataType.SplitStart == 0) {
			//trim the white space at the beginning
			value = value.Substring(dataType.SplitLength);
			sb.Append(StringTable.xjd(-301258140));
			sb.Append(StringTable.xjd(-301257321));
			sb.Append(strBuilder.PixelsToPoints(dataType.Row.afvr.StyleTextWidth(dataType.CellStyle, new string(' ', allBlankCount))));
			sb.Append(StringTable.xjd(-301266985));
		} else if (dataType.SplitStart > 0) {
			value = value.Substring(0, dataType.SplitStart) + value.Substring(dataType.SplitStart + allBlankCount);
		}
		int len = value.Length;
		FontMetrics font = null;
		// When ctxt.brzr.cfoz() is true, the font metrics are looked up and the wrapped-text flag
		// is passed to them before any text is written.
		if (ctxt.brzr.cfoz()) {
			font = FontCatalog.atnc().auca(dataType.CellStyle.Font.cfeg, dataType.CellStyle.Font.cffa(), false);
			ctxt.brzx.anyc(font).ude(dataType.WrappedText);
		}
		string whitespace = htmlEncode ? StringTable.xjd(-301267004) : StringTable.xjd(-301351517);
		// For fonts with cfdx 134, the space replacement switches to the other pair of entries.
		// This happens only when the font family list lacks the tested entry and two sample
		// strings measure the same in bold.
		if (((style.Font.cfdx == 134)) && ((((style.Font.cfes() != 2)) || ((((style.Font.cfes() == 2)) && (morphine == CellValueType.IsNumeric)))))){
			if (!FontCatalog.atnc().amyb(style.Font.cfeg).Contains(StringTable.xjd(-301431050))) {
				int eaWidth = strBuilder.BoldFontTextWidth(style.Font, StringTable.xjd(-301352415));
				int pWidth = strBuilder.BoldFontTextWidth(style.Font, StringTable.xjd(-301267145));
				if (eaWidth == pWidth) {
					whitespace = htmlEncode ? StringTable.xjd(-301267154) : StringTable.xjd(-301224439);
				}
			}
		}
		bool isJustify = style.VerticalAlignment == Aspose.Cells.TextAlignmentType.Justify;
		var lastLoc = -1;
		for (begin = 0; begin < len; begin++) {
			char c = value[begin];
			if (dataType.SplitStart > 0 && begin == dataType.SplitStart) {
				sb.Append(StringTable.xjd(-301258140));
				sb.Append(StringTable.xjd(-301257321));
				sb.Append(strBuilder.PixelsToPoints(dataType.Row.afvr.StyleTextWidth(dataType.CellStyle, new string(' ', allBlankCount))));
				sb.Append(StringTable.xjd(-301266985));
			}
			// U+009F is dropped without output.
			if (c == '\u009F') {
				continue;
			}
			// An & directly followed by '#' is copied raw so that numeric character references
			// survive. Any other & is encoded.
			if (c == '&') {
				if (begin < len - 1 && value[begin + 1] == '#') {
					sb.Append(c);
					continue;
				}
				sb.Append(htmlEncode ? StringTable.xjd(-301267175) : StringTable.xjd(-301382472));
				continue;
			} else if (c == '<') {
				if (isStyle)	{
					sb.Append(htmlEncode ? StringTable.xjd(-301267179) : StringTable.xjd(-301224762));
				} else {
					sb.Append(c);
				}
				continue;
			} else if (c == '>') {
				if (isStyle)	{
					sb.Append(htmlEncode ? StringTable.xjd(-301267199) : StringTable.xjd(-301224920));
				} else {
					sb.Append(c);
				}
				continue;
			} else if (c == '\n') {
				if (isJustify) {
					if (sb.Length > 0) {
						sb.Append(StringTable.xjd(-301211322));
						needNewLine = true;
					}
					sb.Append(StringTable.xjd(-301267075));
					isFirstLine = true;
				} else {
					sb.Append(StringTable.xjd(-301211382));
				}
				continue;
			} else if (c == '\r') {
				if (begin + 1 >= len || value[begin + 1] != '\n') {
					sb.Append(StringTable.xjd(-301267091));
				}
				continue;
			} else if (c == ' ') {
				bool isFirtSpaceWithoutTable = true;
				int tdIndex = -1;
				lastLoc = begin;
				for (begin += 1; begin < len; begin++) {
					if (value[begin] != ' ') {
						begin--;
						break;
					}
					if (isFirtSpaceWithoutTable) {
						if (ctxt.bsaf()) {
							sb.Append(StringTable.xjd(-301267111));
						} else {
							sb.Append(StringTable.xjd(-301267792));
						}
						// Records the position two characters before the end of the opening, so
						// the wrap entry can be inserted inside the opening later.
						tdIndex = sb.Length - 2;
						isFirtSpaceWithoutTable = false;
					}
					sb.Append(whitespace);
				}

				// The last space of a run, or a single space, writes the whitespace entry at the
				// end of the text or at index 0. Elsewhere it writes the plain entry.
				sb.Append((begin == len || begin == 0) ? whitespace : StringTable.xjd(-301352415));
				// A trailing run on wrapped, non-rich text gets an extra entry inside its opening
				// when it started at least ten characters before the end.
				if (style.IsTextWrapped && begin == len && tdIndex >= 0 && (len - lastLoc) >= 10 && !isRich)
				{
					sb.Insert(tdIndex, StringTable.xjd(-301267831));
				}
				if (isFirtSpaceWithoutTable) {
					continue;
				}
				// Only a run of two or more spaces has an opening, so only such a run needs this
				// closing.
				sb.Append(StringTable.xjd(-301257777));
				continue;
			} else if (c < 28 || c > 31) {
				sb.Append(c);
			}
		}

		// Adds the prefix when a justified line was split, and the closing when a line was opened
		// by a newline.
		if (isJustify) {
			if (needNewLine)
			{
				sb.Insert(0, StringTable.xjd(-301400278));
			}
			if (isFirstLine)
			{
				sb.Append(StringTable.xjd(-301211322));
			}
		}

		string r = sb.ToString();
		strInfos[cacheKey] = r;
		return r;
	}

	/// <summary>
	/// 72.0f makes the arithmetic single-precision before the result widens to double. 48 at 96 DPI
	/// gives 36.
	/// </summary>
	public static double ConvertToPoints(int dpi, int pt) {
		return pt * 72.0f / dpi;
	}

	/// <summary>
	/// Adds 0.5 and truncates toward zero. 72 points at 96 DPI gives 96, and a value that works out
	/// to -0.7 gives 0.
	/// </summary>
	public static int ConvertFromPoints(int dpi, double inch) {
		return (int)(inch * dpi / 72.0 + 0.5);
	}

	/// <summary>
	/// Each listed drawing type has its own entry. Every other type gets the fallback entry.
	/// </summary>
	public static string GetDrawingTypeName(Aspose.Cells.Drawing.MsoDrawingType type) {
		switch (type) {
			case Aspose.Cells.Drawing.MsoDrawingType.Arc:
				return StringTable.xjd(-301267714);
			case Aspose.Cells.Drawing.MsoDrawingType.Button:
				return StringTable.xjd(-301267733);
			case Aspose.Cells.Drawing.MsoDrawingType.CellsDrawing:
				return StringTable.xjd(-301267739);
			case Aspose.Cells.Drawing.MsoDrawingType.Chart:
				return StringTable.xjd(-301267767);
			case Aspose.Cells.Drawing.MsoDrawingType.CheckBox:
				return StringTable.xjd(-301267772);
			case Aspose.Cells.Drawing.MsoDrawingType.ComboBox:
				return StringTable.xjd(-301267916);
			case Aspose.Cells.Drawing.MsoDrawingType.Comment:
				return StringTable.xjd(-301267932);
			case Aspose.Cells.Drawing.MsoDrawingType.DialogBox:
				return StringTable.xjd(-301267947);
			case Aspose.Cells.Drawing.MsoDrawingType.Group:
				return StringTable.xjd(-301267964);
			case Aspose.Cells.Drawing.MsoDrawingType.GroupBox:
				return StringTable.xjd(-301267849);
			case Aspose.Cells.Drawing.MsoDrawingType.Label:
				return StringTable.xjd(-301267865);
			case Aspose.Cells.Drawing.MsoDrawingType.Line:
				return StringTable.xjd(-301267886);
			case Aspose.Cells.Drawing.MsoDrawingType.ListBox:
				return StringTable.xjd(-301267890);
			case Aspose.Cells.Drawing.MsoDrawingType.OleObject:
				return StringTable.xjd(-301267521);
			case Aspose.Cells.Drawing.MsoDrawingType.Picture:
				return StringTable.xjd(-301267538);
			case Aspose.Cells.Drawing.MsoDrawingType.Oval:
				return StringTable.xjd(-301267553);
			case Aspose.Cells.Drawing.MsoDrawingType.Polygon:
				return StringTable.xjd(-301267573);
			case Aspose.Cells.Drawing.MsoDrawingType.RadioButton:
				return StringTable.xjd(-301267580);
			case Aspose.Cells.Drawing.MsoDrawingType.Rectangle:
				return StringTable.xjd(-301267479);
			case Aspose.Cells.Drawing.MsoDrawingType.ScrollBar:
				return StringTable.xjd(-301267496);
			case Aspose.Cells.Drawing.MsoDrawingType.Spinner:
				return StringTable.xjd(-301267505);
			case Aspose.Cells.Drawing.MsoDrawingType.TextBox:
				return StringTable.xjd(-301267656);
			case Aspose.Cells.Drawing.MsoDrawingType.SmartArt:
				return StringTable.xjd(-301267671);
		}
		return StringTable.xjd(-301267687);
	}

	/// <summary>
	/// Dotted and Hair share an entry. When isSameBorderStyle is true, the dash-dot kinds collapse
	/// to the Dashed or MediumDashed entries. Values not listed throw CellsException.
	/// </summary>
	public static string GetBorderStyleName(CellBorderType type, bool isSameBorderStyle) {
		switch (type) {
			case CellBorderType.None:
				return StringTable.xjd(-301365065);
			case CellBorderType.Thin:
				return StringTable.xjd(-301267692);
			case CellBorderType.Medium:
				return StringTable.xjd(-301267708);
			case CellBorderType.Dashed:
				return StringTable.xjd(-301267596);
			case CellBorderType.Dotted:
				return StringTable.xjd(-301267621);
			case CellBorderType.Thick:
				return StringTable.xjd(-301267638);
			case CellBorderType.Double:
				return StringTable.xjd(-301262150);
			case CellBorderType.Hair:
				return StringTable.xjd(-301267621);
			case CellBorderType.MediumDashed:
				return StringTable.xjd(-301262167);
			case CellBorderType.DashDot:
				if (isSameBorderStyle) {
					return StringTable.xjd(-301267596);
				}
				return StringTable.xjd(-301262184);
			case CellBorderType.MediumDashDot:
				if (isSameBorderStyle) {
					return StringTable.xjd(-301262167);
				}
				return StringTable.xjd(-301262195);
			case CellBorderType.DashDotDot:
				if (isSameBorderStyle) {
					return StringTable.xjd(-301267596);
				}
				return StringTable.xjd(-301262094);
			case CellBorderType.MediumDashDotDot:
				if (isSameBorderStyle) {
					return StringTable.xjd(-301262167);
				}
				return StringTable.xjd(-301262117);
			case CellBorderType.SlantedDashDot:
				if (isSameBorderStyle) {
					return StringTable.xjd(-301262167);
				}
				return StringTable.xjd(-301262132);
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301262295) + type.ToString());
	}

	/// <summary>
	/// Three width entries: thin kinds, medium kinds, and Thick and Double together. Any other
	/// value, None included, gets the thin entry.
	/// </summary>
	public static string GetBorderCssWidth(CellBorderType type) {
		switch (type) {
			case CellBorderType.Thin:
			case CellBorderType.Dashed:
			case CellBorderType.Dotted:
			case CellBorderType.Hair:
			case CellBorderType.DashDot:
			case CellBorderType.DashDotDot:
			case CellBorderType.SlantedDashDot:
				return StringTable.xjd(-301362082);
			case CellBorderType.Medium:
			case CellBorderType.MediumDashed:
			case CellBorderType.MediumDashDot:
			case CellBorderType.MediumDashDotDot:
				return StringTable.xjd(-301377800);
			case CellBorderType.Thick:
				return StringTable.xjd(-301262335);
			case CellBorderType.Double:
				return StringTable.xjd(-301262335);
		}
		return StringTable.xjd(-301362082);
	}

	/// <summary>
	/// Returns null for the solid kinds and None. SlantedDashDot gives the same result as DashDot.
	/// </summary>
	public static string GetBorderDashStyle(CellBorderType type, bool isSameBorderStyle) {
		switch (type) {
			case CellBorderType.Dashed:
			case CellBorderType.MediumDashed:
				return StringTable.xjd(-301262215);
			case CellBorderType.Dotted:
			case CellBorderType.Hair:
				return StringTable.xjd(-301262217);
			case CellBorderType.DashDot:
			case CellBorderType.MediumDashDot:
				if (isSameBorderStyle) {
					return StringTable.xjd(-301262215);
				}
				return StringTable.xjd(-301262227);
			case CellBorderType.DashDotDot:
			case CellBorderType.MediumDashDotDot:
				if (isSameBorderStyle) {
					return StringTable.xjd(-301262215);
				}
				return StringTable.xjd(-301262241);
			case CellBorderType.SlantedDashDot:
				if (isSameBorderStyle) {
					return StringTable.xjd(-301262215);
				}
				return StringTable.xjd(-301262227);
		}
		return null;
	}

	/// <summary>
	/// None gives a fixed entry. Otherwise the style name is followed by either a color prefix and
	/// the color text, or a fixed entry when border.cbia.bfas() is true.
	/// </summary>
	public static string GetBorderSideCss(Style sty, BorderType borderType, bool isSameBorderStyle) {
		Border border = sty.Borders[borderType];
		CellBorderType lineStyle = border.LineStyle;
		if ( lineStyle== CellBorderType.None) {
			return StringTable.xjd(-301365065);
		}
		System.Text.StringBuilder sb = new System.Text.StringBuilder(GetBorderStyleName(lineStyle, isSameBorderStyle));
		if (!border.cbia.bfas()) {
			sb.Append(StringTable.xjd(-301254445)).Append(EnumStringConverter.adba(border.Color));
		} else {
			sb.Append(StringTable.xjd(-301262259));
		}
		return sb.ToString();
	}

	/// <summary>
	/// Compares only fill-related parts: runtime type, colors, theme colors, the chxv and chxw
	/// values, and Pattern. Fonts, borders and alignment play no part. Two nulls are equal and a
	/// single null is not.
	/// </summary>
	public static bool StylesEqual(Style sty1, Style sty2) {
		if ((sty1 == null) && (sty2 == null)) {
			return true;
		}

		if ((sty1 == null) && (sty2 != null)) {
			return false;
		}
		if ((sty1 != null) && (sty2 == null)) {
			return false;
		}

		if (sty1.GetType() != sty2.GetType()) {
			return false;
		}

		// RGB is compared only when both colors are non-empty. An empty color on either side skips
		// the check, and alpha is ignored.
		if ((!sty1.BackgroundColor.IsEmpty) && (!sty2.BackgroundColor.IsEmpty)) {
			if ((sty1.BackgroundColor.ToArgb() & 0xFFFFFF) != (sty2.BackgroundColor.ToArgb() & 0xFFFFFF)) {
				return false;
			}
		}
		// Theme colors are compared by ColorType alone, and only when both exist.
		if ((sty1.BackgroundThemeColor != null) && (sty2.BackgroundThemeColor != null) && sty1.BackgroundThemeColor.ColorType != sty2.BackgroundThemeColor.ColorType) {
			return false;
		}
		if ((sty1.chxv != null) && (sty2.chxv != null) && !sty1.chxv.bfar(sty2.chxv)) {
			return false;
		}
		if ((!sty1.ForegroundColor.IsEmpty) && (!sty2.ForegroundColor.IsEmpty)) {
			if ((sty1.ForegroundColor.ToArgb() & 0xFFFFFF) != (sty2.ForegroundColor.ToArgb() & 0xFFFFFF)) {
				return false;
			}
		}

		if ((sty1.ForegroundThemeColor != null) && (sty2.ForegroundThemeColor != null) && sty1.ForegroundThemeColor.ColorType != sty2.ForegroundThemeColor.ColorType) {
			return false;
		}
		if ((sty1.chxw != null) && (sty2.chxw != null) && !sty1.chxw.bfar(sty2.chxw)) {
			return false;
		}
		// Pattern is the only property that is always compared.
		if (sty1.Pattern != sty2.Pattern) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Numeric weight per border kind. Double ranks heaviest at 4, above Thick at 3. Values not
	/// listed throw CellsException.
	/// </summary>
	public static int GetBorderWeight(CellBorderType bt) {
		switch (bt) {
			case CellBorderType.None:
				return 0;
			case CellBorderType.Thin:
				return 1;
			case CellBorderType.Medium:
				return 2;
			case CellBorderType.Dashed:
				return 1;
			case CellBorderType.Dotted:
				return 1;
			case CellBorderType.Thick:
				return 3;
			case CellBorderType.Double:
				return 4;
			case CellBorderType.Hair:
				return 1;
			case CellBorderType.MediumDashed:
				return 2;
			case CellBorderType.DashDot:
				return 1;
			case CellBorderType.MediumDashDot:
				return 2;
			case CellBorderType.DashDotDot:
				return 1;
			case CellBorderType.MediumDashDotDot:
				return 2;
			case CellBorderType.SlantedDashDot:
				return 2;
		}
		throw new CellsException(ExceptionType.InvalidData, StringTable.xjd(-301262295) + bt.ToString());
	}

	/// <summary>
	/// Any value other than the four listed returns the same entry as Self.
	/// </summary>
	public static string GetLinkTargetName(HtmlLinkTargetType target) {
		switch (target) {
			case HtmlLinkTargetType.Blank:
				return StringTable.xjd(-301261901);
			case (HtmlLinkTargetType.Parent):
				return StringTable.xjd(-301261906);
			case (HtmlLinkTargetType.Self):
				return StringTable.xjd(-301261928);
			case HtmlLinkTargetType.Top:
				return StringTable.xjd(-301261932);
		}
		return StringTable.xjd(-301261928);
	}

	public static double ParseDoubleInvariant(string strValue) {
		if (strValue == null) {
			return 0.0d;
		}
		return Convert.ToDouble(strValue, new System.Globalization.NumberFormatInfo());
	}

	/// <summary>
	/// Trims each element and joins them with the delimiter. A one-element array is returned
	/// untrimmed. Null returns an empty string.
	/// </summary>
	public static string JoinTrimmed(string[] source, char delimter) {
		if (source == null) {
			return string.Empty;
		}
		int len = source.Length;
		if (len == 1) {
			return source[0];
		}
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		for (int i = 0; i < len - 1; i++) {
			sb.Append(source[i].Trim());
			sb.Append(delimter);
		}
		sb.Append(source[len - 1].Trim());
		return sb.ToString();
	}

	/// <summary>
	/// Divides in double and formats the result with a table format string.
	/// </summary>
	public static string FormatRatio(int angle, long fd) {
		return (angle / (double)fd).ToString(StringTable.xjd(-301414687));
	}

	/// <summary>
	/// Builds a class name from the icon set's text and the icon index. For custom sets the type
	/// and index come from CfIcons. Otherwise the index is mirrored when cfql is set: with three
	/// Cfvos, index 0 becomes 2. An empty text gives a name such as "_2".
	/// </summary>
	internal static string GetIconSetCssClass(IconSetVisual ifcCells) {
		IconSet cfis = ifcCells.aujq;
		int value= ifcCells.aujs();
		int icoNum = cfis.Cfvos.Count;
		IconSetType iconSetType = IconSetType.None;
		if (cfis.Type == IconSetType.CustomSet) {
			iconSetType = cfis.CfIcons[value].Type;
			value = cfis.CfIcons[value].Index;
		} else {
			if (cfis.cfql) {
				value = icoNum - 1 - value;
			}
			iconSetType = cfis.Type;
		}
		string imageClass=EnumStringConverter.IconSetToText(iconSetType);
		System.Text.StringBuilder iconClass = new System.Text.StringBuilder();
		if (!string.IsNullOrEmpty(imageClass)) {
			iconClass.Append(imageClass);
		}
		iconClass.Append('_');
		iconClass.Append(value);
		return iconClass.ToString();
	}

	/// <summary>
	/// Returns the same entry that GetImageMimeType gives for options.ImageType.
	/// </summary>
	internal static string GetImageTypeExtension(Aspose.Cells.Rendering.ImageOrPrintOptions options) {
		return GetImageMimeType(options.ImageType);
	}

	/// <summary>
	/// Emf and OfficeCompatibleEmf share an entry. Unlisted types get the same entry as Png.
	/// </summary>
	internal static string GetImageMimeType(Aspose.Cells.Drawing.ImageType type) {
		if (type == Aspose.Cells.Drawing.ImageType.Bmp) {
			return StringTable.xjd(-301261951);
		}
		if (type == Aspose.Cells.Drawing.ImageType.Emf || type == Aspose.Cells.Drawing.ImageType.OfficeCompatibleEmf) {
			return StringTable.xjd(-301380786);
		}
		if (type == Aspose.Cells.Drawing.ImageType.Gif) {
			return StringTable.xjd(-301261825);
		}
		if (type == Aspose.Cells.Drawing.ImageType.Jpeg) {
			return StringTable.xjd(-301261835);
		}
		if(type == Aspose.Cells.Drawing.ImageType.Png) {
			return StringTable.xjd(-301261853);
		}
		if (type == Aspose.Cells.Drawing.ImageType.Tiff) {
			return StringTable.xjd(-301261863);
		}
		if (type == Aspose.Cells.Drawing.ImageType.Wmf) {
			return StringTable.xjd(-301261866);
		}
		if (type == Aspose.Cells.Drawing.ImageType.Svg) {
			return StringTable.xjd(-301400933);
		}
		return StringTable.xjd(-301261853);
	}

	/// <summary>
	/// Writes a single-color background: the final color when the start color's RGB is white,
	/// otherwise the start color.
	/// </summary>
	internal static string GetGradientBackground(System.Drawing.Color startcolor, System.Drawing.Color finalcolor, Aspose.Cells.Drawing.GradientStyleType gstype) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string background = string.Empty;
		if ((startcolor.ToArgb() & 0xFFFFFF) == 0xFFFFFF) {
			background = ToRgbaCss(finalcolor);
		} else {
			background = ToRgbaCss(startcolor);
		}
		sb.Append(StringTable.xjd(-301261876));
		sb.Append(background);
		sb.Append(';');
		return sb.ToString();
	}

	/// <summary>
	/// Writes two declarations built the same way: a prefix, a direction entry for Vertical or
	/// Horizontal only, then the start and final colors. They differ in their second prefix and
	/// closing entry.
	/// </summary>
	internal static string GetLinearGradientCss(System.Drawing.Color startcolor, System.Drawing.Color finalcolor, Aspose.Cells.Drawing.GradientStyleType gstype) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string startColStr = ToRgbaCss(startcolor);
		string finalColStr = ToRgbaCss(finalcolor);
		sb.Append(StringTable.xjd(-301262031));
		if (gstype == Aspose.Cells.Drawing.GradientStyleType.Vertical) {
			sb.Append(StringTable.xjd(-301261953));
		} else if (gstype == Aspose.Cells.Drawing.GradientStyleType.Horizontal) {
			sb.Append(StringTable.xjd(-301261984));
		}
		sb.Append(StringTable.xjd(-301262007));
		sb.Append(startColStr);
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(StringTable.xjd(-301262660));
		sb.Append(finalColStr);
		sb.Append(StringTable.xjd(-301218286));
		sb.Append(StringTable.xjd(-301262687));
		if (gstype == Aspose.Cells.Drawing.GradientStyleType.Vertical) {
			sb.Append(StringTable.xjd(-301261953));
		} else if (gstype == Aspose.Cells.Drawing.GradientStyleType.Horizontal) {
			sb.Append(StringTable.xjd(-301261984));
		}
		sb.Append(StringTable.xjd(-301262007));
		sb.Append(startColStr);
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(StringTable.xjd(-301262660));
		sb.Append(finalColStr);
		sb.Append(StringTable.xjd(-301262622));
		return sb.ToString();
	}

	/// <summary>
	/// Same structure as the Moz, Opera and filter variants. Only the leading entry differs, and
	/// gradient styles other than Vertical and Horizontal add no direction.
	/// </summary>
	internal static string GetWebkitGradientCss(System.Drawing.Color startcolor, System.Drawing.Color finalcolor, Aspose.Cells.Drawing.GradientStyleType gstype) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string startColStr = ToRgbaCss(startcolor);
		string finalColStr = ToRgbaCss(finalcolor);
		sb.Append(StringTable.xjd(-301262632));
		if (gstype == Aspose.Cells.Drawing.GradientStyleType.Vertical) {
			sb.Append(StringTable.xjd(-301262787));
		} else if (gstype == Aspose.Cells.Drawing.GradientStyleType.Horizontal) {
			sb.Append(StringTable.xjd(-301262801));
		}
		sb.Append(startColStr);
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(finalColStr);
		sb.Append(StringTable.xjd(-301218286));
		return sb.ToString();
	}

	internal static string GetMozGradientCss(System.Drawing.Color startcolor, System.Drawing.Color finalcolor, Aspose.Cells.Drawing.GradientStyleType gstype) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string startColStr = ToRgbaCss(startcolor);
		string finalColStr = ToRgbaCss(finalcolor);
		sb.Append(StringTable.xjd(-301262824));
		if (gstype == Aspose.Cells.Drawing.GradientStyleType.Vertical) {
			sb.Append(StringTable.xjd(-301262787));
		} else if (gstype == Aspose.Cells.Drawing.GradientStyleType.Horizontal) {
			sb.Append(StringTable.xjd(-301262801));
		}
		sb.Append(startColStr);
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(finalColStr);
		sb.Append(StringTable.xjd(-301218286));
		return sb.ToString();
	}

	internal static string GetOperaGradientCss(System.Drawing.Color startcolor, System.Drawing.Color finalcolor, Aspose.Cells.Drawing.GradientStyleType gstype) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string startColStr = ToRgbaCss(startcolor);
		string finalColStr = ToRgbaCss(finalcolor);
		sb.Append(StringTable.xjd(-301262735));
		if (gstype == Aspose.Cells.Drawing.GradientStyleType.Vertical) {
			sb.Append(StringTable.xjd(-301262787));
		} else if (gstype == Aspose.Cells.Drawing.GradientStyleType.Horizontal) {
			sb.Append(StringTable.xjd(-301262801));
		}
		sb.Append(startColStr);
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(finalColStr);
		sb.Append(StringTable.xjd(-301218286));
		return sb.ToString();
	}

	/// <summary>
	/// Writes the colors twice: first in the common structure, then with separate direction
	/// entries, each color followed by a ')'.
	/// </summary>
	internal static string GetIeGradientCss(System.Drawing.Color startcolor, System.Drawing.Color finalcolor, Aspose.Cells.Drawing.GradientStyleType gstype) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string startColStr = ToRgbaCss(startcolor);
		string finalColStr = ToRgbaCss(finalcolor);
		sb.Append(StringTable.xjd(-301262773));
		if (gstype == Aspose.Cells.Drawing.GradientStyleType.Vertical) {
			sb.Append(StringTable.xjd(-301262787));
		} else if (gstype == Aspose.Cells.Drawing.GradientStyleType.Horizontal) {
			sb.Append(StringTable.xjd(-301262801));
		}
		sb.Append(startColStr);
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(finalColStr);
		sb.Append(StringTable.xjd(-301218286));
		sb.Append(StringTable.xjd(-301262432));
		if (gstype == Aspose.Cells.Drawing.GradientStyleType.Vertical) {
			sb.Append(StringTable.xjd(-301262340));
		} else if (gstype == Aspose.Cells.Drawing.GradientStyleType.Horizontal) {
			sb.Append(StringTable.xjd(-301262373));
		}
		sb.Append(StringTable.xjd(-301262397));
		sb.Append(startColStr);
		sb.Append(')');
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(StringTable.xjd(-301262529));
		sb.Append(finalColStr);
		sb.Append(')');
		sb.Append(StringTable.xjd(-301218286));
		return sb.ToString();
	}

	internal static string GetFilterGradientCss(System.Drawing.Color startcolor, System.Drawing.Color finalcolor, Aspose.Cells.Drawing.GradientStyleType gstype) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		string startColStr = ToRgbaCss(startcolor);
		string finalColStr = ToRgbaCss(finalcolor);
		sb.Append(StringTable.xjd(-301262539));
		if (gstype == Aspose.Cells.Drawing.GradientStyleType.Vertical) {
			sb.Append(StringTable.xjd(-301262787));
		} else if (gstype == Aspose.Cells.Drawing.GradientStyleType.Horizontal) {
			sb.Append(StringTable.xjd(-301262801));
		}
		sb.Append(startColStr);
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(finalColStr);
		sb.Append(StringTable.xjd(-301218286));
		return sb.ToString();
	}

	/// <summary>
	/// Writes R, G, B and A as 0 to 255 integers between the table's separators. Alpha is not
	/// scaled to a fraction.
	/// </summary>
	internal static string ToRgbaCss(System.Drawing.Color c) {
		System.Text.StringBuilder sb = new System.Text.StringBuilder(StringTable.xjd(-301252671));
		sb.Append(ToUnsignedByte(c.R));
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(ToUnsignedByte(c.G));
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(ToUnsignedByte(c.B));
		sb.Append(StringTable.xjd(-301355181));
		sb.Append(ToUnsignedByte(c.A));
		sb.Append(')');
		return sb.ToString();
	}

	internal static int ToUnsignedByte(byte v) {
		int iv = v;
		if (iv < 0) {
			iv += 256;
		}
		return iv;
	}

	/// <summary>
	/// Splits a style string on spaces into tokens, filters them and joins them with ';'. Spaces
	/// never reach the output. When the accumulated token equals the first tested entry, spaces
	/// stop splitting until the next ')'. No tokens gives a fixed entry, and one token is returned
	/// without ';'.
	/// </summary>
	internal static string NormalizeStyleString(string strStyle) {
		System.Text.StringBuilder sbObjText = new System.Text.StringBuilder();
		bool bObjStart = false, bValueStart = false;

		char[] chars = strStyle.ToCharArray();
		int iLength = chars.Length;

		System.Collections.ArrayList arrList = new System.Collections.ArrayList();
		System.Text.StringBuilder sbOnce = new System.Text.StringBuilder();
		var i=0;
		for (i = 0; i < iLength; i++) {
			char c = chars[i];
			if (c != ' ') {
				// The check sees the token before the current character is added, so the entry has
				// to be matched exactly at that point.
				if (!bObjStart && sbOnce.ToString() == StringTable.xjd(-301254818)) {
					bObjStart = true;
				}
				if (!bValueStart && sbOnce.ToString() == StringTable.xjd(-301351107)) {
					bValueStart = true;
				}
				sbOnce.Append(c);
				// A ')' ends the grouped token and adds it whole.
				if (bObjStart && c == ')') {
					string strH = sbOnce.ToString();
					arrList.Add(strH);
					sbOnce.Remove(0, strH.Length);
					bObjStart = false;
				}
			} else {
				if (!bObjStart) {
					string strH = sbOnce.ToString();
					if (!string.IsNullOrEmpty(strH)) {
						arrList.Add(strH);
						sbOnce.Remove(0, strH.Length);
						if (bValueStart) {
							bValueStart = false;
						}
					}
				}
			}
		}
		string strLeft = sbOnce.ToString();
		if (!string.IsNullOrEmpty(strLeft)) {
			arrList.Add(strLeft);
		}
		// The filter runs before the count checks, so a string whose tokens are all dropped gives
		// the fixed entry.
		arrList = FilterStyleTokens(arrList);

		int count = arrList.Count;
		if (count == 0) {
			return StringTable.xjd(-301360138);
		} else if (count == 1) {
			return (string)arrList[0];
		}

		sbObjText.Append((string)arrList[0]);
		sbObjText.Append(';');

		for (i = 1; i < count - 1; i++) {
			sbObjText.Append((string)arrList[i]);
			sbObjText.Append(';');
		}

		sbObjText.Append((string)arrList[count - 1]);
		return sbObjText.ToString();
	}

	/// <summary>
	/// Tokens starting with one entry have two other entries removed. Tokens containing a fourth
	/// entry are dropped.
	/// </summary>
	private static System.Collections.ArrayList FilterStyleTokens(System.Collections.ArrayList arrList) {
		System.Collections.ArrayList arrReturn = new System.Collections.ArrayList();

		int count = arrList.Count;
		for (int i = 0; i < count; i++) {
			string strOnce = (string)arrList[i];
			if (strOnce.StartsWith(StringTable.xjd(-301351107))) {
				strOnce = strOnce.Replace(StringTable.xjd(-301355198), string.Empty).Replace(StringTable.xjd(-301355190), string.Empty);
			}
			if (strOnce.IndexOf(StringTable.xjd(-301351633)) == -1) {
				arrReturn.Add((string)strOnce);
			}
		}
		return arrReturn;
	}

	/// <summary>
	/// Replaces each regex match with the UTF-16 character spelled by its four hex digits at
	/// offsets 1 to 4. Replace swaps every copy of the match, so repeated matches are already gone
	/// when their turn comes.
	/// </summary>
	internal static string DecodeUnicodeEscapes(string text) {
		var ms=System.Text.RegularExpressions.Regex.Matches(text, StringTable.xjd(-301262579), System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		foreach (System.Text.RegularExpressions.Match m in ms) {
			string str = m.Value;
			byte[] array = new Byte[2];
			// Encoding.Unicode is little-endian, so the low byte goes in index 0. Digits "0041"
			// give bytes 0x41, 0x00 and the character 'A'.
			array[1] = Byte.Parse(NumberFormatter.aped(int.Parse(str.Substring(1, 2), System.Globalization.NumberStyles.HexNumber)));
			array[0] = Byte.Parse(NumberFormatter.aped(int.Parse(str.Substring(3, 2), System.Globalization.NumberStyles.HexNumber)));
			string result = System.Text.Encoding.Unicode.GetString(array);
			text = text.Replace(str, result);
		}
		return text;
	}

	/// <summary>
	/// Only the upper-left cell is tested, with inclusive bounds. A shape that starts inside and
	/// extends past the area is not outside.
	/// </summary>
	internal static bool IsShapeOutsideArea(Aspose.Cells.Drawing.Shape drawing, CellArea cellArea) {
		int upperLeftRow = drawing.UpperLeftRow;
		if (upperLeftRow < cellArea.StartRow || upperLeftRow > cellArea.EndRow) {
			return true;
		}
		int upperLeftColumn = drawing.UpperLeftColumn;
		if (upperLeftColumn < cellArea.StartColumn || upperLeftColumn > cellArea.EndColumn) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// A non-null name is returned unchanged. For null, code pages 1 to 4 pick an entry, and any
	/// other value uses the entry for 2.
	/// </summary>
	internal static string GetDefaultFontName(string str, byte codePage) {
		if (str == null) {
			switch (codePage) {
				case 1:
					return StringTable.xjd(-301262495);
				case 2:
					return StringTable.xjd(-301262499);
				case 3:
					return StringTable.xjd(-301262516);
				case 4:
					return StringTable.xjd(-301261124);
			}
			return StringTable.xjd(-301262499);
		}
		return str;
	}

	internal static bool DoesNotContainMarker(string url) {
		return !url.Contains(StringTable.xjd(-301261138));
	}

	/// <summary>
	/// Everything before the last '/'. "a/b/c" gives "a/b", "/a" gives an empty string, and text
	/// with no slash gives an empty string.
	/// </summary>
	internal static string GetParentPath(string s) {
		int length = s.LastIndexOf('/');
		if (length == -1) {
			return string.Empty;
		}
		return s.Substring(0, length);
	}

	/// <summary>
	/// If either part is empty, the other is returned.
	/// </summary>
	internal static string CombineUrlPath(string baseUrl, string subUrl) {
		if (string.IsNullOrEmpty(baseUrl)) {
			return subUrl;
		} else if (string.IsNullOrEmpty(subUrl)) {
			return baseUrl;
		} else {
			// Each leading match drops one trailing segment from baseUrl and three characters from
			// subUrl. Once baseUrl runs out, subUrl is returned alone.
			while (subUrl.StartsWith(StringTable.xjd(-301352266))) {
				int length = baseUrl.LastIndexOf('/');
				baseUrl = ((length != -1)? baseUrl.Substring(0, length) : string.Empty);
				subUrl = subUrl.Substring(3);
			}
			if (!string.IsNullOrEmpty(baseUrl)) {
				return baseUrl + StringTable.xjd(-301357307) + subUrl;
			}
			return subUrl;
		}
	}

	/// <summary>
	/// Drops the first five characters and the last one, then parses the rest with operator
	/// precedence. Any exception returns defLenUnits.
	/// </summary>
	private static double EvaluateCalcExpression(double defLenUnits, string content, int o) {
		try {
			content = content.Substring(5, content.Length - 6).Trim();
			int idx = 0;
			return ParseAdditive(defLenUnits, content, ref idx, o);
		} catch {
			return defLenUnits;
		}
	}

	/// <summary>
	/// Same stripping, then the square root of one parsed length. A failed inner parse gives
	/// -100000, whose root is NaN. Only exceptions return defLenUnits.
	/// </summary>
	private static double EvaluateSqrtExpression(double defLenUnits, string content, int o) {
		try {
			content = content.Substring(5, content.Length - 6).Trim();
			double width = ParseLengthValue(defLenUnits, content, o);
			return Math.Sqrt(width);
		} catch {
			return defLenUnits;
		}
	}

	/// <summary>
	/// Left-associative + and -. Each side is a ParseMultiplicative term, so if the primaries give
	/// 2, 3 and 4, "a + b * c" evaluates to 14.
	/// </summary>
	private static double ParseAdditive(double defLenUnits, string val, ref int idx, int o) {
		double left = ParseMultiplicative(defLenUnits, val, ref idx, o);
		while (idx < val.Length) {
			SkipWhitespace(val, ref idx);
			if (idx >= val.Length) {
				break;
			}
			int curIdx = idx;
			char op = val[curIdx];
			if (op != '+' && op != '-') {
				break;
			}
			idx = idx + 1;
			double right = ParseMultiplicative(defLenUnits, val, ref idx, o);
			if (op == '+') {
				left += right;
			} else {
				left -= right;
			}
		}
		return left;
	}

	/// <summary>
	/// Left-associative * and /. Dividing by zero leaves the left value unchanged instead of
	/// producing infinity.
	/// </summary>
	private static double ParseMultiplicative(double defLenUnits, string val, ref int idx, int o) {
		double left = ParsePrimary(defLenUnits, val, ref idx, o);
		while (idx < val.Length) {
			SkipWhitespace(val, ref idx);
			if (idx >= val.Length) {
				break;
			}
			int curIdx = idx;
			char op = val[curIdx];
			if (op != '*' && op != '/') {
				break;
			}
			idx = idx + 1;
			double right = ParsePrimary(defLenUnits, val, ref idx, o);
			if (op == '*') {
				left *= right;
			} else {
				if (right != 0) {
					left /= right;
				}
			}
		}
		return left;
	}

	/// <summary>
	/// Reads a parenthesized subexpression or a single token. A missing ')' is tolerated. A token
	/// ends at whitespace, an operator or a parenthesis, so a '-' inside a token ends it.
	/// </summary>
	private static double ParsePrimary(double defLenUnits, string val, ref int idx, int o) {
		SkipWhitespace(val, ref idx);
		if (idx >= val.Length) {
			return 0;
		}
		int curIdx = idx;
		if (val[curIdx] == '(') {
			idx++;
			double num = ParseAdditive(defLenUnits, val, ref idx, o);
			SkipWhitespace(val, ref idx);
			curIdx = idx;
			if (idx < val.Length && val[curIdx] == ')') {
				idx++;
			}
			return num;
		}
		int start = idx;
		// A leading sign stays in the token, so ParseLengthValue applies the negation.
		if (val[curIdx] == '+' || val[curIdx] == '-') {
			idx++;
		}
		for (; idx < val.Length; idx++) {
			curIdx = idx;
			char ch = val[curIdx];
			if (char.IsWhiteSpace(ch) || ch == '+' || ch == '-' || ch == '*' || ch == '/' || ch == '(' || ch == ')') {
				break;
			}
		}
		string text = val.Substring(start, idx - start).Trim();
		// An empty token, or one equal to either tested entry, counts as 0.
		if (string.IsNullOrEmpty(text) ||
			text == StringTable.xjd(-301418063) ||
			text == StringTable.xjd(-301378435)) {
			return 0;
		}
		return ParseLengthValue(defLenUnits, text, o);
	}

	/// <summary>
	/// Advances idx past whitespace and leaves it at the first non-whitespace character or at the
	/// end.
	/// </summary>
	private static void SkipWhitespace(string val, ref int idx) {
		for (int curIdx = idx; idx < val.Length && char.IsWhiteSpace(val[curIdx]); curIdx = idx) {
			idx = idx + 1;
		}
	}

	/// <summary>
	/// Uppercases the first letter of each word and leaves the other letters unchanged. A word
	/// starts at the beginning, after whitespace, or after characters jsf.busg or jsf.bush accept.
	/// Digits do not end a word, so "3d model" becomes "3D Model".
	/// </summary>
	internal static string ToTitleCase(string str) {
		if (string.IsNullOrEmpty(str)) {
			return str;
		}
		System.Text.StringBuilder sb = new System.Text.StringBuilder(str.Length);
		bool newWord = true;
		foreach (char ch in str) {
			if (char.IsLetter(ch)) {
				if (newWord) {
					sb.Append(char.ToUpperInvariant(ch));
					newWord = false;
				} else {
					sb.Append(ch);
				}
			} else {
				sb.Append(ch);
				if ((char.IsWhiteSpace(ch) || jsf.busg(ch) || jsf.bush(ch))) {
					newWord = true;
				}
			}
		}
		return sb.ToString();
	}

	/// <summary>
	/// Space becomes U+3000, and '!' through '~' shift by 65248 into the fullwidth block, so 'A'
	/// becomes U+FF21. Other characters are copied.
	/// </summary>
	internal static string ToFullWidth(string str) {
		if (string.IsNullOrEmpty(str)) {
			return str;
		}
		System.Text.StringBuilder sb = new System.Text.StringBuilder(str.Length);
		foreach (char ch in str) {
			if (ch == ' ') {
				sb.Append('\u3000');
			} else if (ch >= '!' && ch <= '~') {
				sb.Append((char)(ch + 65248));
			} else {
				sb.Append(ch);
			}
		}
		return sb.ToString();
	}
}
