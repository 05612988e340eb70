/*
 * Turns a shape's formatted text into a Drawing2 holding laid-out text lines, optional background
 * boxes and double strike or double underline lines. The constructor prepares runBuilder with the
 * default font, character style 0, a vertical offset, paragraph style 0 and tab set 0.
 * BuildDrawing then hands each text item to its own Accept method with this renderer. The public
 * Apply and Add methods take the Cp, Pp, IndexTxt, Txt and Fld item types and either change
 * runBuilder's state or append text to it. Field values go through FormatFieldValue, which can
 * re-render them as dates under a culture derived from the field's format and can convert some
 * measurement formats. After layout, backgrounds and decoration lines are added, and the shape's
 * absolute transform is applied last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Aspose.Diagram;

internal sealed class TextShapeRenderer : UnitConverter
{
    /// <summary>
    /// Maps a numeric date format code to a StringTable id for the short date pattern. Codes 19 and
    /// 200 are absent, and a few codes share the same id. ApplyDatePattern handles 200 before using
    /// this table.
    /// </summary>
    private static readonly Dictionary<int, int> DatePatternIds = new Dictionary<int, int>
    {
        { 0, -231351082 },
        { 1, -231398615 },
        { 2, -231417702 },
        { 3, -231398600 },
        { 4, -231431842 },
        { 5, -231398606 },
        { 6, -231398650 },
        { 7, -231398631 },
        { 8, -231398418 },
        { 9, -231398430 },
        { 10, -231398416 },
        { 11, -231398438 },
        { 12, -231398489 },
        { 13, -231398479 },
        { 14, -231398501 },
        { 15, -231398786 },
        { 16, -231398798 },
        { 17, -231398848 },
        { 18, -231398827 },
        { 20, -231398233 },
        { 21, -231398876 },
        { 22, -231398855 },
        { 23, -231398899 },
        { 24, -231398884 },
        { 25, -231398675 },
        { 26, -231398657 },
        { 27, -231398708 },
        { 28, -231398717 },
        { 29, -231398740 },
        { 30, -231466427 },
        { 31, -231398722 },
        { 32, -231398735 },
        { 33, -231398779 },
        { 34, -231398760 },
        { 35, -231399060 },
        { 36, -231399070 },
        { 37, -231350591 },
        { 38, -231398399 },
        { 39, -231398392 },
        { 201, -231399055 },
        { 202, -231398675 },
        { 203, -231398190 },
        { 204, -231376580 },
        { 205, -231399079 },
        { 206, -231399128 },
        { 207, -231399105 },
        { 208, -231399154 },
        { 209, -231399144 },
        { 210, -231398930 },
        { 211, -231398941 },
        { 212, -231398971 },
        { 213, -231398998 },
        { 214, -231398981 },
        { 215, -231398760 },
        { 216, -231399034 }
    };

    /// <summary>
    /// Layout state that every Apply and Add method writes to. Fonts, colors, tabs, paragraph and
    /// baseline are set on it before text is appended.
    /// </summary>
    internal TextLayout runBuilder;

    private string fontName;

    /// <summary>
    /// Used for the base and text fonts whenever the current character style supplies none.
    /// </summary>
    private TextMeasurer defaultFont;

    private ShapeView view;

    private IWarningCallback warningCallback;

    public TextShapeRenderer(ShapeView view, float sizeScale, double pageScale, string fontName, IWarningCallback warningCallback)
        : base(sizeScale, pageScale)
    {
        this.view = view;
        this.fontName = fontName;
        this.warningCallback = warningCallback;
        // One twelfth divided by the page scale. For example, a page scale of 0.5 gives a default
        // size of about 0.1667.
        float defaultSize = (float)(0.08333333333333333 / pageScale);
        // A null or empty font name falls back to a fixed family name taken from StringTable.
        if (fontName != null && fontName.Length > 0)
        {
            defaultFont = FontCatalog.GetInstance().MeasureFont(fontName, defaultSize, System.Drawing.FontStyle.Regular);
        }
        else
        {
            defaultFont = FontCatalog.GetInstance().MeasureFont(StringTable.GetString2(-231461047), defaultSize, System.Drawing.FontStyle.Regular);
        }
        // runBuilder must exist before the calls below, because each of them writes into it.
        runBuilder = new TextLayout(view, pageScale, warningCallback);
        // Character style 0 is applied here with a null callback; Cp items later pass
        // warningCallback.
        ApplyCharacter(0, null);
        ApplyVerticalAlignment();
        // Paragraph style 0 is applied only when the shape has text and that text lacks a
        // particular StringTable marker.
        if (view.GetShape().Text != null && view.GetShape().Text.Value.Text.IndexOf(StringTable.GetString2(-231398315)) == -1)
        {
            ApplyParagraphIndex(0);
        }
        ApplyTabs(0);
    }

    public Drawing2 BuildDrawing(Text text)
    {
        Drawing2 drawing = new Drawing2();
        // Items are processed in order, because each Cp, Pp or IndexTxt changes the state used by
        // the text that follows it.
        for (int index = 0; index < text.Value.Count; index++)
        {
            // The keep-open flag is set just before the last item is dispatched.
            if (index == text.Value.Count - 1)
            {
                runBuilder.SetKeepOpen(true);
            }
            FormatTxt item = text.Value[index];
            // A Cp can be skipped instead of applied. This happens when the item two ahead is also
            // a Cp and the text lacks the marker, or when the Cp is second to last and follows a
            // Txt that does not end with a given string. In either case, if the item right after
            // the Cp, trimmed of spaces, equals either of two StringTable strings, the Cp is
            // skipped. For example, with [Txt, Cp, X, Cp] at index 1, index+2 is 3 and within
            // range, so the Cp is skipped when X matches. Both tests keep index+1 inside the list.
            if (item is Cp)
            {
                bool nextIsCp = index + 2 <= text.Value.Count - 1
                    && text.Value.Text.IndexOf(StringTable.GetString2(-231398315)) == -1
                    && text.Value[index + 2] is Cp;
                bool lastAfterOpenTxt = index + 1 == text.Value.Count - 1
                    && index > 0
                    && text.Value[index - 1] is Txt
                    && !((Txt)text.Value[index - 1]).Text.EndsWith(StringTable.GetString2(-231431227));
                if (nextIsCp || lastAfterOpenTxt)
                {
                    string nextValue = text.Value[index + 1].Value;
                    if (nextValue.Trim(' ') == StringTable.GetString2(-231431176))
                    {
                        continue;
                    }
                    string followingValue = text.Value[index + 1].Value;
                    if (followingValue.Trim(' ') == StringTable.GetString2(-231431227))
                    {
                        continue;
                    }
                }
            }
            // Every item not skipped above goes through its own Accept with this renderer.
            item.Accept(this);
        }

        // A placeable routable shape with a non-empty text background gets a box over the bounds
        // of all laid-out lines, filled with that color. It may also receive the second box below.
        if (view.GetShape().Misc != null && view.GetShape().Misc.ObjType.Value == ObjTypeValue.ShapePlaceableRoutable)
        {
            System.Drawing.Color routableBackground = view.GetTextBackground();
            if (!routableBackground.IsEmpty && runBuilder.FinishLines().Count > 0)
            {
                ArgbColor routableColor = ArgbColor.FromColor(view.GetTextBackground());
                ShapeGeometry routableBox = ShapeGeometry.FromRectangle(runBuilder.FinishLines().GetBounds());
                routableBox.SetPathFormat(runBuilder.FinishLines()[0].GetDocument());
                routableBox.SetGeometryTarget(new SolidFillShape(routableColor));
                drawing.Add2(routableBox);
            }
        }

        System.Drawing.Color textBackground = view.GetTextBackground();
        if (!textBackground.IsEmpty)
        {
            ArgbColor fillColor = ArgbColor.FromColor(view.GetTextBackground());
            if (runBuilder.FinishLines().Count > 0)
            {
                // Here the box is added only for one-dimensional shapes or when the fill's ARGB
                // value is -1, meaning every channel is 255 (opaque white).
                if (view.IsOneD() || fillColor.ToArgb() == -1)
                {
                    System.Drawing.RectangleF bounds = runBuilder.FinishLines().GetBounds();
                    // For 2-D shapes with non-default layout relationships, the box grows by the
                    // top margin and narrows by half the right margin. For example, a box 2 wide
                    // and 1 high with a top margin of 0.1 and a right margin of 0.2 becomes 1.9
                    // wide and 1.1 high. These margins are used unscaled, whereas
                    // ApplyVerticalAlignment divides margins by the page scale.
                    if (!view.IsOneD() && !view.GetShape().Layout.Relationships.IsDefault)
                    {
                        bounds.Height += (float)view.GetTextBlock().TopMargin.Value;
                        bounds.Width -= (float)view.GetTextBlock().RightMargin.Value / 2f;
                    }
                    ShapeGeometry backgroundBox = ShapeGeometry.FromRectangle(bounds);
                    backgroundBox.SetPathFormat(runBuilder.FinishLines()[0].GetDocument());
                    if (!view.GetTextBackground().IsEmpty)
                    {
                        backgroundBox.SetGeometryTarget(new SolidFillShape(fillColor));
                        drawing.Add2(backgroundBox);
                    }
                }
            }
        }

        // A line whose text is exactly one space is dropped. For every other line, its decoration
        // lines are added just ahead of the line itself.
        foreach (TextShape line in runBuilder.FinishLines())
        {
            string lineText = line.GetText();
            if (lineText.Length != 1 || lineText[0] != ' ')
            {
                if (line.GetTextStyle().IsKerned())
                {
                    AddStrikeLines(line, drawing);
                }
                if (line.GetTextStyle().IsWrapped())
                {
                    AddUnderlines(line, drawing);
                }
                drawing.Add2(line);
            }
        }
        // The transform is applied after every box and line has been built in the same
        // untransformed coordinates as the laid-out text.
        drawing.ApplyTransform(view.GetAbsoluteTransform());
        return drawing;
    }

    /// <summary>
    /// Places two lines just below the vertical middle, at middle + h/15 and middle + h/5. For
    /// example, with top 0 and height 30, they fall at y 17 and y 21.
    /// </summary>
    public void AddStrikeLines(TextShape shape, Drawing2 drawing)
    {
        ArgbColor color = shape.GetForeColor();
        System.Drawing.RectangleF bounds = shape.GetBounds();
        float middle = bounds.Top + bounds.Height / 2f;
        AddHorizontalLine(shape, drawing, color, bounds, middle + bounds.Height / 15f);
        AddHorizontalLine(shape, drawing, color, bounds, middle + bounds.Height / 5f);
    }

    /// <summary>
    /// Places two lines at bottom - h/10 and at the bottom edge. For example, with top 0 and height
    /// 30, they fall at y 27 and y 30.
    /// </summary>
    public void AddUnderlines(TextShape shape, Drawing2 drawing)
    {
        ArgbColor color = shape.GetForeColor();
        System.Drawing.RectangleF bounds = shape.GetBounds();
        AddHorizontalLine(shape, drawing, color, bounds, bounds.Bottom - bounds.Height / 10f);
        AddHorizontalLine(shape, drawing, color, bounds, bounds.Bottom);
    }

    /// <summary>
    /// Draws a line across the full width of the text bounds at height y. It shares the text
    /// shape's path format and uses the shape's fore color with a fixed width of 0.013888889.
    /// </summary>
    private static void AddHorizontalLine(TextShape shape, Drawing2 drawing, ArgbColor color, System.Drawing.RectangleF bounds, float y)
    {
        System.Drawing.PointF start = new System.Drawing.PointF(bounds.Left, y);
        System.Drawing.PointF end = new System.Drawing.PointF(bounds.Right, y);
        ShapeGeometry line = ShapeGeometry.FromLine(start, end);
        line.SetPathFormat(shape.GetDocument());
        line.SetOwner(new LineStyle2(color));
        line.GetOwner3().SetWidth(0.013888889f);
        drawing.Add2(line);
    }

    /// <summary>
    /// The style index is embedded in the item's string; ParseIndex extracts it and defaults to 0.
    /// </summary>
    public void ApplyParagraph(Pp paragraph)
    {
        int index = ParseIndex(paragraph.Value);
        ApplyParagraphIndex(index);
    }

    public void ApplyTabStops(IndexTxt tabs)
    {
        int index = ParseIndex(tabs.Value);
        ApplyTabs(index);
    }

    /// <summary>
    /// Unlike the constructor's call, switching character style here passes warningCallback, which
    /// reaches only the text font.
    /// </summary>
    public void ApplyCharFormat(Cp character)
    {
        int index = ParseIndex(character.Value);
        ApplyCharacter(index, warningCallback);
    }

    public void AddTextRun(Txt txt)
    {
        runBuilder.AppendTxt(txt);
    }

    /// <summary>
    /// Appends a field's text. A missing field adds nothing. A field whose formula matches a
    /// certain string first has its Val set to a fixed string. Fields that match a specific
    /// formula, format, UICat 4 and UIFmt 37 are skipped, and so are fields with an empty value or
    /// Del set to True.
    /// </summary>
    public void AddField(Fld fld)
    {
        int index = ParseIndex(fld.Value);
        Field field = view.GetField(index);
        if (field != null && field.Value.Ufev.F == StringTable.GetString2(-231398357))
        {
            field.Value.Val = StringTable.GetString2(-231431227);
        }
        if (field != null
            && field.Value.Ufev.F == StringTable.GetString2(-231398342)
            && field.Format.Val == StringTable.GetString2(-231350591)
            && field.UICat.Value == 4d
            && field.UIFmt.Value == 37d)
        {
            return;
        }
        if (field != null && field.Value.Val != null && field.Value.Val != string.Empty)
        {
            if (field.Del == BOOL.True)
            {
                return;
            }
            // Character style 0 is reapplied before the field text when the format matches,
            // runBuilder's text mode is still ArgbColor.Empty, and the shape has more than one
            // character style.
            if (field.Format.Val == StringTable.GetString2(-231350591)
                && runBuilder.GetTextMode() == ArgbColor.Empty
                && view.GetShape().Chars != null
                && view.GetShape().Chars.Count > 1)
            {
                ApplyCharacter(0, null);
            }
            bool horizontalInVertical = field.ObjectKind.Value == ObjectKindValue.HorizontalInVertical;
            string text = FormatFieldValue(field);
            // Two format strings force upper or lower case. ToUpper and ToLower without an
            // argument follow the current culture.
            if (field.Format.Val == StringTable.GetString2(-231398392))
            {
                text = text.ToUpper();
            }
            else if (field.Format.Val == StringTable.GetString2(-231398399))
            {
                text = text.ToLower();
            }
            if (text != null && text.Length > 0)
            {
                runBuilder.AppendText(text, horizontalInVertical);
            }
        }
    }

    /// <summary>
    /// Builds a field's displayed text. An empty format is borrowed from the master shape's field
    /// at the same IX when the master has that many fields. If the unquoted pattern contains any of
    /// three markers or is numeric, the value is re-rendered as a date. The result then passes
    /// through FormatMeasuredValue. When the field has a formula, the shape's own FormatFieldText
    /// is applied last.
    /// </summary>
    internal string FormatFieldValue(Field field)
    {
        string value = field.Value.Val;
        string result = value;
        string format = field.Format.Val;
        if (format.Length == 0
            && view.GetShape().MasterShape != null
            && view.GetShape().MasterShape.Fields != null
            && view.GetShape().MasterShape.Fields.Count > field.IX)
        {
            format = view.GetShape().MasterShape.Fields[field.IX].Format.Val;
        }
        string pattern = TrimFormatQuotes(format);
        if (pattern.IndexOf(StringTable.GetString2(-231398374)) != -1
            || pattern.IndexOf(StringTable.GetString2(-231453562)) != -1
            || pattern.IndexOf(StringTable.GetString2(-231458834)) != -1
            || DataConversionHelper.IsNumericString(pattern))
        {
            CultureInfo culture = FindCulture(pattern, field);
            if (culture != null)
            {
                result = ParseDateValue(value, culture);
            }
        }
        result = FormatMeasuredValue(result, pattern, field);
        if (field.Value.Ufev.F != null)
        {
            result = view.GetShape().FormatFieldText(result, field);
        }
        return result;
    }

    /// <summary>
    /// Applies measurement formats. A format starting with the marker reads a token from character
    /// 4, drops the token's last character and parses it as a kind. Kind 1 divides by 12 or appends
    /// a suffix, depending on the unit. Kind 3 always divides by 12. Kind 12 converts radians to
    /// degrees rounded to 2 places, so 1.5708 gives 90. Any other kind, or a non-numeric value, is
    /// returned unchanged.
    /// </summary>
    private string FormatMeasuredValue(string value, string format, Field field)
    {
        double number;
        string result = value;
        if (format.StartsWith(StringTable.GetString2(-231398163)))
        {
            if (!DataConversionHelper.IsNumericString(value))
            {
                return result;
            }
            string token = TextLayout.ReadToken(format.ToCharArray(), 4);
            int kind = ValueFormatter.ParseIntStrict(token.Substring(0, token.Length - 1));
            switch (kind)
            {
                case 1:
                    number = ValueFormatter.ParseDoubleOrZero(value);
                    if (field.Value.Ufev.Unit == MeasureConst.F_I)
                    {
                        // string.Concat formats the double with the current culture, so the
                        // decimal separator can vary, unlike the millimetre branch.
                        result = string.Concat(number / 12d, StringTable.GetString2(-231398169));
                    }
                    else if (field.Value.Ufev.Unit == MeasureConst.IN_F)
                    {
                        result = string.Concat(number, StringTable.GetString2(-231398151));
                    }
                    break;
                case 3:
                    number = ValueFormatter.ParseDoubleOrZero(value);
                    result = string.Concat(number / 12d, StringTable.GetString2(-231398169));
                    break;
                case 12:
                    number = ValueFormatter.ParseDoubleOrZero(value);
                    result = string.Concat(Math.Round(number * 180d / Math.PI, 2), StringTable.GetString2(-231398157));
                    break;
                // Builds a feet, inches and fraction form, and a zero value gives an empty string.
                // For example, 30.375 gives feet 2.53125, so whole feet 2, inches 6.375, whole
                // inches 6 and fraction 0.375. If CalcDenominator returns 8, the numerator is
                // round(8 × 0.375) = 3.
                case 18:
                    number = ValueFormatter.ParseDoubleOrZero(value);
                    if (number == 0d)
                    {
                        return string.Empty;
                    }
                    double feet = number / 12d;
                    double inches = (feet - Math.Floor(feet)) * 12d;
                    double fraction = inches - Math.Floor(inches);
                    int denominator = Aspose.Diagram.Manipulation.FormulasHelper.CalcDenominator(fraction);
                    double numerator = Math.Round(denominator * fraction);
                    result = string.Concat(new object[]
                    {
                        Math.Floor(feet),
                        StringTable.GetString2(-231398202),
                        Math.Floor(inches),
                        StringTable.GetString2(-231421870),
                        numerator,
                        StringTable.GetString2(-231419428),
                        denominator,
                        StringTable.GetString2(-231398151)
                    });
                    break;
            }
            return result;
        }
        // Keeps only the text after the first occurrence of the format string. When that string is
        // absent, IndexOf gives -1, start becomes 0, and the value is unchanged.
        if (format == StringTable.GetString2(-231466427))
        {
            int start = result.IndexOf(StringTable.GetString2(-231466427)) + 1;
            result = result.Substring(start);
        }
        else if (format == StringTable.GetString2(-231398183))
        {
            // Converts inches to millimetres with invariant formatting; for example, 2 becomes
            // 50.8.
            number = ValueFormatter.ParseDoubleOrZero(value);
            double millimetres = number * 25.4;
            result = DataConversionHelper.DoubleToInvariantString(millimetres) + StringTable.GetString2(-231469856);
        }
        return result;
    }

    /// <summary>
    /// Re-renders a value with the culture's short date pattern. The parse route depends on which
    /// marker the value contains: an exact parse with a fixed format, a general invariant parse, or
    /// an OLE Automation date number. Any exception, including one caused by a null value, returns
    /// the input unchanged.
    /// </summary>
    internal static string ParseDateValue(string value, CultureInfo culture)
    {
        string result = value;
        try
        {
            if (value.IndexOf(StringTable.GetString2(-231466427)) != -1)
            {
                DateTime date = DateTime.ParseExact(value, StringTable.GetString2(-231424045), CultureInfo.InvariantCulture);
                result = date.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
            }
            else if (value.IndexOf(StringTable.GetString2(-231419428)) != -1)
            {
                DateTime date = DateTime.Parse(value, CultureInfo.InvariantCulture);
                result = date.ToString(culture.DateTimeFormat.ShortDatePattern, culture);
            }
            else
            {
                double oaDate = double.Parse(value, CultureInfo.InvariantCulture);
                result = DateTime.FromOADate(oaDate).ToString(culture.DateTimeFormat.ShortDatePattern, culture);
            }
        }
        catch
        {
        }
        return result;
    }

    /// <summary>
    /// Every branch yields a culture, so the result is never null. One pattern uses the current
    /// culture as it is. Numeric patterns are truncated to an int code, so 14.7 becomes 14, and
    /// passed to ApplyDatePattern. Every other pattern becomes the short date pattern of a new
    /// culture built from a fixed name with user overrides enabled.
    /// </summary>
    private CultureInfo FindCulture(string pattern, Field field)
    {
        CultureInfo culture;
        if (pattern == StringTable.GetString2(-231398190))
        {
            culture = new CultureInfo(StringTable.GetString2(-231462357), true);
            culture.DateTimeFormat.ShortDatePattern = pattern;
        }
        else if (pattern == StringTable.GetString2(-231398233))
        {
            culture = CultureInfo.CurrentCulture;
        }
        else if (pattern == StringTable.GetString2(-231398213)
            || pattern == StringTable.GetString2(-231398267)
            || pattern == StringTable.GetString2(-231398252))
        {
            culture = new CultureInfo(StringTable.GetString2(-231462357), true);
            culture.DateTimeFormat.ShortDatePattern = pattern;
        }
        else if (DataConversionHelper.IsNumericString(pattern))
        {
            int code = (int)DataConversionHelper.ParseInvariantDouble(pattern);
            culture = new CultureInfo(StringTable.GetString2(-231462357), true);
            ApplyDatePattern(code, culture, field);
        }
        else
        {
            culture = new CultureInfo(StringTable.GetString2(-231462357), true);
            culture.DateTimeFormat.ShortDatePattern = pattern;
        }
        return culture;
    }

    /// <summary>
    /// Chooses a date pattern from the language of the character style just before this field. The
    /// text is read from shapeView, while character styles are read from the view field; the only
    /// caller passes view for both.
    /// </summary>
    private void ApplyLanguageDatePattern(ShapeView shapeView, CultureInfo culture, Field field)
    {
        Cp charFormat = null;
        if (shapeView.GetText() == null)
        {
            culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398551);
            return;
        }
        // A Cp is remembered only while nothing else follows it. Any other item resets it, and the
        // loop stops at the Fld whose index equals field.IX. If no Fld matches and the text ends
        // with a Cp, that last Cp is used.
        foreach (FormatTxt item in shapeView.GetText().Value)
        {
            if (item is Cp)
            {
                charFormat = (Cp)item;
            }
            else if (item is Fld)
            {
                Fld fld = (Fld)item;
                if (fld.GetFieldIndex() == field.IX)
                {
                    break;
                }
                charFormat = null;
            }
            else
            {
                charFormat = null;
            }
        }
        // With no Cp directly before the field, a second fixed pattern is used instead of the
        // default.
        if (charFormat == null)
        {
            culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398536);
            return;
        }
        // Four language names each select their own pattern. Any other language, or a missing
        // character style, falls back to the default pattern.
        if (view.GetShape().Chars != null
            && view.GetShape().Chars.Count > charFormat.GetCharIndex()
            && view.GetShape().Chars[charFormat.GetCharIndex()] != null)
        {
            Aspose.Diagram.Char character = view.GetShape().Chars[charFormat.GetCharIndex()];
            string language = ValueChecks.LanguageIdToName(character.LangID.Value);
            if (language == StringTable.GetString2(-231462357))
            {
                culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398551);
                return;
            }
            if (language == StringTable.GetString2(-231462313))
            {
                culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398536);
                return;
            }
            if (language == StringTable.GetString2(-231462621))
            {
                culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398583);
                return;
            }
            if (language == StringTable.GetString2(-231462048))
            {
                culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398566);
                return;
            }
            culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398551);
            return;
        }
        culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398551);
    }

    /// <summary>
    /// Code 200 selects a pattern by language, and codes in the table use their mapped pattern.
    /// Codes 40 to 81 and 217 to 219 use the default pattern. Any other code, such as 19, leaves
    /// the culture's own short date pattern unchanged.
    /// </summary>
    private void ApplyDatePattern(int code, CultureInfo culture, Field field)
    {
        if (code == 200)
        {
            ApplyLanguageDatePattern(view, culture, field);
            return;
        }
        int patternId;
        if (DatePatternIds.TryGetValue(code, out patternId))
        {
            culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(patternId);
        }
        else if (code >= 40 && code <= 81 || code == 217 || code == 218 || code == 219)
        {
            culture.DateTimeFormat.ShortDatePattern = StringTable.GetString2(-231398551);
        }
    }

    /// <summary>
    /// Removes one leading character per pass while the text starts with either of two StringTable
    /// strings, then does the same at the end. An input made only of such characters becomes empty.
    /// </summary>
    private string TrimFormatQuotes(string format)
    {
        string result = format;
        while (result.StartsWith(StringTable.GetString2(-231468006)) || result.StartsWith(StringTable.GetString2(-231431348)))
        {
            result = result.Remove(0, 1);
        }
        while (result.EndsWith(StringTable.GetString2(-231468014)) || result.EndsWith(StringTable.GetString2(-231431333)))
        {
            result = result.Remove(result.Length - 1, 1);
        }
        return result;
    }

    /// <summary>
    /// Computes the baseline offset from the centre of the text rectangle. Margins are divided by
    /// the page scale, and default margins count as 0. Top alignment gives -h/2 + top, bottom gives
    /// h/2 - bottom, and middle gives (top - bottom)/2. For example, a height of 2, a top margin of
    /// 0.1 and a page scale of 1 give -0.9 for top alignment. An empty block or vertical text keeps
    /// the offset at 0.
    /// </summary>
    private void ApplyVerticalAlignment()
    {
        float offset = 0f;
        TextBlock block = view.GetTextBlock();
        float top = !block.TopMargin.IsDefault ? (float)block.TopMargin.Value / view.GetPageScale() : 0f;
        float bottom = !block.BottomMargin.IsDefault ? (float)block.BottomMargin.Value / view.GetPageScale() : 0f;
        System.Drawing.RectangleF textRect = view.GetTextRect();
        if (!block.IsEmpty() && block.TextDirection.Value != TextDirectionValue.Vertical)
        {
            if (block.VerticalAlign.Value == VerticalAlignValue.Top)
            {
                offset = -textRect.Height / 2f + top;
            }
            else if (block.VerticalAlign.Value == VerticalAlignValue.Bottom)
            {
                offset = textRect.Height / 2f - bottom;
            }
            else if (block.VerticalAlign.Value == VerticalAlignValue.Middle)
            {
                offset = (top - bottom) / 2f;
            }
        }
        runBuilder.SetBaselineY(offset);
    }

    /// <summary>
    /// Extracts a named group with a regex from StringTable, built again on every call. A failed
    /// match leaves the group value empty, so the result is 0.
    /// </summary>
    private static int ParseIndex(string value)
    {
        int index = 0;
        Regex regex = new Regex(StringTable.GetString2(-231399019));
        Match match = regex.Match(value);
        string group = match.Groups[StringTable.GetString2(-231399326)].Value;
        if (group != null && group != string.Empty)
        {
            index = int.Parse(group);
        }
        return index;
    }

    /// <summary>
    /// The default tab stop is the block's raw value, or 0 when the block is null or the value is
    /// default.
    /// </summary>
    private void ApplyTabs(int index)
    {
        TabCollection tabs = view.GetTabs(index);
        TextBlock block = view.GetTextBlock();
        float defaultTabStop = block != null && !block.DefaultTabStop.IsDefault ? (float)block.DefaultTabStop.Value : 0f;
        runBuilder.SetTabs(tabs, defaultTabStop);
    }

    /// <summary>
    /// Loads a character style into runBuilder. A missing or empty style leaves locale, small caps
    /// and text mode as they were, sets the base and text fonts to defaultFont, and sets the
    /// fallback and symbol fonts to null.
    /// </summary>
    private void ApplyCharacter(int index, IWarningCallback callback)
    {
        Aspose.Diagram.Char character;
        float size;
        TextMeasurer baseFont = null;
        TextMeasurer textFont = null;
        TextMeasurer fallbackFont = null;
        TextMeasurer symbolFont = null;
        ArgbColor color = null;
        size = 0f;
        character = view.GetCharStyle(index);
        if (character != null && !character.IsEmpty())
        {
            // A LangID of int.MinValue stands for an unset language and becomes 1033.
            runBuilder.SetLocaleId(character.LangID.Value == int.MinValue ? 1033 : character.LangID.Value);
            runBuilder.SetSmallCaps((character.Style.Value & StyleValue.SmallCaps) == StyleValue.SmallCaps);
            // When the size has a formula and its value is double.MinValue, the size is parsed
            // from the formula; otherwise the value is divided by the inherited scale.
            if (!character.Size.Ufe.IsEmpty() && character.Size.Value == double.MinValue)
            {
                size = (float)FormulaEvaluator2.ParseLength(character.Size.Ufe.F);
            }
            else
            {
                size = (float)(character.Size.Value / scale);
            }
            if (!character.Color.IsDefault)
            {
                System.Drawing.Color textColor = CharClass.ResolveColor(character.Color.Value, view.GetColors());
                // One specific color value is replaced by a fixed HTML color unless the shape's
                // shadow is shown at the top level.
                if (character.Color.Value == StringTable.GetString2(-231423256)
                    && view.GetFillStyle().GetShapeShadowShow().Value != ShapeShdwShowValue.TopLevelShow)
                {
                    textColor = System.Drawing.ColorTranslator.FromHtml(StringTable.GetString2(-231423664));
                }
                // Transparency t becomes alpha (1 - t) × 255; for example, t = 0.25 gives alpha
                // 191.
                if (character.ColorTrans.Value > 0d)
                {
                    textColor = System.Drawing.Color.FromArgb((int)((1d - character.ColorTrans.Value) * 255d), textColor.R, textColor.G, textColor.B);
                }
                color = ArgbColor.FromColor(textColor);
            }
            // With no explicit color, the text mode becomes black.
            runBuilder.SetTextMode(color != null ? color : ArgbColor.Black);
            // All four fonts use the same size and style, but only the text font receives the
            // warning callback.
            baseFont = CharClass.CreateBaseFont(character, view.GetFonts(), size, fontName, null);
            textFont = CharClass.CreateTextFont(character, view.GetFonts(), size, fontName, callback);
            fallbackFont = CharClass.CreateFallbackFont(character, view.GetFonts(), size, fontName, null);
            symbolFont = CharClass.CreateSymbolFont(character, view.GetFonts(), size, fontName, null);
            ApplyFontEffects(ref baseFont, character);
            ApplyFontEffects(ref textFont, character);
            ApplyFontEffects(ref fallbackFont, character);
            ApplyFontEffects(ref symbolFont, character);
        }
        runBuilder.SetBaseFont(baseFont != null ? baseFont : defaultFont);
        runBuilder.SetTextFont(textFont != null ? textFont : defaultFont);
        runBuilder.SetFallbackFont(fallbackFont);
        runBuilder.SetSymbolFont(symbolFont);
    }

    /// <summary>
    /// Adjusts one font for the style. Subscript sets small caps and superscript sets all caps. A
    /// font scale other than 1 scales the size and sets the line spacing to that scale, and a
    /// non-default letterspace adds extra spacing. A null font or an empty style is left untouched.
    /// </summary>
    private void ApplyFontEffects(ref TextMeasurer font, Aspose.Diagram.Char character)
    {
        if (character == null || character.IsEmpty())
        {
            return;
        }
        if (font != null)
        {
            if (character.Pos.Value == PosValue.Subscript)
            {
                font.SetSmallCaps(true);
            }
            else if (character.Pos.Value == PosValue.Superscript)
            {
                font.SetAllCaps(true);
            }
            double fontScale = character.FontScale.Value;
            if (fontScale != 1d)
            {
                font.SetFontSize(CharClass.ScaleFontSize((double)font.FontSize(), fontScale));
                font.SetLineSpacing(fontScale);
            }
            if (!character.Letterspace.IsDefault)
            {
                font.SetExtraSpacing((float)character.Letterspace.Value);
            }
            // The kerned and wrapped flags are set on every call, to the double strikethrough and
            // double underline flags. BuildDrawing checks flags of the same names on each line's
            // text style.
            font.SetKerned(character.IsDoubleStrikethrough);
            font.SetWrapped(character.IsDoubleUnderline);
        }
    }

    /// <summary>
    /// A missing or empty paragraph style leaves runBuilder's current paragraph in place.
    /// </summary>
    private void ApplyParagraphIndex(int index)
    {
        Para para = view.GetParaStyle(index);
        if (para != null && !para.IsEmpty())
        {
            runBuilder.SetParagraph(para);
        }
    }
}
