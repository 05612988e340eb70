/*
 * Lays out styled text inside a box and turns it into PDF content operators. AddText splits a
 * string into word segments, measures each one with a resolved font, and, when text breaking is
 * on, cuts words wider than the box into pieces. BuildOperators runs SetX, which calls
 * CreateCoords to group segments into rows, aligns each row and stacks the row baselines downward.
 * It then emits one text object followed by any underline and line-through strokes, and clears all
 * layout state. TextStyle stores style properties as strings and parses them on each getter call;
 * every segment gets its own clone of the style.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Because BuildOperators empties _lines and _parts before returning, the same instance can lay out
/// new text after each call.
/// </summary>
internal sealed class TextLineLayout2
{
  private readonly IDocumentNodeMap _pdfContentEditor;
  private readonly DraneZo.Rectangle _cropBox;
  private readonly bool _textBreak;

  /// <summary>
  /// The constructor swaps these for rotation 90 or 270, so _width is always the horizontal extent
  /// in the rotated text frame.
  /// </summary>
  private readonly double _width;
  private readonly double _height;
  /// <summary>
  /// Despite its name, this holds the rotation angle, and SetX compares it with 90 and 270.
  /// </summary>
  private readonly double _stampWidth;
  private readonly DraneZo.Rectangle _mediaBox;
  private readonly DocumentContext _handler;
  /// <summary>
  /// This is the fit-to-height flag read by IsFitToHeight; it is false until SetFitToHeight is
  /// called.
  /// </summary>
  private bool _checkTextState;

  /// <summary>
  /// _lines holds the flat sequence of segments in the order they were added; _parts holds the rows
  /// that CreateCoords builds from them.
  /// </summary>
  private List<TextSegment2> _lines = new List<TextSegment2>();
  private List<TextLine> _parts = new List<TextLine>();

  internal TextLineLayout2(DocumentContext handler, DraneZo.Rectangle mediaBox, bool textBreak, IDocumentNodeMap pdfContentEditor, DraneZo.Rectangle cropBox, double rotation)
  {
    _handler = handler;
    _mediaBox = mediaBox;
    // The test uses exact equality, so angles such as -90 or 450 keep the unswapped size. A 200 by
    // 100 box at rotation 90 gives _width 100 and _height 200.
    if (rotation == 90 || rotation == 270)
    {
      _width = mediaBox.Height;
      _height = mediaBox.Width;
    }
    else
    {
      _width = mediaBox.Width;
      _height = mediaBox.Height;
    }
    _textBreak = textBreak;
    _pdfContentEditor = pdfContentEditor;
    _cropBox = cropBox;

    _stampWidth = rotation;
  }

  /// <summary>
  /// Returns the whole string if it fits _width; otherwise it binary-searches for the longest
  /// prefix that fits _width - 4. Example with ten 10-wide characters and _width 55 (limit 51): m=5
  /// is 50 wide, so i=5; m=7 is 70, so j=7; m=6 is 60, so j=6; the loop stops. The last probe is
  /// too wide, so one character is dropped, giving 5 characters. The result is never shorter than
  /// one character, and a single oversize character is returned as it is.
  /// </summary>
  private TextSegment2 NewBreakString(string str, TextStyle stampProperties)
  {
    var breakLen = str.Length;

    TextSegment2 stampLine;
    int i, j;
    var width = _width - 4;
    stampLine = new TextSegment2(str, stampProperties, _pdfContentEditor, _handler);

    if (stampLine.GetWidth() > _width)
    {
      i = 1;
      j = breakLen;
      while (j > i + 1)
      {
        var m = (i + j) / 2;
        stampLine = new TextSegment2(str.Substring(0, m), stampProperties, _pdfContentEditor, _handler);
        if (stampLine.GetWidth() > width)
        {
          j = m;
        }
        else
        {
          i = m;
        }
      }
      // The last probe is either the fitting prefix i or the too-wide prefix j = i + 1, so
      // removing one character from a too-wide probe yields exactly i.
      if (stampLine.GetWidth() > width && stampLine.GetText().Length > 1)
        stampLine = new TextSegment2(str.Substring(0, stampLine.GetText().Length - 1), stampProperties, _pdfContentEditor, _handler);
    }

    return stampLine;
  }

  /// <summary>
  /// Repeatedly cuts off the fitting prefix until the text is used up. This ends because
  /// NewBreakString always takes at least one character, and all pieces share the TextStyle
  /// instance of the original segment.
  /// </summary>
  private List<TextSegment2> BreakString(TextSegment2 stampLine)
  {
    List<TextSegment2> stampLineList = new List<TextSegment2>();
    string line = stampLine.ToString();
    var stampProperties = stampLine.GetStyle();
    int breakLineLength;
    while (line.Length > 0)
    {
      var breakLine = NewBreakString(line, stampProperties);
      stampLineList.Add(breakLine);
      breakLineLength = breakLine.ToString().Length;
      line = line.Substring(breakLineLength, line.Length - breakLineLength);
    }
    return stampLineList;
  }

  /// <summary>
  /// Splits on single spaces and gives every word except the last a trailing space. A leading empty
  /// entry is dropped and the space is moved onto the next word, so " a b" becomes " a " and "b". A
  /// doubled space leaves an empty word that becomes a lone " " segment. Only a trailing empty
  /// word, as in "a ", is skipped.
  /// </summary>
  internal void AddText(string line, TextStyle stampProperties)
  {
    var strings = line.Split(new[] { ' ' });
    if (strings.Length > 1)
    {
      if (strings[0] == string.Empty)
      {
        string[] tmp = new string[strings.Length - 1];
        Array.Copy(strings, 1, tmp, 0, tmp.Length);
        strings = tmp;
        strings[0] = ' ' + strings[0];
      }
    }
    for (int i = 0; i < strings.Length; i++)
    {
      var str = strings[i];
      if (i < strings.Length - 1)
        str += ' ';
      if (str == string.Empty)
        continue;
      // Each word gets its own clone of the style, because Initialize writes the resolved font
      // resource name back into the style.
      TextSegment2 stampLine = new TextSegment2(str, stampProperties.Clone() as TextStyle, _pdfContentEditor, _handler);
      // When breaking is off, or the word fits, the word stays whole even if it is wider than the
      // box.
      if (stampLine.GetWidth() > _width && _textBreak)
      {
        var breakLines = BreakString(stampLine);
        foreach (TextSegment2 breakLine in breakLines)
        {
          _lines.Add(breakLine);
        }
      }
      else
      {
        _lines.Add(stampLine);
      }
    }
  }

  /// <summary>
  /// curHeight is in fact the horizontal cursor, starting at a 2-unit left margin. Example with
  /// _width 100 and widths 40, 40, 30: x = 2, then 42, with the cursor at 82; then 82 + 30 exceeds
  /// 98, so the third segment starts a new row at x 2. With breaking off, only newline segments end
  /// a row.
  /// </summary>
  private void CreateCoords()
  {
    TextLine part = new TextLine();
    double curHeight = 2;
    foreach (TextSegment2 line in _lines)
    {
      if (line.ToString() == Environment.NewLine)
      {
        // A newline that ends an empty row is kept in it at x 2, so the blank row still has a
        // segment for alignment and height. A newline after other segments is not added to the
        // row.
        if (part.Parts.Count == 0)
        {
          line.SetX(2);
          part.AddSegment(line);
        }
        _parts.Add(part);
        part = new TextLine();
        curHeight = 2;
      }
      else if ((curHeight + line.GetWidth() > _width - 2) && _textBreak)
      {
        // This check stops an empty row from being emitted when the very first segment already
        // overflows.
        if (part.Parts.Count > 0)
        {
          _parts.Add(part);
        }
        part = new TextLine();
        curHeight = 2;
        line.SetX(curHeight);
        part.AddSegment(line);
        curHeight = 2 + line.GetWidth();
      }
      else
      {
        line.SetX(curHeight);
        part.AddSegment(line);
        curHeight += line.GetWidth();
      }
    }

    // This adds the final row, which has no newline after it.
    if (part.Parts.Count > 0)
    {
      _parts.Add(part);
    }
  }

  /// <summary>
  /// Despite its name, this computes the vertical baseline x of the first row, then aligns each row
  /// horizontally and stacks the rows downward. Example for fit-to-height: _height 100, size 12,
  /// ratio 1.156 gives 100 - 2 - 13.872 = 84.128.
  /// </summary>
  private void SetX()
  {
    CreateCoords();
    if (_parts.Count > 0)
    {
      double x;
      if (_textBreak)
      {
        if (_stampWidth == 90 || _stampWidth == 270)
        {
          // After the constructor's swap, _width here holds the media box height.
          x = _width - _parts[0].Parts[0].GetFontSize();
        }
        else if (IsFitToHeight())
        {
          x = _height - 2 - _parts[0].Parts[0].GetFontSize() * _parts[0].Parts[0].GetFontHeightRatio();
        }
        else
        {
          x = _height - _parts[0].Parts[0].GetFontSize();
        }
      }
      else
      {
        // This centers the first row vertically and shifts it by a per-font left bearing scaled by
        // size. Only the first row's height is used.
        x = (_height - _parts[0].GetHeight()) / 2;
        x += GlyphMetrics6.GetLeftBearing(_parts[0].Parts[0].stampString[0].GetFontProgram().GetPostScriptName()) * _parts[0].Parts[0].GetFontSize();
      }
      foreach (TextLine part in _parts)
      {
        // Alignment comes from each row's first segment. Left keeps the x positions set by
        // CreateCoords.
        DraneZo.HorizontalAlignment horizontalAlignment = DraneZo.HorizontalAlignment.Left;
        if (part.Parts.Count > 0)
          horizontalAlignment = part.Parts[0].GetAlignment();
        switch (horizontalAlignment)
        {
          case DraneZo.HorizontalAlignment.Center:
            // Example with _width 100 and a row 60 wide: Center starts at 18, Right at 36, and
            // Justify with three segments starts at 2 with 18 added between each pair. Justify
            // also applies to a row's last line.
            part.PositionSegments((_width - part.GetTotalWidth() - 4) / 2);
            break;
          case DraneZo.HorizontalAlignment.Right:
            part.PositionSegments(_width - part.GetTotalWidth() - 4);
            break;
          case DraneZo.HorizontalAlignment.Justify:
            if (part.Parts.Count > 1)
              part.PositionSegments(2, (_width - part.GetTotalWidth() - 4) / (part.Parts.Count - 1));
            else
              part.PositionSegments(2);
            break;
          default:
            break;
        }

        // The baseline is set before GetHeight because GetHeight reads the segments' Y values.
        // Each next row then sits lower by this row's height.
        part.SetBaseline(x);
        x -= part.GetHeight();
      }
    }
  }

  /// <summary>
  /// Call this after AddText. It returns a new list containing BT, the text operators, ET, then the
  /// decoration strokes. A second call without new text yields only BT and ET.
  /// </summary>
  internal List<DraneZo.Operator> BuildOperators()
  {
    SetX();

    double xDisp = 0;
    double yDisp = 0;
    var texts = new List<DraneZo.Operator>();
    var borders = new List<DraneZo.Operator>();
    var stampOperators = new List<DraneZo.Operator>();

    foreach (TextLine part in _parts)
    {
      foreach (TextSegment2 stampLine in part)
      {
        // Text moves are relative to the previous position inside the text object, so offsets are
        // tracked. Example: segments at (2,84) then (42,84) produce moves of (2,84) then (40,0).
        texts.Add(new DraneZo.Operators.MoveTextPosition(stampLine.GetX() - xDisp, stampLine.GetY() - yDisp));
        xDisp = stampLine.GetX();
        yDisp = stampLine.GetY();

        texts.Add(new DraneZo.Operators.SetRGBColor(stampLine.GetColor()));
        texts.Add(new DraneZo.Operators.SetRGBColorStroke(stampLine.GetColor()));

        // There is one font selection and one show-text per SegmentFont, so text resolved
        // character by character emits one pair per character.
        foreach (TextSegment2.SegmentFont font in stampLine.stampString)
        {
          texts.Add(new DraneZo.Operators.SelectFont(font.GetFontName(), stampLine.GetFontSize()));

          ITextCursor fontInfo = font.GetFontInfo();
          string text = fontInfo.ReadLine();
          bool isAtEnd = fontInfo.IsAtEnd();
          IStringOps state = fontInfo.GetState();
          // The object and generation numbers stay null when the cursor has no PDF value.
          int? objectNumber = fontInfo.GetPdfValue() == null ? (int?)null : fontInfo.GetPdfValue().ObjectNumber();
          int? generation = fontInfo.GetPdfValue() == null ? (int?)null : fontInfo.GetPdfValue().Generation();
          texts.Add(new DraneZo.Operators.ShowText(-1, new TextPainter2(new SignatureKey(text, isAtEnd, state, objectNumber, generation))));
        }

        // Decorations go into a separate list because path operators cannot appear inside a BT/ET
        // text object.
        if (stampLine.GetDecoration() != TextStyle.TextDecoration.None)
        {
          borders.Add(new DraneZo.Operators.SetRGBColor(stampLine.GetColor()));
          borders.Add(new DraneZo.Operators.SetRGBColorStroke(stampLine.GetColor()));
          borders.Add(new DraneZo.Operators.SetLineWidth(0.7));
          // The media box origin is added only when the crop box's matching corner is non-zero,
          // and this offset applies only to the decoration strokes.
          double x = _cropBox.LLX == 0
                         ? stampLine.GetX()
                         : stampLine.GetX() + _mediaBox.LLX;
          double y = _cropBox.LLY == 0
                         ? stampLine.GetY()
                         : stampLine.GetY() + _mediaBox.LLY;
          if ((stampLine.GetDecoration() & TextStyle.TextDecoration.Underline) == TextStyle.TextDecoration.Underline)
          {
            // For size 12 the underline is 1.2 below y and spans the segment's measured width.
            double underlineY = y - UnderlineOffset(stampLine.GetFontSize());

            borders.Add(new DraneZo.Operators.MoveTo(x, underlineY));
            borders.Add(new DraneZo.Operators.LineTo(x + stampLine.GetWidth(), underlineY));
            borders.Add(new DraneZo.Operators.Stroke());
          }
          // Line-through is measured from the line's own y, so it sits 0.38 times size above the
          // baseline whether or not an underline is drawn.
          if ((stampLine.GetDecoration() & TextStyle.TextDecoration.LineThrough) == TextStyle.TextDecoration.LineThrough)
          {
            // For size 12 the stroke is 4.56 above y.
            y += OverlineOffset(stampLine.GetFontSize());

            borders.Add(new DraneZo.Operators.MoveTo(x, y));
            borders.Add(new DraneZo.Operators.LineTo(x + stampLine.GetWidth(), y));
            borders.Add(new DraneZo.Operators.Stroke());
          }
        }

      }
    }
    stampOperators.Add(new DraneZo.Operators.BT());
    stampOperators.AddRange(texts);
    stampOperators.Add(new DraneZo.Operators.ET());
    stampOperators.AddRange(borders);

    // Clearing the rows and segments resets the layout, so the next AddText starts from scratch.
    foreach (TextLine part in _parts)
    {
      part.Parts.Clear();
    }
    _parts.Clear();
    _lines.Clear();
    texts.Clear();
    borders.Clear();
    return stampOperators;
  }

  /// <summary>
  /// The offset is a fixed 10% of the font size, independent of the font's own metrics.
  /// </summary>
  internal static double UnderlineOffset(double size)
  {
    double descent = 0.1;
    var height = size;
    return descent * height;
  }

  /// <summary>
  /// The offset is a fixed 38% of the font size.
  /// </summary>
  internal static double OverlineOffset(double size)
  {
    double ascent = 0.38;
    var height = size;
    return ascent * height;
  }

  /// <summary>
  /// This only affects SetX when breaking is on and the rotation is not 90 or 270.
  /// </summary>
  internal bool IsFitToHeight()
  {
    return _checkTextState;
  }

  internal void SetFitToHeight(bool value)
  {
    _checkTextState = value;
  }

  /// <summary>
  /// A run of text in one style. The constructor resolves its fonts and measures its width, so each
  /// probe in NewBreakString repeats font resolution.
  /// </summary>
  internal sealed class TextSegment2
  {
    private readonly IDocumentNodeMap _pdfContentEditor;
    private readonly DocumentContext _specialHandler;
    private readonly TextStyle _stampProperties;
    private TextStyle.TextDecoration _textDecoration;
    private DraneZo.HorizontalAlignment _horizontalAlignment;
    private Color _foreColor;
    /// <summary>
    /// _x and _y are layout coordinates set by CreateCoords, PositionSegments and SetBaseline.
    /// </summary>
    private double _x;
    private double _y;
    private double _width;
    private double _rise;
    /// <summary>
    /// Holds the font size; GetFontSize returns it.
    /// </summary>
    private double _height;
    private readonly string _str;
    private double _fontHeightRatio;
    /// <summary>
    /// Holds one entry when the whole text resolved to a single matching font, otherwise one entry
    /// per character.
    /// </summary>
    internal SegmentFont[] stampString;

    internal TextSegment2(string str, TextStyle stampProperty, IDocumentNodeMap pdfContentEditor, DocumentContext specialHandler)
    {
      _pdfContentEditor = pdfContentEditor;
      _specialHandler = specialHandler;
      _str = str;
      _stampProperties = stampProperty;
      this.Initialize();
    }

    internal string GetText()
    {
      return _str;
    }

    internal TextStyle GetStyle()
    {
      return _stampProperties;
    }

    public override string ToString()
    {
      return _str;
    }

    internal TextStyle.TextDecoration GetDecoration()
    {
      return _textDecoration;
    }

    internal DraneZo.HorizontalAlignment GetAlignment()
    {
      return _horizontalAlignment;
    }

    internal Color GetColor()
    {
      return _foreColor;
    }

    internal double GetX()
    {
      return _x;
    }

    internal void SetX(double value)
    {
      _x = value;
    }

    internal void SetY(double value)
    {
      _y = value;
    }

    /// <summary>
    /// Rise is added here, so it shifts text moves, decorations and row height together.
    /// </summary>
    internal double GetY()
    {
      return _y + _rise;
    }

    internal double GetWidth()
    {
      return _width;
    }

    internal double GetFontSize()
    {
      return _height;
    }

    internal double GetFontHeightRatio()
    {
      return _fontHeightRatio;
    }

    /// <summary>
    /// Maps a family prefix and the style bits (italic 2, bold 1) to a standard font, and anything
    /// else to Times. The prefix test is case-sensitive, so "helvetica" bold italic gives style 3
    /// and HelveticaBoldOblique, while "Helvetica" falls to Times.
    /// </summary>
    private static FontDescriptor4 CreateFontStyle(string font, bool isItalic, bool isBold)
    {
      var result = FontDescriptor4.TimesRoman;
      int style = (isItalic ? 2 : 0) + (isBold ? 1 : 0);
      if (font.StartsWith("courier"))
      {
        switch (style)
        {
          case 0:
            result = FontDescriptor4.Courier;
            break;
          case 1:
            result = FontDescriptor4.CourierBold;
            break;
          case 2:
            result = FontDescriptor4.CourierOblique;
            break;
          case 3:
            result = FontDescriptor4.CourierBoldOblique;
            break;
        }
      }
      else if (font.StartsWith("helvetica"))
      {
        switch (style)
        {
          case 0:
            result = FontDescriptor4.Helvetica;
            break;
          case 1:
            result = FontDescriptor4.HelveticaBold;
            break;
          case 2:
            result = FontDescriptor4.HelveticaOblique;
            break;
          case 3:
            result = FontDescriptor4.HelveticaBoldOblique;
            break;
        }
      }
      else
      {
        switch (style)
        {
          case 0:
            result = FontDescriptor4.TimesRoman;
            break;
          case 1:
            result = FontDescriptor4.TimesBold;
            break;
          case 2:
            result = FontDescriptor4.TimesItalic;
            break;
          case 3:
            result = FontDescriptor4.TimesBoldItalic;
            break;
        }
      }

      return result;
    }

    /// <summary>
    /// Removes only ASCII spaces, so "Times New Roman" can match a PostScript name such as
    /// "TimesNewRoman".
    /// </summary>
    private static string RemoveApaces(string str)
    {
      var ret = string.Empty;
      foreach (char s in str)
      {
        if (s != ' ')
          ret += s;
      }
      return ret;
    }

    /// <summary>
    /// Matches when the space-free PostScript name starts with the space-free requested name,
    /// case-sensitively, and the style is exactly Regular, Italic, Bold or Italic|Bold as
    /// requested. A bold font therefore fails a regular request.
    /// </summary>
    private bool CheckFontName(IFontHost baseFont, string name, bool isItalic, bool isBold)
    {
      if (baseFont == null)
        return false;
      if (!RemoveApaces(baseFont.GetPostScriptName()).StartsWith(RemoveApaces(name)))
        return false;
      ElementKind6 fontStyles = ElementKind6.Regular;
      if (isItalic)
      {
        fontStyles &= ~ElementKind6.Regular;
        fontStyles |= ElementKind6.Italic;
      }
      if (isBold)
      {
        fontStyles &= ~ElementKind6.Regular;
        fontStyles |= ElementKind6.Bold;
      }
      if (fontStyles != baseFont.GetMetrics().Kind())
        return false;

      return true;
    }

    /// <summary>
    /// Removes every single and double quote anywhere in the name, so "'Times New Roman'" becomes
    /// Times New Roman.
    /// </summary>
    private string RemoveQuote(string name)
    {
      var newName = string.Empty;
      foreach (char ss in name)
      {
        switch (ss)
        {
          case '"':
            continue;
          case '\'':
            continue;
          default:
            newName += ss;
            break;
        }
      }
      return newName;
    }

    /// <summary>
    /// Builds an ordered provider list and passes it as an array to FontResolver8.TryProviders. The
    /// order is: the named resource from the document, then for each listed family its matching
    /// document fonts, a repository font and a standard font, then general providers for the first
    /// family. fontName comes back as the chosen resource name. With no family and no resource
    /// name, ResolveFontForSource picks the font.
    /// </summary>
    private SegmentFont[] CreateStampString(string name, ref string fontName, bool isItalic, bool isBold, string str)
    {
      var stampStrings = new List<SegmentFont>();
      IDocumentNodeMap graphicsState = PdfObjectFactory.CreateGraphicsState((INamedValueMap)_pdfContentEditor);
      // A null family is replaced with a fixed default family name from StringDecoder2.
      if (name == null)
        name = StringDecoder2.GetString(1580463081);
      var fontsName = name.Split(',');
      // Only the first list entry becomes name; its quotes are removed but it is not trimmed.
      name = RemoveQuote(fontsName[0]);
      ITextCursor fontInfo;
      IFontHost fontHost;
      string resourceName;
      if (!PdfUtility.IsEmptyString(name) || !PdfUtility.IsEmptyString(fontName))
      {
        var stampProperties = new List<IFontLookup>();
        var fonts = new DraneZo.Text.FontCollection(_pdfContentEditor);
        // A failed lookup of the named resource is ignored and simply adds no provider.
        if (!PdfUtility.IsEmptyString(fontName))
          try
          {
            DraneZo.Text.Font font = fonts[fontName];
            if (font != null)
            {
              stampProperties.Add(new EncodingResolver(font.GetFontHost(), fontName));
            }
          }
          catch (Exception ex)
          {
            CommonHelpers.IgnoreException(ex);
          }
        if (!PdfUtility.IsEmptyString(name))
        {
          // Entries are normalized in place, so "Arial, 'Times New Roman'" becomes Arial and Times
          // New Roman.
          for (int k = 0; k < fontsName.Length; k++) fontsName[k] = RemoveQuote(fontsName[k]).Trim();
          foreach (string ss in fontsName)
          {
            // Every document font is checked against each family, and each match adds two
            // providers.
            foreach (string s in fonts.GetFontMap().Keys())
            {
              IFontHost baseFont = fonts[s].GetFontHost();
              if (CheckFontName(baseFont, ss, isItalic, isBold))
              {
                stampProperties.Add(new EncodingResolver(baseFont, s));
                stampProperties.Add(new StandardFontProvider2(s));
              }
            }

            IDocumentNode3 facadeFont;
            try
            {
              // The repository is searched for the current list entry ss. A failed search simply
              // adds no provider.
              facadeFont = DraneZo.Text.FontRepository.FindFont(ss,
                (isItalic ? DraneZo.Text.FontStyles.Italic : DraneZo.Text.FontStyles.Regular) |
                (isBold ? DraneZo.Text.FontStyles.Bold : DraneZo.Text.FontStyles.Regular)).GetDocumentNode();
            }
            catch
            {
              facadeFont = null;
            }
            if (facadeFont != null)
              stampProperties.Add(new CachedFontLoader(facadeFont.Author()));

            // A standard font for the family is always appended as that entry's last resort.
            IFontHost repEntry = PdfObjectFactory.CreateStandardFont(_specialHandler, CreateFontStyle(ss, isItalic, isBold));
            stampProperties.Add(new CachedFontLoader(repEntry));
          }
        }
        stampProperties.Add(new StandardFontProvider2(name));
        stampProperties.Add(new CachedFontLoader(name));
        stampProperties.Add(new FontResolver6());
        var propertyList = new IFontLookup[stampProperties.Count];
        for (int i = 0; i < stampProperties.Count; i++)
        {
          propertyList[i] = stampProperties[i];
        }

        FontResolver8.TryProviders(propertyList, str, graphicsState, FontFlags3.AddToFontResource, true, DraneZo.Annotations.Annotation.UseFontSubset, out fontInfo, out fontHost, out resourceName);
        // The resource name from the whole-string attempt is kept in fontName even if
        // per-character resolution follows.
        fontName = resourceName;

        // The check uses the first family only, so a font found through a later family sends the
        // text to per-character resolution, where each character may get a different font.
        if (!CheckFontName(fontHost, name, isItalic, isBold))
        {
          foreach (char s in str)
          {
            FontResolver8.TryProviders(propertyList, s.ToString(), graphicsState, FontFlags3.AddToFontResource, true,
                                       DraneZo.Annotations.Annotation.UseFontSubset,
                                       out fontInfo, out fontHost, out resourceName);
            stampStrings.Add(new SegmentFont(fontHost, resourceName, fontInfo));
          }
        }
        else
        {
          stampStrings.Add(new SegmentFont(fontHost, resourceName, fontInfo));
        }
      }
      else
      {
        FontResolver8.ResolveFontForSource(str, graphicsState, out fontInfo, out fontHost, out resourceName);
        stampStrings.Add(new SegmentFont(fontHost, resourceName, fontInfo));
      }

      SegmentFont[] tmpStampStrings = new SegmentFont[stampStrings.Count];
      for (int i = 0; i < stampStrings.Count; i++)
      {
        tmpStampStrings[i] = stampStrings[i];
      }
      return tmpStampStrings;
    }

    /// <summary>
    /// Width is the sum of each font's measured width, skipping a cursor whose token equals a fixed
    /// marker string. The height ratio read by SetX comes from a fixed table when the font reports
    /// IsVerticalLayout and the family maps; otherwise it is the font set's top minus bottom,
    /// divided by its GetZOrder value.
    /// </summary>
    internal void Initialize()
    {
      _height = _stampProperties.GetFontSize();
      IShapeStyle fontSet;
      IFontHost fontHost;
      string fontFile = _stampProperties.GetFontFile();
      stampString = CreateStampString(_stampProperties.GetFontFamily(), ref fontFile, _stampProperties.IsItalic(), _stampProperties.IsBold(), _str);
      // The resolved name is written back so later segments sharing this style look up the same
      // resource first.
      _stampProperties.SetFontFile(fontFile);
      _width = 0;
      foreach (SegmentFont font in stampString)
      {
        if (!(font.GetFontInfo().ReadToken() == StringDecoder2.GetString(1580726296)))
          _width += font.GetFontProgram().MeasureText(font.GetFontInfo(), _height);
      }
      _rise = _stampProperties.GetRise();
      _foreColor = _stampProperties.GetColor();
      _textDecoration = _stampProperties.GetDecoration();
      _horizontalAlignment = _stampProperties.GetAlignment();

      // This requires at least one SegmentFont; AddText never builds a segment from an empty
      // string.
      fontHost = stampString[0].GetFontProgram();
      string family = _stampProperties.GetFontFamily() == null ? fontHost.GetLayer().GetName() : _stampProperties.GetFontFamily();
      if (fontHost.IsVerticalLayout() && TryGetFontRatio(family, _stampProperties.IsItalic(), _stampProperties.IsBold(), out _fontHeightRatio))
        return;
      fontSet = stampString[0].GetFontProgram().GetMetrics().FontSet();
      _fontHeightRatio = (fontSet.GetFill().GetTop() - fontSet.GetFill().GetBottom()) / fontSet.GetZOrder();
    }

    /// <summary>
    /// CreateCoords-independent lookup: CreateFontStyle only yields Times, Courier or Helvetica
    /// variants, and each has a case here, so this returns true for any non-null family. For
    /// example, "courier" bold gives 1.051.
    /// </summary>
    public static bool TryGetFontRatio(string font, bool isItalic, bool isBold, out double ratio)
    {
      ratio = 0;
      switch (CreateFontStyle(font, isItalic, isBold))
      {
        case FontDescriptor4.TimesRoman:
        case FontDescriptor4.TimesItalic:
          ratio = 1.156;
          return true;
        case FontDescriptor4.TimesBold:
        case FontDescriptor4.TimesBoldItalic:
          ratio = 1.19;
          return true;
        case FontDescriptor4.Courier:
        case FontDescriptor4.CourierOblique:
          ratio = 1.055;
          return true;
        case FontDescriptor4.CourierBold:
        case FontDescriptor4.CourierBoldOblique:
          ratio = 1.051;
          return true;
        case FontDescriptor4.Helvetica:
          ratio = 1.116;
          return true;
        case FontDescriptor4.HelveticaBold:
          ratio = 1.153;
          return true;
        case FontDescriptor4.HelveticaOblique:
          ratio = 1.1;
          return true;
        case FontDescriptor4.HelveticaBoldOblique:
          ratio = 1.139;
          return true;
        case FontDescriptor4.Symbol:
          ratio = 1.303;
          return true;
        case FontDescriptor4.ZapfDingbats:
          ratio = 0.963;
          return true;
        default:
          break;
      }
      return false;
    }

    /// <summary>
    /// Pairs a resolved font program with its resource name and the text object that the resolver
    /// produced for it.
    /// </summary>
    internal sealed class SegmentFont
    {
      private string resourceName;
      private ITextCursor fontInfo;
      private IFontHost fontProgram;

      internal SegmentFont(IFontHost fontProgram, string resource, ITextCursor fontInfo)
      {
        this.fontProgram = fontProgram;
        this.resourceName = resource;
        this.fontInfo = fontInfo;
      }

      internal string GetFontName()
      {
        return resourceName;
      }

      internal ITextCursor GetFontInfo()
      {
        return fontInfo;
      }

      internal IFontHost GetFontProgram()
      {
        return fontProgram;
      }
    }
  }

  /// <summary>
  /// One layout row; its Parts list is built by CreateCoords and cleared by BuildOperators.
  /// </summary>
  private sealed class TextLine : IEnumerable<TextSegment2>
  {
    internal List<TextSegment2> Parts = new List<TextSegment2>();

    internal TextLine()
    {
    }

    internal void AddSegment(TextSegment2 line)
    {
      Parts.Add(line);
    }

    public IEnumerator<TextSegment2> GetEnumerator()
    {
      return Parts.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return Parts.GetEnumerator();
    }

    internal void SetBaseline(double y)
    {
      foreach (TextSegment2 item in Parts)
      {
        item.SetY(y);
      }
    }

    internal void PositionSegments(double k)
    {
      PositionSegments(k, 0);
    }

    /// <summary>
    /// Places segments left to right from k, adding m after each. Example: k 2, widths 30 and 40, m
    /// 10 give x 2 and 42.
    /// </summary>
    internal void PositionSegments(double k, double m)
    {
      var i = k;
      foreach (TextSegment2 item in Parts)
      {
        item.SetX(i);
        i += item.GetWidth() + m;
      }
    }

    /// <summary>
    /// Uses the first height source available. A TextMeasurer7 with metrics gives its bounding box
    /// over 1000 units, so y -200..800 at size 12 gives 12. A SpectrumChannel lacking ascent or
    /// descent uses its header's min and max Y when both differ from 0 by more than 0.1. Everything
    /// else falls back to ToEms minus ToUnits.
    /// </summary>
    private double GetFontHeight(IFontHost font, double size)
    {
      double height;
      if (font is TextMeasurer7 && ((TextMeasurer7)font).Metrics() != null)
      {
        int[] box = ((TextMeasurer7)font).Metrics().GetBoundingBox();
        height = size * (box[3] - box[1]) / 1000;
        return height;
      }
      if (font.GetFontDescriptor() == null || font.GetFontDescriptor().GetAscent() == null || font.GetFontDescriptor().GetDescent() == null)
      {
        if (font is SpectrumChannel)
        {
          OpenTypeFont openTypeFont = (OpenTypeFont)(object)font.GetMetrics();
          double minY = openTypeFont.GetTables().GetHeader().GetMinY();
          double maxY = openTypeFont.GetTables().GetHeader().GetMaxY();
          if (!CommonHelpers.IsWithinTolerance(minY, 0, 0.1) && !CommonHelpers.IsWithinTolerance(maxY, 0, 0.1))
            return (maxY - minY) / openTypeFont.FontSet().GetZOrder() * size;
        }
      }
      height = font.ToEms(size) - font.ToUnits(size);
      return height;
    }

    /// <summary>
    /// Returns the largest height among the segment's fonts, each including a per-font bottom
    /// offset scaled by size.
    /// </summary>
    private double GetSegmentHeight(TextSegment2 segment)
    {
      double height = 0;
      foreach (TextSegment2.SegmentFont font in segment.stampString)
      {
        double fontHeight = GetFontHeight(font.GetFontProgram(), segment.GetFontSize())
                            + GlyphMetrics6.GetBottomOffset(font.GetFontProgram().GetPostScriptName()) * segment.GetFontSize();
        if (height < fontHeight)
          height = fontHeight;
      }
      return height;
    }

    /// <summary>
    /// Returns the span from the lowest Y to the highest Y plus line height, where an explicit
    /// style line height above zero is used in place of the measured one. Example: Y 84 and 87 with
    /// line height 14 gives 101 - 84 = 17. An empty row gives 0.
    /// </summary>
    internal double GetHeight()
    {
      double minY = 0;
      double maxY = 0;
      for (int i = 0; i < Parts.Count; i++)
      {
        TextSegment2 segment = Parts[i];
        double lineHeight = segment.GetStyle().GetLineHeight() > 0 ? segment.GetStyle().GetLineHeight() : GetSegmentHeight(segment);
        if (i == 0)
        {
          minY = segment.GetY();
          maxY = segment.GetY() + lineHeight;
        }
        else
        {
          if (minY > segment.GetY())
            minY = segment.GetY();
          if (maxY < segment.GetY() + lineHeight)
            maxY = segment.GetY() + lineHeight;
        }
      }
      return maxY - minY;
    }

    /// <summary>
    /// Sums segment widths only; the margins and justify gaps are handled by the callers.
    /// </summary>
    internal double GetTotalWidth()
    {
      double width = 0;
      foreach (TextSegment2 line in Parts)
      {
        width += line.GetWidth();
      }
      return width;
    }
  }

  /// <summary>
  /// Properties are kept as strings and parsed again on every getter call. Unrecognized values fall
  /// back to defaults.
  /// </summary>
  internal sealed class TextStyle : ICloneable
  {
    internal enum TextDecoration
    {
      None = 0,
      Underline = 1,
      LineThrough = 2
    }

    internal DefaultValueDictionary<string, string> properties;

    /// <summary>
    /// These patterns are built from fixed strings and serve Parse, GetValue, GetForegroundColor
    /// and ParseCreateStampString.
    /// </summary>
    private static readonly Regex SizeRegex = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1581028321));
    private static readonly Regex WeightRegex = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1581028233));
    private static readonly Regex PropertiesRegex = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1581028226));
    private static readonly Regex NumberRegex = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1581027907));
    private static readonly Regex RgbRegex = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1581027956));
    private static readonly Regex RgbDecimalRegex = DraneZo.Text.RegexManager.CreateRegex(StringDecoder2.GetString(1581027900));

    public TextStyle()
    {
      properties = new DefaultValueDictionary<string, string>();
    }

    public TextStyle(string value) : this()
    {
      Parse(value);
    }

    /// <summary>
    /// Builds a new dictionary from the other style's properties, so a clone does not share the
    /// dictionary object.
    /// </summary>
    public TextStyle(TextStyle other)
    {
      properties = new DefaultValueDictionary<string, string>(other.properties);
    }

    /// <summary>
    /// Groups 1/2 and 4/5 capture key/value pairs in two alternative forms; each pair is trimmed,
    /// and a later duplicate key overwrites an earlier one. The shorthand key is expanded
    /// afterwards.
    /// </summary>
    private void Parse(string value)
    {
      Match match = PropertiesRegex.Match(value);
      if (match.Success)
      {
        string key, val;
        for (int i = 0; i < match.Groups[1].Captures.Count; i++)
        {
          key = match.Groups[1].Captures[i].Value.Trim();
          val = match.Groups[2].Captures[i].Value.Trim();
          properties[key] = val;
        }
        for (int i = 0; i < match.Groups[4].Captures.Count; i++)
        {
          key = match.Groups[4].Captures[i].Value.Trim();
          val = match.Groups[5].Captures[i].Value.Trim();
          properties[key] = val;
        }
      }
      ParseAttributes();
    }

    /// <summary>
    /// Overlays the parsed values on a clone and leaves this style unchanged.
    /// </summary>
    internal TextStyle WithProperties(string value)
    {
      TextStyle style = (TextStyle)Clone();
      style.Parse(value);
      return style;
    }

    /// <summary>
    /// Parses the first capture of group 1 with the invariant culture. It returns the default when
    /// the key is missing, the pattern fails or the number does not parse.
    /// </summary>
    private double GetValue(string key, double defaultValue, Regex regex)
    {
      double result = defaultValue;
      if (properties.ContainsKey(key))
      {
        Match match = regex.Match(properties[key].ToString());
        if (match.Success)
        {
          double value;
          if (double.TryParse(match.Groups[1].Captures[0].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            result = value;
        }
      }
      return result;
    }

    private double GetLength(string key, double defaultValue)
    {
      return GetValue(key, defaultValue, NumberRegex);
    }

    /// <summary>
    /// The default is 400, two keywords map to 400 and 700, and numbers are parsed, so IsBold
    /// treats 600 as bold and 500 as not bold.
    /// </summary>
    internal double GetFontWeight()
    {
      double weight = 400;
      if (properties.ContainsKey(StringDecoder2.GetString(1580726202)))
      {
        string value = properties[StringDecoder2.GetString(1580726202)].ToString();
        if (value == StringDecoder2.GetString(1580671978))
        {
          weight = 400;
        }
        else if (value == StringDecoder2.GetString(1580697670))
        {
          weight = 700;
        }
        else
        {
          double parsed;
          if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
            weight = parsed;
        }
      }
      return weight;
    }

    /// <summary>
    /// Returns -1 when the key is missing, which TextLine.GetHeight reads as "measure from the
    /// font"; a present but unparseable value gives 16.
    /// </summary>
    internal double GetLineHeight()
    {
      if (!properties.ContainsKey(StringDecoder2.GetString(1580725868)))
        return -1;
      return GetLength(StringDecoder2.GetString(1580725868), 16);
    }

    /// <summary>
    /// Formats with the invariant number format, matching the invariant parse in GetValue.
    /// </summary>
    internal void SetLineHeight(double value)
    {
      properties[StringDecoder2.GetString(1580725868)] = string.Format(CultureInfo.InvariantCulture.NumberFormat, StringDecoder2.GetString(1581028092), value);
    }

    internal bool IsBold()
    {
      return GetFontWeight() > 500;
    }

    internal void SetBold(bool value)
    {
      properties[StringDecoder2.GetString(1580726202)] = value ? StringDecoder2.GetString(1580697670) : StringDecoder2.GetString(1580671978);
    }

    /// <summary>
    /// Only the exact lowercase words are recognized; any other value aligns left.
    /// </summary>
    internal DraneZo.HorizontalAlignment GetAlignment()
    {
      DraneZo.HorizontalAlignment ret = DraneZo.HorizontalAlignment.Left;
      if (properties.ContainsKey(StringDecoder2.GetString(1580724533)))
      {
        var align = properties[StringDecoder2.GetString(1580724533)].ToString();
        if (align == "center")
        {
          ret = DraneZo.HorizontalAlignment.Center;
        }
        else if (align == "right")
        {
          ret = DraneZo.HorizontalAlignment.Right;
        }
        else if (align == "justify")
        {
          ret = DraneZo.HorizontalAlignment.Justify;
        }
      }

      return ret;
    }

    internal bool IsItalic()
    {
      bool italic = false;
      if (properties.ContainsKey(StringDecoder2.GetString(1580726174)))
      {
        if (properties[StringDecoder2.GetString(1580726174)].ToString() == StringDecoder2.GetString(1580697696))
          italic = true;
      }
      return italic;
    }

    internal void SetItalic(bool value)
    {
      properties[StringDecoder2.GetString(1580726174)] = value ? StringDecoder2.GetString(1580697696) : StringDecoder2.GetString(1580671978);
    }

    internal string GetFontFamily()
    {
      string family = null;
      if (properties.ContainsKey(StringDecoder2.GetString(1580726268)))
        family = properties[StringDecoder2.GetString(1580726268)].ToString();
      return family;
    }

    internal void SetFontFamily(string value)
    {
      properties[StringDecoder2.GetString(1580726268)] = value;
    }

    /// <summary>
    /// Holds the resource name that TextSegment2.Initialize writes back after font resolution.
    /// </summary>
    internal string GetFontFile()
    {
      string file = null;
      if (properties.ContainsKey(StringDecoder2.GetString(1581027980)))
        file = properties[StringDecoder2.GetString(1581027980)].ToString();
      return file;
    }

    internal void SetFontFile(string value)
    {
      properties[StringDecoder2.GetString(1581027980)] = value;
    }

    /// <summary>
    /// Rise defaults to 0 and font size defaults to 16 when the key is missing or unparseable.
    /// </summary>
    internal double GetRise()
    {
      return GetLength(StringDecoder2.GetString(1580724734), 0);
    }

    internal double GetFontSize()
    {
      return GetLength(StringDecoder2.GetString(1580726158), 16);
    }

    internal void SetFontSize(double value)
    {
      properties[StringDecoder2.GetString(1580726158)] = string.Format(CultureInfo.InvariantCulture.NumberFormat, StringDecoder2.GetString(1581028092), value);
    }

    /// <summary>
    /// Uses substring tests, so one value can set both flags; "underline linethrough" gives 3.
    /// </summary>
    internal TextDecoration GetDecoration()
    {
      TextDecoration ret = TextDecoration.None;
      if (properties.ContainsKey(StringDecoder2.GetString(1580724676)))
      {
        var name = properties[StringDecoder2.GetString(1580724676)].ToString();
        if (name.Contains("underline") || name.Contains("starthorizontalof"))
        {
          ret |= TextDecoration.Underline;
        }
        if (name.Contains("linethrough"))
        {
          ret |= TextDecoration.LineThrough;
        }
      }
      return ret;
    }

    /// <summary>
    /// Shifts four bits per character, so "ff" gives 255 and "1a" gives 26. A non-hex character
    /// still shifts but adds nothing.
    /// </summary>
    private int _HexToByte(string hex)
    {
      int ret = 0;
      var strVal = hex;
      var len = strVal.Length;
      for (int i = 0; i < len; i++)
      {
        var chh = strVal[i];
        ret <<= 4;
        if (chh >= '0' && chh <= '9')
          ret += (byte)chh - 48;
        else if (chh >= 'a' && chh <= 'f')
          ret += (byte)chh - 97 + 10;
        else if (chh >= 'A' && chh <= 'F')
          ret += (byte)chh - 65 + 10;
      }
      return ret;
    }

    /// <summary>
    /// Accumulates decimal digits without validation, so "128" gives 128. Color.FromArgb throws for
    /// a component above 255.
    /// </summary>
    private int _IntToByte(string str)
    {
      int ret = 0;
      var strVal = str;
      var len = strVal.Length;
      for (int i = 0; i < len; i++)
      {
        ret = ret * 10 + strVal[i] - 48;
      }
      return ret;
    }

    /// <summary>
    /// Tries the hex pattern, then the decimal pattern, and falls back to black.
    /// </summary>
    private Color GetForegroundColor(string colorCode)
    {
      Color rColor = Color.Black;
      var rGBCheck = RgbRegex.Match(colorCode);
      if (rGBCheck.Success)
      {
        var red = _HexToByte(rGBCheck.Groups[1].Captures[0].Value);
        var green = _HexToByte(rGBCheck.Groups[2].Captures[0].Value);
        var blue = _HexToByte(rGBCheck.Groups[3].Captures[0].Value);
        rColor = Color.FromArgb(red, green, blue);
      }
      else
      {
        rGBCheck = RgbDecimalRegex.Match(colorCode);
        if (rGBCheck.Success)
        {
          var red = _IntToByte(rGBCheck.Groups[1].Captures[0].Value);
          var green = _IntToByte(rGBCheck.Groups[2].Captures[0].Value);
          var blue = _IntToByte(rGBCheck.Groups[3].Captures[0].Value);
          rColor = Color.FromArgb(red, green, blue);
        }
      }
      return rColor;
    }

    internal Color GetColor()
    {
      var color = Color.Black;
      if (properties.ContainsKey(StringDecoder2.GetString(1580696711)))
      {
        var name = properties[StringDecoder2.GetString(1580696711)].ToString();
        color = GetForegroundColor(name);
      }
      return color;
    }

    internal void SetColor(Color color)
    {
      properties[StringDecoder2.GetString(1580696711)] = string.Format(StringDecoder2.GetString(1581028012), color.R, color.G, color.B);
    }

    private bool space(char hh)
    {
      return hh == ' ';
    }

    private bool daggah(char hh)
    {
      return hh == ',';
    }

    /// <summary>
    /// Skips any run of spaces and commas between tokens.
    /// </summary>
    private void skipSpace(string str, ref int seek)
    {
      while (seek < str.Length && (space(str[seek]) || daggah(str[seek])))
      {
        seek++;
      }
    }

    /// <summary>
    /// Reads up to the closing single quote and consumes it; an unterminated string reads to the
    /// end.
    /// </summary>
    private string readString(string str, ref int seek)
    {
      string ret = string.Empty;
      while (seek < str.Length && str[seek] != '\'')
      {
#pragma warning disable S1643
        ret += str[seek];
#pragma warning restore S1643
        seek++;
      }

      if (seek < str.Length)
        seek++;
      return ret;
    }

    /// <summary>
    /// Reads until a space or comma and consumes that one separator.
    /// </summary>
    private string readToken(string str, ref int seek)
    {
      string ret = string.Empty;
      while (seek < str.Length && !space(str[seek]) && !daggah(str[seek]))
      {
#pragma warning disable S1643
        ret += str[seek];
#pragma warning restore S1643
        seek++;
      }
      if (seek < str.Length)
        seek++;
      return ret;
    }

    /// <summary>
    /// Tokenizes the shorthand value. Weight and style start from a fixed keyword, so applying the
    /// shorthand resets both even when it does not mention them. A quoted token such as 'Times New
    /// Roman' is read whole with its spaces. Each token is classed as the italic keyword, the bold
    /// keyword, a size, a weight, or otherwise a family, and only the first family token is kept.
    /// </summary>
    private void ParseCreateStampString(string v)
    {
      var argv = new Dictionary<string, string>();

      argv[StringDecoder2.GetString(1580726202)] = StringDecoder2.GetString(1580671978);
      argv[StringDecoder2.GetString(1580726174)] = StringDecoder2.GetString(1580671978);
      string tok;
      var seek = 0;
      while (seek < v.Length)
      {
        skipSpace(v, ref seek);
        if (seek >= v.Length)
          break;
        if (v[seek] == '\'')
        {
          seek++;
          tok = readString(v, ref seek);
        }
        else
        {
          tok = readToken(v, ref seek);
        }
        if (tok == StringDecoder2.GetString(1580697696))
        {
          argv[StringDecoder2.GetString(1580726174)] = tok;
        }
        else if (tok == StringDecoder2.GetString(1580697670))
        {
          argv[StringDecoder2.GetString(1580726202)] = tok;
        }
        else if (SizeRegex.Match(tok).Success)
        {
          argv[StringDecoder2.GetString(1580726158)] = tok;
        }
        else if (WeightRegex.Match(tok).Success)
        {
          argv[StringDecoder2.GetString(1580726202)] = tok;
        }
        else
        {
          if (!argv.ContainsKey(StringDecoder2.GetString(1580726268)))
            argv[StringDecoder2.GetString(1580726268)] = tok;
        }
      }
      foreach (string str in argv.Keys)
      {
        properties[str] = argv[str];
      }
    }

    /// <summary>
    /// The shorthand key is removed after expansion so that a later Parse through WithProperties
    /// does not expand it again and overwrite newer weight, style or size values.
    /// </summary>
    private void ParseAttributes()
    {
      if (properties.ContainsKey(StringDecoder2.GetString(1580697201)))
      {
        ParseCreateStampString(properties[StringDecoder2.GetString(1580697201)]);
        properties.Remove(StringDecoder2.GetString(1580697201));
      }
    }

    public object Clone()
    {
      return new TextStyle(this);
    }
  }
}
