/*
 * Keeps the text settings of one text fragment and keeps them in step with the fragment's
 * segments, which are addressed from index 1 to Count. Most getters return this state's own value
 * when it has been set, otherwise the first segment's value, otherwise a default. Most setters
 * mark the value as set, store it and then push it to every segment. Background, underline and
 * strike-out are drawn straight into the first segment's line content when the source kind is
 * ClipText, and are drawn again when the fragment raises its layout-changed event or formatting is
 * reset. Font and size changes measure the segments before and after the change, so that a
 * horizontal positioned line can realign the elements next to it. ApplyState copies another
 * state's set values through these same setters.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents options for text.
    /// </summary>
    public sealed partial class TextFragmentState : TextState
    {
        /// <summary>
        /// TextFragment instance of this state.
        /// </summary>
        private TextFragment textFragment;

        /// <summary>
        /// Gets a values indicating whether the Text is Updating.
        /// </summary>
        private bool isUpdating;

        /// <summary>
        /// Only ResetCumulativeFlag writes this flag, and it only clears it; ApplyState calls it
        /// before copying anything.
        /// </summary>
        private bool isCumulative;

        private TextFormattingOptions formattingOptions;

        /// <summary>
        /// Read through GetFormatDirty; the private SetFormatDirty is the only writer.
        /// </summary>
        private bool formatDirty;

        /// <summary>
        /// When this is non-null and the fragment text contains TabTag, font, font size and font
        /// style changes call ReapplyTabs on the fragment.
        /// </summary>
        private TabStops tabStops;

        /// <summary>
        /// Cached rotation in degrees, kept in [0, 360) by the Rotation setter. A value within 1E-3
        /// of zero makes the Rotation getter recompute it from the text matrix.
        /// </summary>
        private double rotation;

        /// <summary>
        /// Copied into the fragment's layout data just before a background color is drawn.
        /// </summary>
        private bool drawTextRectangleBorder;

        /// <summary>
        /// Starts as true until SetTrackingEnabled changes it.
        /// </summary>
        private bool trackingEnabled = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextFragmentState"/> class.
        /// </summary>
        /// <param name="fragment">Fragment</param>
        public TextFragmentState(TextFragment fragment)
        {
            // The fragment is stored first because GetFragment reads this field on the next line.
            // The fragment must not be null, since its mode is read right after subscribing.
            SetFragment(fragment);

            // Subscribing lets set decorations be drawn again after a layout change.
            // DetachFragmentHandler can remove it with a new delegate, because delegates to the
            // same method and target compare equal.
            GetFragment().layoutChanged += new EventHandler(OnFragmentLayoutChanged);
            // The source kind decides whether the Background, Underline and StrikeOut setters draw
            // into content or only store their value.
            SetSourceKind(fragment.GetFragmentMode());
        }

        internal TextFragment GetFragment()
        {
            return this.textFragment;
        }

        internal void SetFragment(TextFragment fragment)
        {
            textFragment = fragment;
        }

        /// <summary>
        /// Assigning each set decoration its own stored value runs its setter again, which draws it
        /// for the new layout. Decorations that were never set are left alone.
        /// </summary>
        private void OnFragmentLayoutChanged(object sender, EventArgs e)
        {
            if (IsBackgroundColorSet)
            {
                BackgroundColor = GetBackgroundFill();
            }

            if (IsUnderlineSet)
            {
                Underline = GetUnderlineFlag();
            }

            if (IsStrikeOutSet)
            {
                StrikeOut = GetStrikeOutFlag();
            }
        }

        /// <summary>
        /// Gets the text matrix.
        /// </summary>
        /// <value>The text matrix.</value>
        internal override Matrix GetTextMatrixValue()
        {
            // Lookup order: this state's own matrix if set, then the first segment's matrix, then
            // a new default Matrix when there are no segments.
            if (IsTextMatrixSet)
            {
                return GetTextMatrix();
            }

            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.GetTextMatrixValue();
            }

            return new Matrix();
        }

        /// <summary>
        /// Sets the text matrix.
        /// </summary>
        /// <param name="value">The text matrix.</param>
        internal override void SetTextMatrixValue(Matrix value)
        {
            // The flag and value are stored before propagation, so later reads return this matrix
            // instead of falling back to segment 1.
            IsTextMatrixSet = true;
            SetTextMatrix(value);

            if (GetFragment().Segments.Count > 0)
            {
                if (GetFragment().Segments.Count > 0)
                {
                    // Every segment gets the same matrix object, not a derived one.
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.SetTextMatrixValue(value);
                    }
                }
            }
        }

        /// <summary>
        /// Specifies addition amount of space of each character that will be added to the rendering position before the character is drawn.
        /// </summary>
        public override float CharacterSpacing
        {
            get
            {
                // Same lookup order as the text matrix: own value when set, else segment 1, else 0
                // for an empty fragment.
                if (IsCharacterSpacingSet)
                {
                    return GetCharacterSpacingValue();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.CharacterSpacing;
                }

                return 0;
            }

            set
            {
                // Setting marks the value as owned by this state, so the getter stops deferring to
                // segment 1.
                IsCharacterSpacingSet = true;
                SetCharacterSpacingValue(value);

                if (GetFragment().Segments.Count > 0)
                {
                    // The loop runs from 1 to Count inclusive, matching the collection's 1-based
                    // indexing.
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.CharacterSpacing = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the length of text element
        /// </summary>
        public override float HorizontalScaling
        {
            get
            {
                // Own value when set, else the first segment's, else 0.
                if (IsHorizontalScalingSet)
                {
                    return GetHorizontalScalingRaw();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.HorizontalScaling;
                }

                return 0;
            }

            set
            {
                // Stored here and then copied to every segment.
                IsHorizontalScalingSet = true;
                SetHorizontalScalingRaw(value);

                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.HorizontalScaling = value;
                    }
                }
            }
        }

        /// <summary>
        /// Specifies the amount of space that should be used between words when a ASCII word spacing character (code 32) is used.
        /// </summary>
        public override float WordSpacing
        {
            get
            {
                // Own value when set, else segment 1, else 0 when the fragment has no segments.
                if (IsWordSpacingSet)
                {
                    return GetWordSpacingValue();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.WordSpacing;
                }

                return 0;
            }

            set
            {
                // Stored here and then copied to every segment.
                IsWordSpacingSet = true;
                SetWordSpacingValue(value);

                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.WordSpacing = value;
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether text is visible or not.
        /// </summary>
        public override bool Invisible
        {
            get
            {
                // Own flag when set, else segment 1, else false for an empty fragment.
                if (IsInvisibilitySet)
                {
                    return GetInvisibleFlag();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.Invisible;
                }

                return false;
            }

            set
            {
                // Stored here and then copied to every segment.
                IsInvisibilitySet = true;
                SetInvisibleFlag(value);

                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Invisible = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets <see cref="DraneZo.Text.TextRenderingMode"/> value.
        /// </summary>
        public override TextRenderingMode RenderingMode
        {
            get
            {
                // When nothing is set and there are no segments, the fallback is
                // TextRenderingMode.FillText.
                if (IsRenderingModeSet)
                {
                    return GetRenderingModeValue();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.RenderingMode;
                }

                return TextRenderingMode.FillText;
            }

            set
            {
                // Stored here and then copied to every segment.
                IsRenderingModeSet = true;
                SetRenderingModeValue(value);

                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.RenderingMode = value;
                    }
                }
            }
        }

        /// <summary>
        /// Specifies whether text is in subscript mode or not.
        /// </summary>
        public override bool Subscript
        {
            get
            {
                // Subscript and Superscript share the IsSubSuperscriptSet flag. Subscript keeps
                // its value in the italic flag storage and Superscript keeps its value in the bold
                // flag storage. Setting either one makes both getters read their own stored flags
                // instead of segment 1.
                if (IsSubSuperscriptSet)
                {
                    return GetItalicFlag();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.Subscript;
                }

                return false;
            }

            set
            {
                // Also marks Superscript as set, through the shared flag.
                IsSubSuperscriptSet = true;
                SetItalicFlag(value);

                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Subscript = value;
                    }
                }
            }
        }

        /// <summary>
        /// Specifies whether text is in superscript mode or not.
        /// </summary>
        public override bool Superscript
        {
            get
            {
                // Reads the bold flag storage, which the Superscript setter writes.
                if (IsSubSuperscriptSet)
                {
                    return GetBoldFlag();
                }
                
                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.Superscript;
                }

                return false;
            }

            set
            {
                // Also marks Subscript as set, through the shared flag.
                IsSubSuperscriptSet = true;
                SetBoldFlag(value);

                if (GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    {
                        GetFragment().Segments[i].TextState.Superscript = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets the JustifiedAlignment flag.
        /// </summary>
        internal override bool HasWidthAdjustments()
        {
            // Unlike most properties, this has no fallback to segment 1; it returns only this
            // state's flag.
            return GetHasAdjustments();
        }

        internal override void SetHasWidthAdjustments(bool value)
        {
            SetHasAdjustments(value);

            // Only a null check guards this loop; an empty collection simply skips it.
            if (GetFragment().Segments != null)
            {
                for (int i = 1; i <= GetFragment().Segments.Count; i++)
                {
                    GetFragment().Segments[i].TextState.SetHasWidthAdjustments(value);
                }
            }
        }

        /// <summary>
        /// Gets the internal character word space.
        /// </summary>
        internal override Dictionary<int, double> GetWidthAdjustmentMap()
        {
            return GetWidthAdjustments();
        }

        internal override void SetWidthAdjustmentMap(Dictionary<int, double> value)
        {
            SetWidthAdjustments(value);

            // The flag follows whether a map is present, and setting it also copies the flag to
            // every segment.
            SetHasWidthAdjustments(GetWidthAdjustments() != null);

            // With a null map the method stops here, so segments get only the false flag from the
            // previous step and keep whatever maps they had.
            if (GetFragment().Segments == null || GetWidthAdjustments() == null)
            {
                return;
            }

            Dictionary<int, double> diCharWordSpace;

            // outStart is the offset of the current segment's first character in the fragment
            // text. For segments "ab" and "cde", the map {1: 0.5, 3: 2.0} becomes {1: 0.5} for the
            // first segment and {1: 2.0} for the second (3 minus offset 2).
            int outStart = 0;
            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                TextSegment segment = GetFragment().Segments[i];
                diCharWordSpace = new Dictionary<int, double>();
                for (int k = 0; k < segment.Text.Length; k++)
                {
                    // Keys that fall on no character of any segment, such as negative or
                    // past-the-end offsets, are dropped.
                    if (GetWidthAdjustments().ContainsKey(outStart + k))
                    {
                        diCharWordSpace.Add(k, GetWidthAdjustments()[outStart + k]);
                    }
                }

                // Each segment receives a new dictionary keyed by positions in its own text.
                segment.TextState.SetWidthAdjustmentMap(diCharWordSpace);

                // Advancing by the text length keeps offsets aligned with the concatenated segment
                // texts.
                outStart += segment.Text.Length;
            }
        }

        internal bool GetTrackingEnabled()
        {
            return this.trackingEnabled;
        }

        internal void SetTrackingEnabled(bool value)
        {
            trackingEnabled = value;
        }

        internal bool GetFormatDirty()
        {
            return this.formatDirty;
        }

        private void SetFormatDirty(bool value)
        {
            formatDirty = value;
        }

        /// <summary>
        /// Gets tab stops settings.
        /// </summary>
        public TabStops TabStops
        {
            get
            {
                return this.tabStops;
            }
        }

        internal void SetTabStops(TabStops value)
        {
            tabStops = value;
        }

        /// <summary>
        /// Specifies space in unit between two consecutive lines.
        /// </summary>
        public override float LineSpacing
        {
            get
            {
                // Own value when set, else segment 1 read through GetAt(1), else 0.
                if (IsLineSpacingSet)
                {
                    return GetLineSpacingValue();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments.GetAt(1).TextState.LineSpacing;
                }

                return 0;
            }

            set
            {
                IsLineSpacingSet = true;
                SetLineSpacingValue(value);

                TextSegmentCollection segments = GetFragment().Segments;
                if (segments.Count > 0)
                {
                    // Segments are updated from last to first, unlike most of the other setters.
                    for (int i = segments.Count; i >= 1; i--)
                    {
                        segments[i].TextState.LineSpacing = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets foreground color of text.
        /// </summary>
        public override Color ForegroundColor
        {
            get
            {
                if (IsForegroundColorSet)
                {
                    return GetForegroundRaw();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.ForegroundColor;
                }

                return Color.Empty;
            }

            set
            {
                IsForegroundColorSet = true;
                // The raw color is stored first because the Underline and StrikeOut setters below
                // read it through GetForegroundRaw.
                SetForegroundRaw(value);

                TextSegmentCollection segments = GetFragment().Segments;
                if (segments.Count > 0)
                {
                    // The fragment rectangle is read once and passed to every segment with the new
                    // color.
                    Rectangle hh_rect = GetFragment().Rectangle;
                    for (int i = segments.Count; i >= 1; i--)
                    {
                        segments[i].TextState.SetForegroundColor(value, hh_rect);
                    }

                    // Switching the decoration off and on runs its setter again, so it is drawn
                    // with the new foreground color. For strike-out, the false step removes the
                    // old line before the true step draws the new one.
                    if (Underline)
                    {
                        Underline = false;
                        Underline = true;
                    }

                    if (StrikeOut)
                    {
                        StrikeOut = false;
                        StrikeOut = true;
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets stroking color of text (text style).
        /// </summary>
        public override Color StrokingColor
        {
            get
            {
                if (IsStrokingColorSet)
                {
                    return GetStrokingRaw();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.StrokingColor;
                }

                return Color.Empty;
            }

            set
            {
                IsStrokingColorSet = true;
                // Unlike ForegroundColor, there is no count check here; an empty collection just
                // means the loop body never runs.
                SetStrokingRaw(value);

                TextSegmentCollection segments = GetFragment().Segments;
                Rectangle hh_rect = GetFragment().Rectangle;
                for (int i = segments.Count; i >= 1; i--)
                {
                    segments[i].TextState.SetStrokingColor(value, hh_rect);
                }
            }
        }

        /// <summary>
        /// Gets/sets background color of text.
        /// </summary>
        public override Color BackgroundColor
        {
            get
            {
                // In ClipText mode the first segment's background is reported; otherwise, or with
                // no segments, the stored fill is returned.
                if (GetSourceKind() == TextStateSource.ClipText)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        return GetFragment().Segments[1].TextState.BackgroundColor;
                    }
                }

                return GetBackgroundFill();
            }

            set
            {
                // The color is stored even when it is empty, but drawing happens only for a
                // non-empty color in ClipText mode with at least one segment.
                IsBackgroundColorSet = true;
                SetBackgroundFill(value);

                if (!value.IsEmptyColor())
                {
                    if (GetSourceKind() == TextStateSource.ClipText)
                    {
                        TextFragment fragment = GetFragment();

                        if (fragment.Segments.Count > 0)
                        {
                            // The border flag must be in the layout data before DrawBackground
                            // reads it.
                            fragment.GetLayoutData().SetDrawRectangleBorder(DrawTextRectangleBorder);

                            // Segment 1's edit options, when present, decide how the layout data
                            // gets its underline.
                            if (fragment.Segments[1].TextEditOptions != null)
                            {
                                fragment.GetLayoutData().SetUnderlineFromSource(fragment.Segments[1].TextEditOptions.ToAttemptGetUnderlineFromSource);
                            }

                            Rectangle r;

                            int minCharPositionY;

                            int maxCharPositionY;

                            // Collects the fragment's line elements and returns the range of
                            // character Y positions that bounds them.
                            TextElement2[] nTextLines = fragment.GetLineElements(out minCharPositionY, out maxCharPositionY);

                            // The rectangle built from the four bound values supplies the
                            // lower-left corner, width and height for DrawBackground.
                            double[] numArray = TextElement2.ComputeBounds(nTextLines, minCharPositionY, maxCharPositionY, false, false);
                            r = new Rectangle(numArray[0], numArray[1], numArray[2], numArray[3], true);
                            // The background is written into the content operators of the first
                            // segment's line, converted through ToColorValue.
                            TextElement2.DrawBackground(fragment.GetLayoutData(), TextState.ToColorValue(value), fragment.Segments[1].GetLine().ContentOperators, nTextLines, r.LowerLeftX, r.LowerLeftY, r.Width, r.Height);

                            // Resources come from the page that holds the content, or from its
                            // form when there is no page.
                            Resources texturePatternResources = GetFragment().GetContentSource().GetPage() == null ? GetFragment().GetContentSource().GetForm().Resources : GetFragment().GetContentSource().GetPage().Resources;
                            // The color's alpha is applied as opacity through those resources
                            // after the background has been drawn.
                            TextElement2.ApplyOpacity(value.A, fragment.GetLayoutData(), texturePatternResources, fragment.Segments[1].GetLine().ContentOperators);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Specifies whether a line should be drawn under text or not.
        /// </summary>
        public override bool Underline
        {
            get
            {
                // Same rule as BackgroundColor: in ClipText mode with segments, the first
                // segment's value is reported, otherwise the stored flag.
                if (GetSourceKind() == TextStateSource.ClipText)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        return GetFragment().Segments[1].TextState.Underline;
                    }
                }

                return GetUnderlineFlag();
            }

            set
            {
                IsUnderlineSet = true;
                SetUnderlineFlag(value);

                // Only ClipText content is drawn into; in any other mode the flag is only stored.
                if (GetSourceKind() == TextStateSource.ClipText)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        TextSegment ss = GetFragment().Segments[1];
                        // With more than one segment, ApplyUnderline is never called because of
                        // short-circuiting, and the drawing branch runs. With exactly one segment,
                        // drawing happens only when that segment's ApplyUnderline returns false.
                        if (GetFragment().Segments.Count > 1 || !ss.TextState.ApplyUnderline(GetUnderlineFlag() || IsForegroundColorSet))
                        {
                            // Drawing happens only when the flag is on; setting it to false here
                            // draws nothing and removes nothing.
                            if (GetUnderlineFlag())
                            {
                                Rectangle r = GetFragment().ComputeBaseRectangle();

                                int minCharPositionY = 0;
                                int maxCharPositionY = 0;
                                TextElement2[] nTextLines = GetFragment().GetLineElements(out minCharPositionY, out maxCharPositionY);
                                // The underline color is the stored foreground converted by
                                // segment 1 for the base rectangle, and it spans the computed line
                                // elements.
                                TextElement2.DrawUnderline(GetFragment().GetLayoutData(), ss.GetLine().ContentOperators, nTextLines, ss.TextState.ToColorSpace(GetForegroundRaw(), r), minCharPositionY, maxCharPositionY);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Specifies whether a line should 'strike out' text or not.
        /// </summary>
        public override bool StrikeOut
        {
            get
            {
                if (GetSourceKind() == TextStateSource.ClipText)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        return GetFragment().Segments[1].TextState.StrikeOut;
                    }
                }

                return GetStrikeOutFlag();
            }

            set
            {
                IsStrikeOutSet = true;
                SetStrikeOutFlag(value);

                if (GetSourceKind() == TextStateSource.ClipText)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        int minCharPositionY = 0;
                        int maxCharPositionY = 0;
                        Rectangle r = GetFragment().ComputeBaseRectangle();
                        // When the flag is true, the strike-out line is drawn across the line
                        // elements in the foreground color.
                        if (GetStrikeOutFlag())
                        {
                            TextElement2[] nTextLines = GetFragment().GetLineElements(out minCharPositionY, out maxCharPositionY);

                            TextElement2.DrawStrikeOut(GetFragment().GetLayoutData(), GetFragment().Segments[1].GetLine().ContentOperators, nTextLines, GetFragment().Segments[1].TextState.ToColorSpace(GetForegroundRaw(), r), minCharPositionY, maxCharPositionY);
                        }

                        // When the flag is false, any strike-out is removed from segment 1's
                        // content operators instead.
                        if (!GetStrikeOutFlag())
                        {
                            TextElement2.RemoveStrikeOut(GetFragment().GetLayoutData(), GetFragment().Segments[1].GetLine().ContentOperators);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Specifies FontStyle value.
        /// </summary>
        public override FontStyles FontStyle
        {
            get
            {
                // This getter ignores IsFontStyleSet and always reports segment 1, or Regular when
                // there are no segments.
                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.FontStyle;
                }

                return FontStyles.Regular;
            }

            set
            {
                // The style is marked as set even when the value is unchanged and the early return
                // is taken.
                IsFontStyleSet = true;
                if (GetFontStyleValue() == value)
                {
                    return;
                }

                SetFontStyleValue(value);

                // The layout is updated only when the fragment has no baseline shift.
                if (!GetFragment().HasBaselineShift())
                {
                    UpdateLayout();
                }

                TextSegmentCollection segments = GetFragment().Segments;
                if (segments.Count > 0)
                {
                    for (int i = segments.Count; i >= 1; i--)
                    {
                        segments[i].TextState.FontStyle = value;
                    }
                }

                // Tab positions depend on glyph widths, so they are applied again after a style
                // change.
                if (this.TabStops != null && GetFragment().Text.Contains(TabTag))
                {
                    GetFragment().ReapplyTabs();
                }
            }
        }

        /// <summary>
        /// Gets/sets Font. Use Font for set true type font. Also you must specify 
        /// encoding type. <see cref="DraneZo.Text.FontEncoding"/> enum hold all available values.
        /// </summary>
        public override DraneZo.Text.Font Font
        {
            get
            {
                if (IsFontSet)
                {
                    return GetFontOrDefault();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.Font;
                }

                return null;
            }

            set
            {
                // set font to each segment
                TextFragment tf = GetFragment();
                // Segment 1 is read before any count check, so the setter expects the fragment to
                // have at least one segment.
                TextSegmentCollection tsc = tf.Segments;

                TextElement2 go = tsc[1].GetLine();

                // subtract width of segments that exist, to obtain resulting width after setting new segments indent
                double precedingTextLen = 0;
                // precedingTextLen is the total width of all segments under the old font. The
                // alignment step below needs it.
                foreach (TextSegment st in tsc)
                {
                    precedingTextLen += st.MeasureText();
                }

                // segment resulting indent length is based on adjacent graphical object indent
                double yStart = go != null ? go.GetY(0) : tf.Position.YIndent;

                // for changes made in graphical object, line-start or line-end transfers with null must be identified,
                // only in that cases line indent should be recalculated 
                double originalAngle = go != null ? Matrix.GetAngle(Matrix.FromValues(go.GetGraphicsState().GetMatrixValues())) : 0;

                // Overlapping elements are looked up while the old geometry is still in place,
                // using the fragment's X indent, the line's start Y and its rotation angle.
                List<TextElement2> originalNodes = tf.FindOverlappingElements(tf.Position.XIndent, yStart, originalAngle);

                // The font is stored only after the old measurements have been taken.
                IsFontSet = true;
                SetFontValue(value);

                if (!tf.HasBaselineShift())
                {
                    UpdateLayout();
                }

                int segmCount = tsc.Count;
                if (segmCount > 0)
                {
                    // Each segment gets the new font, which re-measures it before segment 1 is
                    // measured again below.
                    for (int i = 1; i <= segmCount; i++)
                    {
                        tsc[i].TextState.Font = value; 
                    }

                    // if fragment is horizontal, the syncronization is needed with aligned graphical objects (imagLine for example)
                    PositionedTextLine alignedGo = go as PositionedTextLine;
                    // Realignment applies only to a positioned line whose fragment rectangle is
                    // wider than it is tall.
                    if (alignedGo != null && tf.Rectangle.Width > tf.Rectangle.Height)
                    {
                        // deduct from last segment indent earlier precedingTextLen to obtain its resulting indent length
                        double xStart = tsc[1].MeasureText() - precedingTextLen;
                        double outerBoundsWidth = tf.Page.GetPageRect().UpperRightX;
                        // xStart is segment 1's new width minus the old total width. For example,
                        // an old total of 50 and a new segment 1 width of 60 give 10. The page's
                        // right edge bounds the alignment.
                        alignedGo.AlignElements(originalNodes, xStart, outerBoundsWidth);
                    }

                    if (this.TabStops != null && tf.Text.Contains(TabTag))
                    {
                        tf.ReapplyTabs();
                    }
                }
            }
        }

        /// <summary>
        /// Gets/sets size of font in measure units.
        /// </summary>
        /// <exception cref="System.ArgumentException">If value is not supported - does not a number, or another restrictions regarding font size.</exception>
        public override float FontSize
        {
            get
            {
                if (IsFontSizeSet)
                {
                    return GetFontSizeValue();
                }

                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.FontSize;
                }

                return 0;
            }

            set
            {
                // NaN, infinity and sizes above 100000 are rejected with ArgumentException before
                // anything changes.
                if (double.IsNaN(value)
                    || double.IsInfinity(value)
                    || value > 100000d)
                {
                    throw new ArgumentException(StringTable5.Lookup(-844433598));
                }
                     
                // The work is skipped when the size is unchanged and already set. A first
                // assignment always runs, even with an equal value.
                if (value != GetFontSizeValue() || !this.IsFontSizeSet)
                {
                    // subtract width of segments that exist, to obtain resulting width after setting new segments indent
                    TextFragment tf = GetFragment();
                    TextSegmentCollection tsc = tf.Segments;

                    TextElement2 go = tsc[1].GetLine();

                    // Same measure, store and realign sequence as the Font setter; segment 1 must
                    // exist.
                    double precedingTextLen = 0;
                    foreach (TextSegment st in tsc)
                    {
                        precedingTextLen += st.MeasureText();
                    }

                    // segment resulting indent length is based on adjacent graphical object indent
                    double yStart = go != null ? go.GetY(0) : tf.Position.YIndent;

                    // for changes made in graphical object, line-start or line-end transfers with null must be identified,
                    // only in that cases line indent should be recalculated
                    double originalAngle = go != null ? Matrix.GetAngle(Matrix.FromValues(go.GetGraphicsState().GetMatrixValues())) : 0;

                    // Overlapping elements are found with the old size still in effect.
                    List<TextElement2> originalNodes = tf.FindOverlappingElements(tf.Position.XIndent, yStart, originalAngle);

                    IsFontSizeSet = true;
                    SetFontSizeValue(value);

                    if (!tf.HasBaselineShift())
                    {
                        UpdateLayout();
                    }

                    int rslt = tsc.Count;
                    // Every segment receives the new size before segment 1 is measured for
                    // alignment.
                    for (int i = 1; i <= rslt; i++)
                    {
                        tsc[i].TextState.FontSize = value; 
                    }

                    // if fragment is horizontal, the syncronization is needed with aligned graphical objects (imagLine for example)
                    PositionedTextLine alignedGo = go as PositionedTextLine;
                    if (alignedGo != null && tf.Rectangle.Width > tf.Rectangle.Height)
                    {
                        // deduct from last segment indent earlier precedingTextLen to obtain its resulting indent length
                        double xStart = tsc[1].MeasureText() - precedingTextLen;
                        double outerBoundsWidth = tf.Page.GetPageRect().UpperRightX;
                        // Realigns the old overlapping elements by the width change computed from
                        // segment 1.
                        alignedGo.AlignElements(originalNodes, xStart, outerBoundsWidth);
                    }

                    // Tabs are applied again because a size change moves the tab positions.
                    if (this.TabStops != null && tf.Text.Contains(TabTag))
                    {
                        tf.ReapplyTabs();
                    }
                }
            }
        }

        /// <summary>
        /// Sets the size on this state and every segment, without validation, layout update,
        /// realignment or tab handling.
        /// </summary>
        internal void SetFontSizeInternal(float size)
        {
            TextSegmentCollection segments = GetFragment().Segments;
            IsFontSizeSet = true;
            SetFontSizeValue(size);

            foreach (TextSegment segment in segments)
            {
                segment.TextState.FontSize = size;
            }
        }

        /// <summary>
        /// Gets/sets the align of TextFragment.
        /// </summary>
        public override HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return base.HorizontalAlignment;
            }

            set
            {
                // The base value is set first, and the value read back is then passed on to the
                // fragment.
                base.HorizontalAlignment = value;
                GetFragment().SetBaseHorizontalAlignment(this.HorizontalAlignment);
            }
        }

        /// <summary>
        /// Gets/sets the vertical align of TextFragment.
        /// </summary>
        internal override VerticalAlignment GetVerticalAlignmentValue()
        {
            return base.GetVerticalAlignmentValue();
        }

        internal override void SetVerticalAlignmentValue(VerticalAlignment alignment)
        {
            // Passes the vertical alignment stored on the base on to the fragment.
            base.SetVerticalAlignmentValue(alignment);
            GetFragment().SetBaseVerticalAlignment(GetVerticalAlignmentValue());
        }

        /// <summary>
        /// Gets/sets the formatting options.
        /// </summary>
        /// <value>The formatting options.</value>
        public TextFormattingOptions FormattingOptions
        {
            get
            {
                return this.formattingOptions;
            }

            set
            {
                formattingOptions = value;
            }
        }

        internal override float GetLineHeight()
        {
            // Line height comes only from segment 1; an empty fragment gives 0.
            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.GetLineHeight();
            }

            return 0;
        }

        /// <summary>
        /// Gets or sets the text coordinate origin.
        /// </summary>
        /// <value>The text coordinate origin.</value>
        public override CoordinateOrigin CoordinateOrigin
        {
            get
            {
                return base.CoordinateOrigin;
            }

            set
            {
                // The value is always kept on the base, and is copied to the segments only when
                // there are any.
                base.CoordinateOrigin = value;

                if (GetFragment().Segments.Count > 0)
                {
                    int num = GetFragment().Segments.Count;
                    for (int i = 1; i <= num; i++)
                    {
                        GetFragment().Segments[i].TextState.CoordinateOrigin = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the rotation angle for text (degrees)
        /// </summary>
        public double Rotation
        {
            get
            {
                // The angle is recomputed from the text matrix only while the cached rotation is
                // effectively zero. A non-zero cache is returned as it is.
                if (GetTextMatrixValue() != null && MathHelper.AreClose(rotation, 0.0, 1E-3))
                {
                    Matrix r = GetTextMatrixValue();

                    if (GetFragment().Segments != null && GetFragment().Segments.Count > 0)
                    {
                        TextSegment segment = GetFragment().Segments[1];

                        // For ClipText segments with a transform context, that context's six
                        // values are multiplied into the matrix, so the angle includes the
                        // graphics transform.
                        if (segment.GetSegmentStatus() == TextStateSource.ClipText)
                        {
                            if (segment.GetLine().GetGraphicsState().GetTransformContext() != null)
                            {
                                EmitContext2 tm = segment.GetLine().GetGraphicsState().GetTransformContext();
                                r = r.Multiply(new Matrix(tm.GetA(), tm.GetB(), tm.GetC(), tm.GetD(), tm.GetE(), tm.GetF()));
                            }
                        }
                    }

                    // Matrix.GetAngle gives radians, which are turned into degrees and rounded to
                    // 3 places. For example, π/2 becomes 90.
                    rotation = Matrix.GetAngle(r);
                    rotation = Math.Round(rotation * 180.0 / Math.PI, 3);
                }
                return rotation;
            }
            set
            {
                // The previous angle is kept so its rotation can be undone before the new one is
                // applied.
                double currentRotation = rotation;

                double radians = 0;
                double cos = 0;

                rotation = value;
                // The angle is normalised into [0, 360): -90 gives (-90 + 360) % 360 = 270, and
                // 450 gives (90 + 360) % 360 = 90.
                rotation = (rotation % 360 + 360) % 360;

                if (GetTextMatrixValue() != null)
                {
                    // A previous non-zero rotation is removed first by multiplying with the
                    // rotation by its negative angle. Without this step, rotations would add up.
                    if (!MathHelper.AreClose(currentRotation, 0.0, 1E-3))
                    {
                        currentRotation = -1 * currentRotation;
                        // The variable named radians holds the sine of the angle, not an angle in
                        // radians.
                        radians = Math.Sin(currentRotation * Math.PI / 180.0);
                        cos = Math.Cos(currentRotation * Math.PI / 180.0);

                        SetTextMatrixValue(this.GetTextMatrixValue().Multiply(new Matrix(cos, radians, -1 * radians, cos, 0.0, 0.0)));
                    }
                }

                radians = Math.Sin(rotation * Math.PI / 180.0);
                cos = Math.Cos(rotation * Math.PI / 180.0);

                // The new rotation multiplies the current matrix. When there is no matrix, a pure
                // rotation matrix is used.
                SetTextMatrixValue(GetTextMatrixValue() != null ? GetTextMatrixValue().Multiply(new Matrix(cos, radians, -1 * radians, cos, 0.0, 0.0)) : new Matrix(cos, radians, -1 * radians, cos, 0.0, 0.0));
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to draw the textRectangle border.
        /// </summary> 
        public bool DrawTextRectangleBorder
        {
            get
            {
                return this.drawTextRectangleBorder;
            }

            set
            {
                drawTextRectangleBorder = value;
            }
        }

        /// <summary>
        /// Returns the width of specified string, in text-space units
        /// </summary>
        public override double MeasureString(string str)
        {
            if (GetFragment().Segments.Count > 0)
            {
                // Measurement uses segment 1's state; an empty fragment measures as 0.
                return GetFragment().Segments[1].TextState.MeasureString(str);
            }

            return 0;
        }

        /// <summary>
        /// Gets the maximum height of the character that will be rendered.
        /// </summary>
        /// <param name="character">The character.</param>
        /// <returns>Character height</returns>
        public double MeasureHeight(char character)
        {
            if (GetFragment().Segments.Count > 0)
            {
                // Height uses segment 1's state; an empty fragment gives 0.
                return GetFragment().Segments[1].TextState.MeasureHeight(character);
            }

            return 0;
        }

        /// <summary>
        /// Update the state according to the given one
        /// </summary>
        public override void ApplyChangesFrom(TextState textState)
        {
            // Applies every set property, not only decorations.
            ApplyState(textState, false);
        }

        /// <summary>
        /// This method calculates fit text rectangle position for given string.
        /// </summary>
        /// <param name="str">String of text to position.</param>
        /// <param name="rect">Rectangle.</param>
        /// <returns> A <see cref="bool"/> value indicating, if the string string is fitting statisfying the given rectangle
        /// <see langword="true"/> if it fits; otherwise, <see langword="false"/>.</returns>
        public bool IsFitRectangle(string str, Rectangle rect)
        {
            // 1.2 is the line-height factor, used both for the default line spacing and for the
            // final size check.
            double hFontSize = 1.2;
            // With LineSpacing 0, a font size of 10 gives a line advance of 12.
            double lineSpace =
                LineSpacing == 0 ? FontSize * hFontSize : LineSpacing;

            // Y starts one line above the rectangle's top and moves down by lineSpace for each new
            // line.
            double curPosY = rect.UpperRightY + lineSpace;
            double curPosX = 0;

            // blankMeter is the width of a table string. It is added after each word and measured
            // again whenever the font changes.
            double blankMeter = MeasureString(StringTable5.Lookup(-844756260));

            int lines = 1;

            // Words come from splitting on the space character only; line breaks inside a word are
            // handled below.
            foreach (string elem in str.Split(' '))
            {
                Font f;
                // When the current font cannot show the word, the substitute font is assigned
                // through the Font setter. That changes this state and its segments, not only the
                // measurement.
                if (!FontLookup2.SupportsText(elem, this.Font, out f))
                {
                    this.Font = f;
                    blankMeter = MeasureString(StringTable5.Lookup(-844756260));
                }

                int len = elem.Length;
                string substr = elem;
                // Each line break inside a word starts a new line. substr keeps only the text
                // after the last break, and that text is what gets measured.
                for (int i = 0; i < len; i++)
                {
                    char c = elem[i];
                    switch (c)
                    {
                        case '\n':
                            substr = elem.Substring(i + 1);
                            lines++;
                            curPosX = 0;
                            curPosY -= lineSpace;
                            break;

                        // A CR followed by LF is treated as one break. A lone CR keeps substr
                        // starting at the CR itself.
                        case '\r':
                            lines++;
                            if ((i + 1 != len) && (elem[i + 1] == '\n'))
                            {
                                ++i;
                                substr = elem.Substring(i + 1);
                            }
                            else
                            {
                                substr = elem.Substring(i);
                            }

                            curPosX = 0;
                            curPosY -= lineSpace;
                            break;
                    }
                }

                // The word's width includes the trailing blank width.
                double strWidth = MeasureString(substr) + blankMeter;
                curPosX += strWidth;
                // When the word overflows the width, it starts a new line, and X becomes just its
                // own width.
                if (curPosX > rect.Width)
                {
                    curPosY -= lineSpace;
                    curPosX = 0;
                    curPosX += strWidth;
                    lines++;
                }

                // The method fails as soon as the current line drops below the rectangle's bottom.
                if (rect.LowerLeftY > curPosY)
                {
                    return false;
                }
            }

            // For example, a height of 100 and 5 lines give 100 / 6 ≈ 16.67, so a font size of 12
            // fits and a size of 18 does not.
            return FontSize < rect.Height / (lines * hFontSize);
        }

        /// <summary>
        /// Apply all properties of anoter state that already exist in this state
        /// override them.
        /// </summary>
        internal void ApplyState(TextState source, bool onlyDecorations)
        {
            // This nullable is reused as a holder for several of the source's optional values;
            // only whether it is null matters.
            float? sizeOfStringMeasured = null;
            // isUpdating stays true while the source values are copied, and the finally block
            // clears it.
            isUpdating = true;
            ResetCumulativeFlag();

            try
            {
                // When onlyDecorations is true, font, spacing, colors, matrix, style, visibility
                // and rendering mode are all skipped.
                if (!onlyDecorations)
                {
                    if (source.GetFontIfSet() != null)
                    {
                        sizeOfStringMeasured = source.GetFontSizeIfSet();
                        if (sizeOfStringMeasured != null)
                        {
                            // When both font and size are set on the source, they go through
                            // SetFontAndSize together, so measurement and realignment happen once.
                            SetFontAndSize(source.Font, source.FontSize);
                        }
                        else
                        {
                            this.Font = source.Font;
                        }
                    }
                    else
                    {
                        sizeOfStringMeasured = source.GetFontSizeIfSet();
                        if (sizeOfStringMeasured != null)
                        {
                            FontSize = source.FontSize;
                        }
                    }

                    sizeOfStringMeasured = source.GetCharacterSpacingIfSet();
                    if (sizeOfStringMeasured != null)
                    {
                        CharacterSpacing = source.CharacterSpacing;
                    }

                    if (source.GetForegroundColorIfSet() != null)
                    {
                        ForegroundColor = source.ForegroundColor;
                    }

                    if (source.GetStrokingColorIfSet() != null)
                    {
                        StrokingColor = source.StrokingColor;
                    }

                    if (source.GetLineSpacingIfSet() != null)
                    {
                        LineSpacing = source.LineSpacing;
                    }

                    if (source.GetHorizontalScalingIfSet() != null)
                    {
                        HorizontalScaling = source.HorizontalScaling;
                    }

                    if (source.GetTextMatrixIfSet() != null)
                    {
                        // The source's effective matrix is copied, which may be its first
                        // segment's matrix.
                        SetTextMatrixValue(source.GetTextMatrixValue());
                    }

                    if (source.GetWordSpacingIfSet() != null)
                    {
                        WordSpacing = source.WordSpacing;
                    }

                    if (source.GetFontStyleIfSet() != null)
                    {
                        FontStyle = source.GetFontStyleValue();
                    }

                    if (source.GetInvisibilityIfSet() != null)
                    {
                        Invisible = source.GetInvisibleFlag();
                    }

                    if (source.GetRenderingModeIfSet() != null)
                    {
                        RenderingMode = source.GetRenderingModeValue();
                    }
                }

                // These parameters are applied anyway
                if (source.GetBackgroundColorOrNull() != null)
                {
                    // The background setter draws only in ClipText mode for a non-empty color.
                    BackgroundColor = source.GetBackgroundColorOrNull();
                }

                if (source.GetUnderlineIfSet() != null)
                {
                    Underline = source.GetUnderlineFlag();
                }

                if (source.GetStrikeOutIfSet() != null)
                {
                    StrikeOut = source.GetStrikeOutFlag();
                }

                if (source.GetHorizontalAlignmentIfSet() != null)
                {
                    this.HorizontalAlignment = source.HorizontalAlignment;
                }

                if (source.GetVerticalAlignmentIfSet() != null)
                {
                    SetVerticalAlignmentValue(source.GetVerticalAlignmentValue());
                }

                if (source.HasWidthAdjustments() && source.GetWidthAdjustmentMap() != null)
                {
                    // The map is copied into a new dictionary, so later changes to the source's
                    // map do not reach this state.
                    SetWidthAdjustmentMap(new Dictionary<int, double>(source.GetWidthAdjustmentMap()));
                }

                // Formatting options are copied only from another fragment state, and only when
                // they are non-null.
                TextFragmentState stateFragment = source as TextFragmentState;
                if (stateFragment != null && stateFragment.FormattingOptions != null)
                {
                    FormattingOptions = stateFragment.FormattingOptions;
                }

                // The coordinate origin is copied whether or not the source set it.
                this.CoordinateOrigin = source.CoordinateOrigin;
            }
            finally
            {
                // The finally block clears isUpdating even when a setter throws, for example an
                // invalid font size.
                isUpdating = false;
            }
        }

        private void ResetCumulativeFlag()
        {
            isCumulative = false;
        }

        internal void ResetFormatting(ContentProcessor3 processor)
        {
            // Switching to ClipText first makes the decoration setters below take their drawing
            // branches.
            SetSourceKind(TextStateSource.ClipText);

            if (IsBackgroundColorSet)
            {
                BackgroundColor = GetBackgroundFill();
            }

            if (IsUnderlineSet)
            {
                Underline = GetUnderlineFlag();
            }

            if (IsStrikeOutSet)
            {
                StrikeOut = GetStrikeOutFlag();
            }
        }

        internal void SetVerticalAlignmentBase(VerticalAlignment value)
        {
            // Sets the base value without passing it on to the fragment, unlike
            // SetVerticalAlignmentValue.
            base.SetVerticalAlignmentValue(value);
        }

        internal void SetHorizontalAlignmentBase(HorizontalAlignment value)
        {
            // Sets the base value without calling SetBaseHorizontalAlignment on the fragment.
            base.HorizontalAlignment = value;
        }

        internal void DetachFragmentHandler()
        {
            if (GetFragment() != null)
            {
                // Removes the handler added in the constructor, so a detached state no longer
                // redraws decorations on layout changes.
                GetFragment().layoutChanged -= new EventHandler(OnFragmentLayoutChanged);
            }
        }

        /// <summary>
        /// Sets the font size and font info synchronized with fragment and nodes separately
        /// Also the line syncronization is made
        /// </summary>
        /// <param name="value">New font For Fragment State</param>
        /// <param name="fontSize">Value of new fontSize for Fragment State</param>
        private void SetFontAndSize(Font value, float fontSize)
        {
            // This check reads the stored size, not the fontSize argument. When it fails, the font
            // is still assigned through the Font setter before the exception is thrown.
            if (double.IsNaN(GetFontSizeValue())
                   || double.IsInfinity(GetFontSizeValue())
                   || GetFontSizeValue() > 100000d)
            {
                this.Font = value;
                throw new ArgumentException(StringTable5.Lookup(-844433598));
            }

            // The change test runs before anything is stored. The size is treated as changed when
            // it differs or has never been set.
            bool fontSizeChanged = fontSize != GetFontSizeValue() || !IsFontSizeSet;
            // subtract width of segments that exist, to obtain resulting width after setting new segments indent
            TextFragment tf = GetFragment();
            TextSegmentCollection tsc = tf.Segments;

            // Segment 1 must exist, because its line is read before any count check.
            TextElement2 go = tsc[1].GetLine();

            double precedingTextLen = 0;
            foreach (TextSegment st in tsc)
            {
                precedingTextLen += st.MeasureText();
            }

            // segment resulting indent length is based on adjacent graphical object indent
            double yStart = go != null ? go.GetY(0) : tf.Position.YIndent;

            // for changes made in graphical object, line-start or line-end transfers with null must be identified,
            // only in that cases line indent should be recalculated
            double originalAngle = go != null ? Matrix.GetAngle(Matrix.FromValues(go.GetGraphicsState().GetMatrixValues())) : 0;

            // Overlapping elements are found under the old font and size, as in the Font and
            // FontSize setters.
            List<TextElement2> originalNodes = tf.FindOverlappingElements(tf.Position.XIndent, yStart, originalAngle);

            // Font and size are stored directly, not through their setters, so measurement and
            // layout happen only once for both.
            SetFontValue(value);
            IsFontSet = true;
            if (fontSizeChanged)
            {
                SetFontSizeValue(fontSize);
                IsFontSizeSet = true;
            }

            if (!tf.HasBaselineShift())
            {
                UpdateLayout();
            }

            int rslt = tsc.Count;
            if (rslt > 0)
            {
                for (int i = 1; i <= rslt; i++)
                {
                    var state = tsc[i].TextState;
                    // Segments receive GetFontOrDefault() instead of the passed value.
                    state.Font = GetFontOrDefault();

                    // Segments get the new size only when it changed, which avoids re-measuring
                    // for an equal size.
                    if (fontSizeChanged)
                    {
                        state.FontSize = fontSize;
                    }
                }

                // if fragment is horizontal, the syncronization is needed with aligned graphical objects (imagLine for example)
                PositionedTextLine alignedGo = go as PositionedTextLine;
                if (alignedGo != null && tf.Rectangle.Width > tf.Rectangle.Height)
                {
                    // deduct from last segment indent earlier precedingTextLen to obtain its resulting indent length
                    double xStart = tsc[1].MeasureText() - precedingTextLen;
                    double outerBoundsWidth = tf.Page.GetPageRect().UpperRightX;
                    // xStart is segment 1's new width minus the old total, as in the Font setter.
                    alignedGo.AlignElements(originalNodes, xStart, outerBoundsWidth);
                }

                if (this.TabStops != null && tf.Text.Contains(TabTag))
                {
                    tf.ReapplyTabs();
                }
            }
        }

        internal override TextState GetEffectiveTextState()
        {
            // The effective state comes from the first segment when there is one, else from the
            // base class.
            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.GetEffectiveTextState();
            }

            return base.GetEffectiveTextState();
        }
    }
}
