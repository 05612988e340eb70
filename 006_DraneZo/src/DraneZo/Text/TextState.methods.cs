#pragma warning disable CS1591
using System;
using System.Collections.Generic;
using System.Xml;

namespace DraneZo.Text
{
    public partial class TextState
    {
        #region Measurement
        /// <summary>
        /// Returns the width of text with the current font, size, character spacing, horizontal
        /// scaling and kerning table. Results are cached per string until a font, size, scaling,
        /// spacing, sub/superscript or kerning table change clears the cache. The italic branches
        /// index the last character, so text must not be empty when a font style with Italic is
        /// set.
        /// </summary>
        private double MeasureText(string text, bool allowReplacements)
        {
            // The cache key is the string alone; allowReplacements is not part of it. Whichever
            // call measures a string first fixes the cached value for both modes.
            if (GetMeasureCache().TryGetValue(text, out double cached))
                return cached;
            double lastCharMeasure;
            double measure;
            double textMeasure;
            double activeMeasure;
            // Bound to placed page text: the active font dictionary measures. Unbound: the font
            // program's metrics are used.
            if (GetBindingState() == BindingState.Fully)
            {
                activeMeasure = this.Font.GetActiveDictionary().__n54025bc420d549e34538e57b(text, FontSize);
                if (!allowReplacements && IsFontStyleSet && (GetFontStyle() & FontStyles.Italic) != 0)
                {
                    ITextContext context = this.Font.GetActiveDictionary();
                    char lastChar = text[text.Length - 1];
                    lastCharMeasure = context.__n54025bc420d549e34538e57b(lastChar.ToString(), FontSize);
                    measure = activeMeasure + lastCharMeasure * 0d;
                }
                else
                    measure = activeMeasure;
            }
            else
            {
                // Text that needs a language transformation is measured after transforming. The
                // behaviour comes from the segment's edit options, or Default when there is no
                // segment or no options.
                LanguageTransformer transformer = LanguageTransformer.aojk(text);
                if (transformer != null)
                {
                    TextEditOptions.LanguageTransformation behavior = TextEditOptions.LanguageTransformation.Default;
                    if (segment != null && segment.TextEditOptions != null)
                        behavior = segment.TextEditOptions.LanguageTransformationBehavior;
                    var transformed = transformer.__n5643bfbed1d378ab553047e5(text, true, behavior);
                    textMeasure = this.Font.GetEffectiveProgram().__nb78d9a52111335d451b788aa().Evaluate(transformed, FontSize);
                }
                else if (this.Font.GetEffectiveProgram() is CompositeFont)
                {
                    // Composite fonts are measured glyph by glyph from their code points.
                    textMeasure = MeasureCompositeText(text, FontSize);
                }
                else
                {
                    textMeasure = this.Font.GetEffectiveProgram().__nb78d9a52111335d451b788aa().Evaluate(text, FontSize);
                }
                if (!allowReplacements && IsFontStyleSet && (GetFontStyle() & FontStyles.Italic) != 0)
                {
                    IShapeGeometry geometry = this.Font.GetEffectiveProgram().__nb78d9a52111335d451b788aa();
                    char lastChar = text[text.Length - 1];
                    lastCharMeasure = geometry.Evaluate(lastChar.ToString(), FontSize);
                    measure = textMeasure + lastCharMeasure * 0d;
                }
                else
                    measure = textMeasure;
            }
            // Character spacing is added once per UTF-16 unit, before scaling. Example: raw width
            // 50, spacing 1, "abcd", scaling 80 gives (50 + 4) * 80 / 100 = 43.2.
            measure += CharacterSpacing * text.Length;
            double result = measure * HorizontalScaling / 100;
            // Every kerning entry whose key is below the text length adds its value after scaling.
            // Example: entries {1: -0.5, 6: -1} add -0.5 to a three-character string.
            if (GetKerningTable() != null)
            {
                foreach (KeyValuePair<int, double> pair in GetKerningTable())
                {
                    if (text.Length > pair.Key)
                        result += pair.Value;
                }
            }
            GetMeasureCache()[text] = result;
            return result;
        }

        /// <summary>
        /// Each glyph width is divided by GetColorValue() and multiplied by 1000. The sum is then
        /// scaled by scaleFactor / 1000. Example: normalised widths summing to 1500 at size 12 give
        /// 18. A code point with no glyph uses CodePoint.bqnq() instead.
        /// </summary>
        private double MeasureCompositeText(string text, double scaleFactor)
        {
            uint[] codes = GetCodePoints(text);
            double width = 0;
            for (int i = 0; i < codes.Length; i++)
            {
                CharCode glyph = this.Font.GetEffectiveProgram().__naaf140b248a5cfd6f7022376().__n387699eee5b7791db96c2334(codes[i]);
                if (glyph == null)
                    glyph = CodePoint.bqnq();
                width += this.Font.GetEffectiveProgram().__nb78d9a52111335d451b788aa().MeasureAngle(glyph) / this.Font.GetEffectiveProgram().__nb78d9a52111335d451b788aa().GetColorValue() * 1000;
            }
            return width * scaleFactor / 1000;
        }

        /// <summary>
        /// Splits text into Unicode code points, one entry per character or surrogate pair.
        /// </summary>
        private static uint[] GetCodePoints(string text)
        {
            uint code;
            List<uint> codes = new List<uint>();
            for (int i = 0; i < text.Length; i++)
            {
                try
                {
                    int point = char.ConvertToUtf32(text, i);
                    code = (uint)point;
                    // Values above 0xFFFF come from a surrogate pair, so the low half is skipped.
                    // Example: U+1F600 occupies two chars and yields one code.
                    if (code > 0xFFFF)
                        i++;

                    codes.Add(code);
                }
                catch (Exception e)
                {
                    // ConvertToUtf32 throws on an unpaired surrogate. The raw char is kept
                    // instead, so no unit is dropped, and the exception goes to
                    // DocumentNamer.bfeg.
                    codes.Add(text[i]);
                    DocumentNamer.bfeg(e);
                }
            }
            return codes.ToArray();
        }

        /// <summary>
        /// Use this function to measure a string given inside. Measurement is made according
        /// to device options and current font name + size but no other transformations
        /// like character spacing or word spacing are taken into account.
        /// </summary>
        ///  <remarks>
        /// The string will be measured with a space character at the end unless the last character
        /// is a space too.
        ///  </remarks>
        /// <param name="str">The string to measure.</param>
        public virtual double MeasureString(string str)
        {
            // Passes allowReplacements = true, so the italic last-character branch in MeasureText
            // is not taken.
            return MeasureText(str, true);
        }

        /// <summary> Returns the height of a character with the current font and font size. </summary>
        /// <param name="character">
        /// The character to measure. This character is only relevant for AFM fonts. The parameter
        /// is ignored for all other font types.
        /// </param>
        /// <returns> Height of the given character in default (Char, Word, Line, Page) coordinate space. </returns>
        public double MeasureHeight(char character)
        {
            return this.Font.GetActiveDictionary().__n0962d9ff3982a005deb17cd8(character, GetFontSize());
        }

        //This function measures a single segment. The segment itself is thought to lie in a textblock which may
        //have more than one segment and in a line. Therefore the last character should also be considered as
        //when it is followed by another character for measurement.
        internal virtual double ComputeWidthRatio(string text, Rectangle rect)
        {
            // Measures at size 1, so the result is the factor by which the text fills rect.Width.
            // Example: rect width 120 and unit width 6 give 20. A zero width is treated as 1 to
            // avoid dividing by zero.
            double c;
            if (GetBindingState() == BindingState.Fully)
                c = this.Font.GetActiveDictionary().__n54025bc420d549e34538e57b(text, 1);
            else
                c = this.Font.GetEffectiveProgram().__nb78d9a52111335d451b788aa().Evaluate(text, 1);
            return rect.Width / (c == 0 ? 1 : c);
        }
        #endregion Measurement

        #region Equality Checks
        /// <summary>Is tested to see whether the textstate is empty.</summary>
        internal bool IsDefaultState()
        {
            // Counts as default only when all of these hold: no font or the table font name; size
            // 10 or 0; zero character, line and word spacing; black foreground; no background
            // colour; no explicit font style, underline or strike-out.
            if (this.Font != null && this.Font.FontName != StringTable2.GetString2(-1499939102))
                return false;
            if (FontSize != 10f && FontSize != 0f)
                return false;
            if (CharacterSpacing == 0f && ForegroundColor.hdvl(Color.Black) && LineSpacing == 0f && WordSpacing == 0f)
            {
                return !IsFontStyleSet && !IsUnderlineSet && !IsStrikeOutSet && (BackgroundColor == null || BackgroundColor.hdvl(Color.Empty));
            }
            return false;
        }
        #endregion

        #region XML serialization
        /// <summary>This function saves this style to a XmlTextWriter.</summary>
        /// <param name="xtw">The XmlTextWriter in which the style should be saved.</param>
        /// <param name="elementname">The element name that should be used when saving the style.</param>
        internal void WriteXml(System.Xml.XmlTextWriter xtw, string elementname)
        {
            // A default state writes nothing at all, not even an empty element.
            if (IsDefaultState())
                return;
            float tmp;
            // Numbers are written with ToString and read back with Convert.ToSingle, both using
            // the current culture. Files therefore round-trip only under the same culture
            // settings.
            xtw.WriteStartElement(elementname);
            if (IsFontSet)
                xtw.WriteAttributeString(StringTable2.GetString2(-1499678777), this.Font.FontName);
            if (IsFontSizeSet)
            {
                tmp = FontSize;
                xtw.WriteAttributeString(StringTable2.GetString2(-1500077465), tmp.ToString());
            }
            if (IsCharacterSpacingSet)
            {
                tmp = CharacterSpacing;
                xtw.WriteAttributeString(StringTable2.GetString2(-1500077482), tmp.ToString());
            }
            // Foreground is written whenever it is not black, and background whenever it is not
            // Color.Empty, whether or not either was set explicitly.
            if (!ForegroundColor.hdvl(Color.Black))
            {
                var c = ForegroundColor;
                xtw.WriteAttributeString(StringTable2.GetString2(-1500382848), c.ToString());
            }
            if (BackgroundColor != null && !BackgroundColor.hdvl(Color.Empty))
            {
                var c = BackgroundColor;
                xtw.WriteAttributeString(StringTable2.GetString2(-1499760652), c.ToString());
            }
            if (IsLineSpacingSet)
            {
                tmp = LineSpacing;
                xtw.WriteAttributeString(StringTable2.GetString2(-1500114163), tmp.ToString());
            }
            if (IsWordSpacingSet)
            {
                tmp = WordSpacing;
                xtw.WriteAttributeString(StringTable2.GetString2(-1500077605), tmp.ToString());
            }
            if (IsFontStyleSet)
            {
                // The style is stored as the enum's integer value; ReadXml casts it back with
                // Convert.ToInt32.
                xtw.WriteAttributeString(StringTable2.GetString2(-1500382794), Convert.ToInt32(GetFontStyle()).ToString());
            }
            if (IsUnderlineSet)
                xtw.WriteAttributeString(StringTable2.GetString2(-1500234208), Underline.ToString());
            if (IsStrikeOutSet)
            {
                var a = StrikeOut;
                xtw.WriteAttributeString(StringTable2.GetString2(-1500234288), a.ToString());
            }
            xtw.WriteEndElement();
        }

        /// <summary>This function reads a style from a XmlReader.</summary>
        /// <param name="reader">The XmlReader that contains the style that should be read.</param>
        internal void ReadXml(System.Xml.XmlReader reader)
        {
            bool encountered = false;
            int attribcount = reader.AttributeCount;
            for (int i = 0; i < attribcount; i++)
            {
                reader.MoveToAttribute(i);
                string name = reader.Name;
                if (name == null)
                    continue;

                // Dispatches on name length first, then on the first letter, then compares the
                // full name. A new attribute needs a case for its exact name length.
                switch (name.Length)
                {
                    case 4:
                        if (name == StringTable2.GetString2(-1499678777))
                            this.Font = FontRepository.FindFont(reader.Value);
                        break;
                    case 8:
                        if (name == StringTable2.GetString2(-1500077465))
                            FontSize = System.Convert.ToSingle(reader.Value);
                        break;
                    case 16:
                        if (name == StringTable2.GetString2(-1500077482))
                            CharacterSpacing = System.Convert.ToSingle(reader.Value);
                        break;
                    case 15:
                        switch (name[0])
                        {
                            case 'B':
                                if (name == StringTable2.GetString2(-1499760652))
                                    BackgroundColor = Color.Parse(reader.Value);
                                break;
                            case 'F':
                                if (name == StringTable2.GetString2(-1500382848))
                                    ForegroundColor = Color.Parse(reader.Value);
                                break;
                        }
                        break;
                    case 11:
                        switch (name[0])
                        {
                            case 'L':
                                if (name == StringTable2.GetString2(-1500114163))
                                    LineSpacing = System.Convert.ToSingle(reader.Value);
                                break;
                            case 'W':
                                if (name == StringTable2.GetString2(-1500077605))
                                    WordSpacing = System.Convert.ToSingle(reader.Value);
                                break;
                        }
                        break;
                    case 9:
                        switch (name[0])
                        {
                            case 'F':
                                if (name == StringTable2.GetString2(-1500382794))
                                    FontStyle = (FontStyles)Convert.ToInt32(reader.Value);
                                break;
                            case 'U':
                                if (name == StringTable2.GetString2(-1500234208))
                                    Underline = System.Convert.ToBoolean(reader.Value);
                                break;
                            case 'S':
                                if (name == StringTable2.GetString2(-1500234288))
                                    StrikeOut = System.Convert.ToBoolean(reader.Value);
                                break;
                        }
                        break;
                }
            }

            // After the attributes, child nodes are scanned. The one element name recognised here
            // is read as TabStops, and `encountered` makes the next pass examine the current node
            // without reading again. Any other element, a text node or an end element ends the
            // read.
            while (encountered || reader.Read())
            {
                encountered = false;
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        string value = reader.Name;
                        if (value == StringTable2.GetString2(-1500382810))
                        {
                            // The cast requires this instance to be a TextFragmentState when that
                            // element is present.
                            TextFragmentState t = (TextFragmentState)this;
                            t.SetTabStops(new TabStops());
                            t.TabStops.ReadXml(reader);
                            // Four Read calls step past the tab stops content before the loop
                            // resumes on the current node.
                            reader.Read();
                            reader.Read();
                            reader.Read();
                            reader.Read();
                            encountered = true;
                        }
                        else
                            return;
                        break;
                    case XmlNodeType.Text:
                        return;
                    case XmlNodeType.EndElement:
                        return;
                }
            }
        }
        #endregion

        #region Copying

        /// <summary>Creates a new TextState instance copied from this instance.</summary>
        /// <returns>A new copied TextState object.</returns>
        internal virtual TextState CloneState()
        {
            // Copies only properties flagged as set, so the clone's flags match for those. Text
            // matrix, vertical alignment, coordinate origin, kerning, baseline offset and tab
            // settings are not copied, and the clone starts unbound.
            TextState ret = new TextState();

            if (IsFontSet)
                ret.Font = GetFont();
            if (IsFontSizeSet)
                ret.FontSize = FontSize;
            if (IsCharacterSpacingSet)
                ret.CharacterSpacing = GetCharacterSpacing();
            if (IsForegroundColorSet)
                ret.ForegroundColor = foregroundColor;
            if (IsStrokingColorSet)
                ret.StrokingColor = strokingColor;
            if (IsLineSpacingSet)
                ret.LineSpacing = GetLineSpacing();
            if (IsHorizontalScalingSet)
                ret.HorizontalScaling = horizontalScaling;

            if (IsWordSpacingSet)
                ret.WordSpacing = GetWordSpacing();
            if (IsFontStyleSet)
                ret.FontStyle = GetFontStyle();
            if (IsBackgroundColorSet)
                ret.BackgroundColor = GetBackgroundColor();
            if (IsUnderlineSet)
                ret.Underline = GetUnderlineFlag();

            if (IsStrikeOutSet)
                ret.StrikeOut = GetStrikeOutFlag();
            if (IsInvisibilitySet)
                ret.Invisible = GetInvisible();
            if (IsRenderingModeSet)
                ret.RenderingMode = GetRenderingMode();
            if (IsHorizontalAlignmentSet)
                ret.HorizontalAlignment = horizontalAlignment;

            if (IsSubSuperscriptSet)
            {
                ret.fontSizeScaled = fontSizeScaled;
                ret.Superscript = Superscript;
                ret.Subscript = Subscript;
            }

            return ret;
        }

        /// <summary>Copies unset properties from another TextState.</summary>
        /// <param name="other">The other state.</param>
        internal void FillMissingFrom(TextState other)
        {
            // Fills only font, size, foreground colour and line spacing. Each assignment marks the
            // property as set, so a second call with another state changes nothing.
            if (!IsFontSet)
                this.Font = other.Font;
            if (!IsFontSizeSet)
                FontSize = other.FontSize;
            if (!IsForegroundColorSet)
                ForegroundColor = other.ForegroundColor;
            if (!IsLineSpacingSet)
                LineSpacing = other.LineSpacing;
        }
        #endregion Copying
    }
}
#pragma warning restore CS1591
