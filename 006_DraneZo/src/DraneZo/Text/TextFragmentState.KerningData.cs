/*
 * Holds a text fragment's formatting state and keeps the states of the fragment's segments in step
 * with it. Most properties return their own stored value when the matching Is...Set flag is on,
 * otherwise fall back to the first segment's state, and push any new value down to every segment
 * through a loop from 1 to Count, which treats Segments as 1-based. In Editable mode the
 * background, underline and strike-out setters also write drawing operators through the fragment's
 * operator editor, and the constructor hooks SegmentsChanged so those decorations are redrawn when
 * segments change. Font and size changes measure the old layout before applying the new value, so
 * a layout adjuster can reflow the lines afterwards. ApplyState copies only the values the source
 * state has set.
 */
namespace DraneZo.Text
{
    using System;
    using System.Collections.Generic;

    public sealed partial class TextFragmentState : TextState
    {
        /// <summary>
        /// Owning fragment, whose Segments collection every delegating getter reads and every
        /// setter writes; assigned in the constructor.
        /// </summary>
        private TextFragment fragment;

        /// <summary>
        /// True only while ApplyState runs; the finally block clears it even when a setter throws
        /// part way through.
        /// </summary>
        private bool applyingState;

        /// <summary>
        /// Cleared by ResetPartialApply at the start of each ApplyState call.
        /// </summary>
        private bool partialApply;

        private TextFormattingOptions formattingOptions;

        /// <summary>
        /// Readable through IsFlagged but writable only through the private SetFlagged.
        /// </summary>
        private bool flagged;

        /// <summary>
        /// When non-null and the fragment text contains TabTag, the font, font size and font style
        /// setters call ApplyTabStops after relayout.
        /// </summary>
        private TabStops tabStops;

        /// <summary>
        /// Cached angle in degrees. The setter normalises it into [0, 360); the getter recomputes
        /// it from the text matrix while it is within 0.001 of zero.
        /// </summary>
        private double rotation;

        private bool drawTextRectangleBorder;

        /// <summary>
        /// Starts enabled; only SetStateEnabled changes it.
        /// </summary>
        private bool stateEnabled = true;

        public TextFragmentState(TextFragment fragment)
        {
            // The field must be assigned before the next line, because GetFragment reads it to
            // reach the SegmentsChanged event; a null fragment fails there.
            this.SetFragment(fragment);
            this.GetFragment().SegmentsChanged += new System.EventHandler(this.OnFragmentChanged);
            // The copied state kind decides whether the decoration setters write operators
            // (Editable) or only store their values.
            this.SetStateKind(fragment.GetTextStateKind());
        }

        internal TextFragment GetFragment()
        {
            return this.fragment;
        }

        internal void SetFragment(TextFragment value)
        {
            this.fragment = value;
        }

        /// <summary>
        /// Assigns each decoration that was explicitly set back to itself, so its setter redraws it
        /// against the new segments; decorations never set are left alone. Refresh runs the same
        /// sequence.
        /// </summary>
        private void OnFragmentChanged(object sender, System.EventArgs e)
        {
            if (this.IsBackgroundColorSet)
            {
                this.BackgroundColor = this.GetBackgroundColor();
            }

            if (this.IsUnderlineSet)
            {
                this.Underline = this.GetUnderline();
            }

            if (this.IsStrikeOutSet)
            {
                this.StrikeOut = this.GetStrikeOut();
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override Matrix GetTextMatrixCopy()
        {
            // Prefers this state's own matrix, then the first segment's matrix, and otherwise
            // returns a new default Matrix, so a caller gets a non-null result from this method's
            // own branches.
            if (this.IsTextMatrixSet)
            {
                return this.GetTextMatrix();
            }
            else if (this.GetFragment().Segments.Count > 0)
            {
                return this.GetFragment().Segments[1].TextState.GetTextMatrixCopy();
            }

            return new Matrix();
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetTextMatrixValue(Matrix matrix)
        {
            // The flag is raised before storing, so later reads of GetTextMatrixCopy return this
            // matrix instead of the first segment's.
            this.IsTextMatrixSet = true;
            this.SetTextMatrix(matrix);
            if (this.GetFragment().Segments.Count > 0)
            {
                if (this.GetFragment().Segments.Count > 0)
                {
                    // Every segment receives the same matrix argument, so each segment's text
                    // matrix follows the fragment's.
                    for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                        this.GetFragment().Segments[i].TextState.SetTextMatrixValue(matrix);
                }
            }
        }

        /// <summary>
        /// Read rule: the own value when set, else the first segment's, else 0. For example, with
        /// the flag off and a first segment holding 0.5, the getter returns 0.5; assigning 2 raises
        /// the flag, stores 2 and sets 2 on every segment.
        /// </summary>
        public override float CharacterSpacing
        {
            get
            {
                if (this.IsCharacterSpacingSet)
                {
                    return this.GetCharacterSpacing();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.CharacterSpacing;
                }

                return 0;
            }

            set
            {
                this.IsCharacterSpacingSet = true;
                this.SetCharacterSpacing(value);
                if (this.GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                        this.GetFragment().Segments[i].TextState.CharacterSpacing = value;
                }
            }
        }

        /// <summary>
        /// Follows the CharacterSpacing pattern; with no segments and no stored value the getter
        /// returns 0.
        /// </summary>
        public override float HorizontalScaling
        {
            get
            {
                if (this.IsHorizontalScalingSet)
                {
                    return this.GetHorizontalScalingField();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.HorizontalScaling;
                }

                return 0;
            }

            set
            {
                this.IsHorizontalScalingSet = true;
                this.SetHorizontalScalingField(value);
                if (this.GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                        this.GetFragment().Segments[i].TextState.HorizontalScaling = value;
                }
            }
        }

        /// <summary>
        /// Follows the CharacterSpacing pattern for word spacing, with 0 as the fallback.
        /// </summary>
        public override float WordSpacing
        {
            get
            {
                if (this.IsWordSpacingSet)
                {
                    return this.GetWordSpacing();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.WordSpacing;
                }

                return 0;
            }

            set
            {
                this.IsWordSpacingSet = true;
                this.SetWordSpacing(value);
                if (this.GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                        this.GetFragment().Segments[i].TextState.WordSpacing = value;
                }
            }
        }

        /// <summary>
        /// Follows the same pattern; false is the fallback when nothing is set and there are no
        /// segments.
        /// </summary>
        public override bool Invisible
        {
            get
            {
                if (this.IsInvisibilitySet)
                {
                    return this.GetInvisible();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.Invisible;
                }

                return false;
            }

            set
            {
                this.IsInvisibilitySet = true;
                this.SetInvisible(value);
                if (this.GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                        this.GetFragment().Segments[i].TextState.Invisible = value;
                }
            }
        }

        /// <summary>
        /// FillText is returned when nothing is set and there are no segments.
        /// </summary>
        public override TextRenderingMode RenderingMode
        {
            get
            {
                if (this.IsRenderingModeSet)
                {
                    return this.GetRenderingMode();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.RenderingMode;
                }

                return TextRenderingMode.FillText;
            }

            set
            {
                this.IsRenderingModeSet = true;
                this.SetRenderingMode(value);
                if (this.GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                        this.GetFragment().Segments[i].TextState.RenderingMode = value;
                }
            }
        }

        /// <summary>
        /// Shares IsSubSuperscriptSet with Superscript and stores its value through
        /// SetOutline/GetOutline.
        /// </summary>
        public override bool Subscript
        {
            get
            {
                // Because the flag is shared, assigning only Superscript also makes this getter
                // read its own stored value instead of the first segment's.
                if (this.IsSubSuperscriptSet)
                {
                    return this.GetOutline();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.Subscript;
                }

                return false;
            }

            set
            {
                this.IsSubSuperscriptSet = true;
                this.SetOutline(value);
                if (this.GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                        this.GetFragment().Segments[i].TextState.Subscript = value;
                }
            }
        }

        /// <summary>
        /// Shares IsSubSuperscriptSet with Subscript and stores its value through
        /// SetShadow/GetShadow.
        /// </summary>
        public override bool Superscript
        {
            get
            {
                if (this.IsSubSuperscriptSet)
                {
                    return this.GetShadow();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.Superscript;
                }

                return false;
            }

            set
            {
                this.IsSubSuperscriptSet = true;
                this.SetShadow(value);
                if (this.GetFragment().Segments.Count > 0)
                {
                    for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                        this.GetFragment().Segments[i].TextState.Superscript = value;
                }
            }
        }

        /// <summary>
        /// Reports the kerning-adjustments flag; it does not check whether a kerning map is
        /// actually stored.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal override bool HasKerningData()
        {
            return this.GetKerningAdjustmentsSet();
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetHasKerningData(bool value)
        {
            // The flag is stored first, then copied to every segment; this method checks Segments
            // for null, not for a zero count.
            this.SetKerningAdjustmentsSet(value);
            if (this.GetFragment().Segments != null)
            {
                for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
                    this.GetFragment().Segments[i].TextState.SetHasKerningData(value);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override System.Collections.Generic.Dictionary<int, double> GetKerningData()
        {
            return this.GetKerningAdjustmentsValue();
        }

        /// <summary>
        /// Splits a fragment-wide map, keyed by character offset, into per-segment maps keyed by
        /// local index. For segments "ab" and "cde" with {1: -20, 3: 15}, the first segment gets
        /// {1: -20}, the offset becomes 2, and the second segment gets {1: 15} because 2 + 1 = 3.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetKerningData(System.Collections.Generic.Dictionary<int, double> kerning)
        {
            this.SetKerningAdjustmentsValue(kerning);
            // The flag follows whether a map was given, so passing null clears it and returns
            // before splitting, leaving the segments' existing maps untouched.
            this.SetHasKerningData(this.GetKerningAdjustmentsValue() != null);
            if (this.GetFragment().Segments == null || this.GetKerningAdjustmentsValue() == null)
                return;
            int j;
            int offset = 0;

            for (int i = 1; i <= this.GetFragment().Segments.Count; i++)
            {
                TextSegment k = this.GetFragment().Segments[i];
                // Each segment gets a fresh dictionary, which is empty when no offset falls inside
                // its text.
                var st = new Dictionary<int, double>();
                for (j = 0; j < k.Text.Length; ++j)
                {
                    if (this.GetKerningAdjustmentsValue().ContainsKey(offset + j))
                        st.Add(j, this.GetKerningAdjustmentsValue()[offset + j]);
                }

                k.TextState.SetKerningData(st);
                // Advances by the segment's text length so the next segment's local index 0 lines
                // up with the next fragment offset.
                offset += k.Text.Length;
            }
        }

        /// <summary>
        /// Reads the enabled switch, which defaults to true.
        /// </summary>
        internal bool IsStateEnabled()
        {
            return this.stateEnabled;
        }

        internal void SetStateEnabled(bool value)
        {
            this.stateEnabled = value;
        }

        internal bool IsFlagged()
        {
            return this.flagged;
        }

        private void SetFlagged(bool value)
        {
            this.flagged = value;
        }

        /// <summary>
        /// Public read-only view; the value is assigned through the internal SetTabStops.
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
            this.tabStops = value;
        }

        /// <summary>
        /// Same read rule as the other spacing values, but the first segment is reached through
        /// GetAt(1).
        /// </summary>
        public override float LineSpacing
        {
            get
            {
                if (this.IsLineSpacingSet)
                {
                    return this.GetLineSpacing();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments.GetAt(1).TextState.LineSpacing;
                }

                return 0;
            }

            set
            {
                this.IsLineSpacingSet = true;
                this.SetLineSpacing(value);
                var s = this.GetFragment().Segments;
                if (s.Count > 0)
                {
                    // Walks the segments from last to first; each receives the same value, so the
                    // order does not change the result.
                    for (int i = s.Count; i >= 1; i--)
                        s[i].TextState.LineSpacing = value;
                }
            }
        }

        /// <summary>
        /// Falls back to Color.Empty when the colour was never set and there are no segments.
        /// </summary>
        public override Color ForegroundColor
        {
            get
            {
                if (this.IsForegroundColorSet)
                {
                    return this.GetForegroundColorField();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.ForegroundColor;
                }

                return Color.Empty;
            }

            set
            {
                this.IsForegroundColorSet = true;
                this.SetForegroundColorField(value);

                var t = this.GetFragment().Segments;
                if (t.Count > 0)
                {
                    var rectangle = this.GetFragment().Rectangle;
                    // Segments receive the colour through SetForegroundColorInternal together with
                    // the fragment rectangle, not through their public setter.
                    for (int j = t.Count; j >= 1; j--)
                        t[j].TextState.SetForegroundColorInternal(value, rectangle);

                    // Turning the underline off and on again reruns the Underline setter, which
                    // draws with the foreground field just stored, so an existing underline picks
                    // up the new colour; this happens only when segments exist.
                    if (this.Underline)
                    {
                        this.Underline = false;
                        this.Underline = true;
                    }

                    // The off-and-on toggle makes the StrikeOut setter remove the old strike-out
                    // operators and draw new ones in the new colour.
                    if (this.StrikeOut)
                    {
                        this.StrikeOut = false;
                        this.StrikeOut = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same fallback rule as ForegroundColor, ending at Color.Empty.
        /// </summary>
        public override Color StrokingColor
        {
            get
            {
                if (this.IsStrokingColorSet)
                {
                    return this.GetStrokingColorField();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.StrokingColor;
                }
                return Color.Empty;
            }

            set
            {
                this.IsStrokingColorSet = true;
                this.SetStrokingColorField(value);
                var tss = this.GetFragment().Segments;
                var r = this.GetFragment().Rectangle;
                // There is no Count guard; with zero segments the loop simply does not run. Each
                // segment gets the colour plus the fragment rectangle.
                for (int i = tss.Count; i >= 1; i--)
                    tss[i].TextState.SetStrokingColorInternal(value, r);
            }
        }

        public override Color BackgroundColor
        {
            get
            {
                // Unlike most properties, the getter ignores the Is...Set flag: in Editable mode
                // with segments it reports the first segment's colour, and otherwise the stored
                // field.
                if (this.GetStateKind() == TextState.TextStateKind.Editable && this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.BackgroundColor;
                }

                return this.GetBackgroundColor();
            }

            set
            {
                this.IsBackgroundColorSet = true;
                // The value and flag are stored even for an empty colour, but drawing happens only
                // for a non-empty colour on an Editable state with at least one segment.
                this.SetBackgroundColor(value);

                if (!value.IsEmptyColor())
                {
                    if (this.GetStateKind() == TextState.TextStateKind.Editable)
                    {
                        var f = this.GetFragment();
                        if (f.Segments.Count > 0)
                        {
                            // The border option is handed to the operator editor before drawing,
                            // so the background operators are written with it.
                            f.GetOperatorEditor().SetDrawTextRectangleBorder(this.DrawTextRectangleBorder);
                            // The underline-from-source option is copied only when the first
                            // segment carries edit options.
                            if (f.Segments[1].TextEditOptions != null)
                                f.GetOperatorEditor().SetUnderlineFromSource(f.Segments[1].TextEditOptions.ToAttemptGetUnderlineFromSource);

                            int xO;
                            int yO;
                            // Collects the fragment's text containers plus the x and y offsets
                            // that CalculateBounds and the drawing calls need.
                            var cs = f.GetTextContainers(out xO, out yO);
                            // Calculate new text rectangle to paint the background
                            var pointsArray = TextContainer.CalculateBounds(cs, xO, yO, false, false);
                            // The first four values returned by CalculateBounds become the
                            // rectangle's constructor arguments, and its LLX, LLY, Width and
                            // Height then size the background.
                            var newRectangle = new Rectangle(pointsArray[0], pointsArray[1], pointsArray[2], pointsArray[3], true);

                            // create TSOp and write it in stream
                            TextContainer.DrawBackground(f.GetOperatorEditor(), TextState.ToColorValueFromColor(value), f.Segments[1].GetTextContainer().SourceOperator, cs, newRectangle.LLX, newRectangle.LLY, newRectangle.Width, newRectangle.Height);

                            // write TSOp to the list
                            var r = this.GetFragment().GetOwnerContext().GetForm() == null ? this.GetFragment().GetOwnerContext().GetPage().Resources : this.GetFragment().GetOwnerContext().GetForm().Resources;
                            // The colour's alpha channel is applied through resources taken from
                            // the owner context's form when it has one, and from its page
                            // otherwise.
                            TextContainer.ApplyBackgroundOpacity(value.A, f.GetOperatorEditor(), r, f.Segments[1].GetTextContainer().SourceOperator);
                        }
                    }
                }
            }
        }

        public override bool Underline
        {
            get
            {
                // Same Editable-first read rule as BackgroundColor.
                if (this.GetStateKind() == TextState.TextStateKind.Editable && this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.Underline;
                }

                return this.GetUnderline();
            }

            set
            {
                this.IsUnderlineSet = true;
                this.SetUnderline(value);

                if (this.GetStateKind() == TextState.TextStateKind.Editable)
                {
                    if (this.GetFragment().Segments.Count > 0)
                    {
                        var s = this.GetFragment().Segments[1];
                        // With exactly one segment, the segment first tries
                        // ApplyUnderlineToSource, passing true when underline is on or a
                        // foreground colour was set; if that returns true nothing is drawn here.
                        // With more segments, or when it returns false, drawing is considered.
                        if (this.GetFragment().Segments.Count > 1 || !s.TextState.ApplyUnderlineToSource(this.GetUnderline() || this.IsForegroundColorSet))
                        {
                            // Operators are written only when underline is on; switching it off
                            // here draws nothing.
                            if (this.GetUnderline())
                            {
                                var rectangle = this.GetFragment().GetTextRectangle();
                                int xO = 0;
                                int yO = 0;
                                var cs = this.GetFragment().GetTextContainers(out xO, out yO);
                                // The underline colour comes from the fragment's own foreground
                                // field, converted by the first segment's state using the
                                // fragment's text rectangle.
                                var underlineColor = s.TextState.ToColorValue(this.GetForegroundColorField(), rectangle);
                                TextContainer.DrawUnderline(this.GetFragment().GetOperatorEditor(), s.GetTextContainer().SourceOperator, cs, underlineColor, xO, yO);
                            }
                        }
                    }
                }
            }
        }

        public override bool StrikeOut
        {
            get
            {
                if (this.GetStateKind() == TextState.TextStateKind.Editable && this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.StrikeOut;
                }

                return this.GetStrikeOut();
            }

            set
            {
                this.IsStrikeOutSet = true;
                this.SetStrikeOut(value);

                // Strike-out writes operators only for Editable states with at least one segment;
                // otherwise only the value and flag change.
                if (this.GetStateKind() == TextState.TextStateKind.Editable)
                {
                    if (this.GetFragment().Segments.Count > 0)
                    {
                        int xO = 0, yO = 0;
                        var r = this.GetFragment().GetTextRectangle();
                        // When on, strike-out operators are drawn over all text containers in the
                        // fragment's own foreground colour.
                        if (this.GetStrikeOut())
                        {
                            var cs = this.GetFragment().GetTextContainers(out xO, out yO);
                            TextContainer.DrawStrikeOut(this.GetFragment().GetOperatorEditor(), this.GetFragment().Segments[1].GetTextContainer().SourceOperator, cs, this.GetFragment().Segments[1].TextState.ToColorValue(this.GetForegroundColorField(), r), xO, yO);
                        }

                        // When off, existing strike-out operators attached to the first segment's
                        // source operator are removed.
                        if (!this.GetStrikeOut())
                        {
                            TextContainer.RemoveStrikeOut(this.GetFragment().GetOperatorEditor(), this.GetFragment().Segments[1].GetTextContainer().SourceOperator);
                        }
                    }
                }
            }
        }

        public override FontStyles FontStyle
        {
            get
            {
                // The getter consults neither the stored value nor its flag: it reports the first
                // segment's style, or Regular when there are none.
                if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.FontStyle;
                }

                return FontStyles.Regular;
            }

            set
            {
                // The flag is raised before the equality check, so assigning the current value
                // still marks the style as set but skips the remaining work.
                this.IsFontStyleSet = true;
                if (this.GetFontStyle() == value)
                    return;

                this.SetFontStyle(value);
                // Layout is rebuilt before the segments receive the style, unless the fragment has
                // updates suspended.
                if (!this.GetFragment().IsUpdateSuspended())
                {
                    this.UpdateFragmentLayout();
                }

                var s = this.GetFragment().Segments;
                if (s.Count > 0)
                {
                    for (int i = s.Count; i >= 1; i--)
                        s[i].TextState.FontStyle = value;
                }


                // If there is TabStops objects and text has TAB character,
                // we need to search stabstops fitting the Base Line
                if (this.TabStops != null)
                {
                    // Tab stops are re-fitted only when tab stops exist and the text contains
                    // TabTag.
                    if (this.GetFragment().Text.Contains(TabTag))
                    {
                        this.GetFragment().ApplyTabStops();
                    }
                }
            }
        }

        public override Font Font
        {
            get
            {
                // Same read rule as the spacing values, with null as the fallback.
                if (this.IsFontSet)
                {
                    return this.GetFont();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.Font;
                }

                return null;
            }

            set
            {
                // Before changing anything, the setter measures the old layout: the total width of
                // all segments, the first container's baseline Y (or the fragment's YIndent when
                // there is no container), its rotation angle from the text matrix, and the
                // resulting line pattern. It reads the first segment up front.
                var f = this.GetFragment();
                var segments = f.Segments;
                var s = segments[1].GetTextContainer();
                int i;
                double prevWidth = 0;
                foreach (var seg in segments)
                {
                    prevWidth += seg.GetWidth();
                }
                var YIndent = s != null ? s.GetBaselineY(0) : f.Position.YIndent;
                var RADAngle = s != null ? Matrix.GetAngle(Matrix.FromMatrixData(s.GetGraphicsState().GetTextMatrixData())) : 0d;
                List<TextContainer> linePattern = f.GetLinePattern(f.Position.XIndent, YIndent, RADAngle);
                
                this.IsFontSet = true;
                // The new font is stored before the layout update so UpdateFragmentLayout works
                // with it.
                this.SetFont(value);
                if (!f.IsUpdateSuspended()) {
                    this.UpdateFragmentLayout();
                }

                int j = segments.Count;
                if (j > 0)
                {
                    for (i = 1; i <= j; i++)
                        segments[i].TextState.Font = value;
                    
                    // Reflow runs only when the first container implements ITextLayoutAdjuster and
                    // the fragment rectangle is wider than it is tall.
                    if (s is ITextLayoutAdjuster bt && f.Rectangle.Width > f.Rectangle.Height)
                    {
                        // Width growth is the first segment's new width minus the old total. For
                        // example, old segments 40 and 60 give prevWidth 100; if the first segment
                        // now measures 130, curWidth is 30. The page rectangle's URX is passed as
                        // the right limit.
                        var curWidth = (segments[1].GetWidth() - prevWidth);
                        var pageWidth = f.Page.GetPageRect().URX;
                        bt.AdjustLayout(linePattern, curWidth, pageWidth);
                    }

                    // If there is TabStops objects and text has TAB character,
                    // we need to search stabstops fitting the Base Line
                    if (this.TabStops != null)
                    {
                        if (f.Text.Contains(TabTag))
                        {
                            f.ApplyTabStops();
                        }
                    }
                }
            }
        }

        public override float FontSize
        {
            get
            {
                // Same read rule, with 0 as the fallback.
                if (this.IsFontSizeSet)
                {
                    return this.GetFontSize();
                }
                else if (this.GetFragment().Segments.Count > 0)
                {
                    return this.GetFragment().Segments[1].TextState.FontSize;
                }

                return 0;
            }

            set
            {
                // Rejects NaN, infinity and sizes over 100000 with an ArgumentException whose
                // message comes from StringTable; zero and negative values pass this check.
                if (double.IsNaN(value) || double.IsInfinity(value) || value > 100000) throw new System.ArgumentException(StringTable.GetString(516782972));
                // When the size is unchanged and already marked as set, nothing runs, which skips
                // layout, segment updates and tab stops.
                if (value != this.GetFontSize() || !this.IsFontSizeSet)
                {
                    var f = this.GetFragment();

                    var segments = f.Segments;
                    var s = segments[1].GetTextContainer();
                    int i;
                    double prevWidth = 0;
                    foreach (var seg in segments)
                    {
                        prevWidth += seg.GetWidth();
                    }
                    // Captures the same pre-change measurements as the Font setter, so the
                    // adjuster can compare the layout before and after the change.
                    var YIndent = s != null ? s.GetBaselineY(0) : f.Position.YIndent;
                    var RADAngle = s != null ? Matrix.GetAngle(Matrix.FromMatrixData(s.GetGraphicsState().GetTextMatrixData())) : 0d;
                    
                    List<TextContainer> linePattern = f.GetLinePattern(f.Position.XIndent, YIndent, RADAngle);

                    this.IsFontSizeSet = true;
                    this.SetFontSize(value);
                    if (!f.IsUpdateSuspended())
                    {
                        this.UpdateFragmentLayout();
                    }

                    int j = segments.Count;
                    // Every segment receives the new size after the fragment layout update.
                    for (i = 1; i <= j; i++)
                    {
                        segments[i].TextState.FontSize = value;
                    }
                        
                    if (s is ITextLayoutAdjuster bt && f.Rectangle.Width > f.Rectangle.Height)
                    {
                        // Growth is the first segment's new width minus the old total width of all
                        // segments, traced as in the Font setter.
                        var curWidth = (segments[1].GetWidth() - prevWidth);

                        var pageWidth = f.Page.GetPageRect().URX;
                        bt.AdjustLayout(linePattern, curWidth, pageWidth);
                    }


                    // If there is TabStops objects and text has TAB character,
                    // we need to search stabstops fitting the Base Line
                    if (this.TabStops != null)
                    {
                        if (f.Text.Contains(TabTag))
                        {
                            f.ApplyTabStops();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the size and copies it to every segment without the layout update, validation,
        /// reflow or tab-stop step that the FontSize setter performs.
        /// </summary>
        internal void ApplyFontSize(float fontSize)
        {
            TextSegmentCollection segments = this.GetFragment().Segments;
            this.IsFontSizeSet = true;
            this.SetFontSize(fontSize);
            foreach (TextSegment segment in segments)
            {
                segment.TextState.FontSize = fontSize;
            }
        }

        public override HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return base.HorizontalAlignment;
            }

            // The base stores the alignment, then the fragment is realigned using the value read
            // back through the getter.
            set
            {
                base.HorizontalAlignment = value;
                this.GetFragment().UpdateHorizontalAlignment(this.HorizontalAlignment);
            }
        }

        [System.Runtime.CompilerServices.SpecialName]
        internal override VerticalAlignment GetVerticalAlignment()
        {
            return base.GetVerticalAlignment();
        }

        /// <summary>
        /// Stores through the base, then asks the fragment to update its vertical alignment;
        /// SetVerticalAlignmentBase stores without that update.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal override void SetVerticalAlignment(VerticalAlignment alignment)
        {
            base.SetVerticalAlignment(alignment);
            this.GetFragment().UpdateVerticalAlignment(this.GetVerticalAlignment());
        }

        public TextFormattingOptions FormattingOptions
        {
            get
            {
                return this.formattingOptions;
            }

            set
            {
                this.formattingOptions = value;
            }
        }

        /// <summary>
        /// Delegates to the first segment's state, or returns 0 when there are no segments.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        internal override float GetSegmentMetric()
        {
            if (this.GetFragment().Segments.Count > 0)
            {
                return this.GetFragment().Segments[1].TextState.GetSegmentMetric();
            }

            return 0;
        }

        public override CoordinateOrigin CoordinateOrigin
        {
            set
            {
                // The base stores the origin first, then every segment receives it; k holds the
                // count captured before the loop starts.
                base.CoordinateOrigin = value;

                if (this.GetFragment().Segments.Count > 0)
                {
                    int i = 1;
                    for (int k = this.GetFragment().Segments.Count; i <= k; i++)
                    {
                        this.GetFragment().Segments[i].TextState.CoordinateOrigin = value;
                    }
                }
            }

            get
            {
                return base.CoordinateOrigin;
            }
        }

        /// <summary>
        /// Gets or sets rotation angle of text
        /// </summary>
        public double Rotation
        {
            get
            {
                // The angle is recomputed only while the cached value is within 0.001 of zero, so
                // a nonzero cached angle is returned as is.
                if (this.GetTextMatrixCopy() != null && AngleHelper.AreEqual(this.rotation, 0, 0.001))
                {
                    Matrix m = this.GetTextMatrixCopy();
                    if (this.GetFragment().Segments != null)
                    {
                        if (this.GetFragment().Segments.Count > 0)
                        {
                            TextSegment seg = this.GetFragment().Segments[1];
                            // For an Editable first segment, the container's transformation matrix
                            // is multiplied in, so the reported angle includes that transform as
                            // well as the text matrix.
                            if (seg.GetTextStateKind() == TextState.TextStateKind.Editable)
                            {
                                if (seg.GetTextContainer().GetGraphicsState().GetTransformationMatrix() != null)
                                {
                                    MatrixData tm = seg.GetTextContainer().GetGraphicsState().GetTransformationMatrix();
                                    m = m.Multiply(new Matrix(tm.GetA(), tm.GetB(), tm.GetC(), tm.GetD(), tm.GetE(), tm.GetF()));
                                }
                            }
                        }
                    }
                    
                    rotation = Matrix.GetAngle(m);
                    // Converts radians to degrees rounded to three places; for example, 0.785398
                    // rad gives 45.0. A true result of 0 keeps the cache at zero, so the next read
                    // recomputes it.
                    rotation = Math.Round(rotation * 180 / Math.PI, 3);
                }

                return this.rotation;
            }

            set
            {
                double prevAngle = rotation;
                double pSin = 0, pCos = 0;

                rotation = value;
                // Normalises into [0, 360): -90 gives ((-90 % 360) + 360) % 360 = 270, and 450
                // gives 90.
                rotation = ((rotation % 360) + 360) % 360;
                // if text matrix exist: apply rotation to it
                if (this.GetTextMatrixCopy() != null)
                {
                    // A nonzero cached previous angle is undone first by multiplying in the
                    // rotation for its negative. With a previous angle of 30 and a new one of 45,
                    // the matrix receives R(-30) and then R(45). When the cache is zero, nothing
                    // is undone.
                    if (!AngleHelper.AreEqual(prevAngle, 0, 0.001))
                    {
                        // set the matrix elements to their previous values before the operation
                        prevAngle = -1 * prevAngle;
                        // calculate the angle matrix using the prevoise angle and multiply it
                        pSin = System.Math.Sin(prevAngle * Math.PI / 180);
                        pCos = System.Math.Cos(prevAngle * Math.PI / 180);
                        this.SetTextMatrixValue(this.GetTextMatrixCopy().Multiply(new Matrix(pCos, pSin, -pSin, pCos, 0, 0)));
                    }
                }

                double dSin = System.Math.Sin(rotation * Math.PI / 180);
                double dCos = System.Math.Cos(rotation * Math.PI / 180);
                // The new rotation is multiplied onto the current matrix, or used alone when there
                // is no matrix, and the result is pushed to all segments through
                // SetTextMatrixValue.
                this.SetTextMatrixValue(this.GetTextMatrixCopy() != null ? this.GetTextMatrixCopy().Multiply(new Matrix(dCos, dSin, -dSin, dCos, 0, 0)) : new Matrix(dCos, dSin, -dSin, dCos, 0, 0));
            }
        }

        /// <summary>
        /// Read by the BackgroundColor setter, which passes it to the operator editor before
        /// drawing.
        /// </summary>
        public bool DrawTextRectangleBorder
        {
            get
            {
                return this.drawTextRectangleBorder;
            }

            set
            {
                this.drawTextRectangleBorder = value;
            }
        }

        /// <summary>
        /// Method to calculate length of the text string without rendering it
        /// </summary>
        /// <param name="str">The String value which length will be calculated</param>
        /// <returns>Double value represents length of the specified string in points</returns>
        // This method is supposed to test how much space text will take
        // int affect of the text state parameters
        public override double MeasureString(string str)
        {
            // Measurement is delegated to the first segment's state; a fragment without segments
            // measures 0.
            if (this.GetFragment().Segments.Count > 0)
            {
                return this.GetFragment().Segments[1].TextState.MeasureString(str);
            }

            return 0;
        }

        public double MeasureHeight(char character)
        {
            if (this.GetFragment().Segments.Count > 0)
            {
                // Same delegation as MeasureString; returns 0 without segments.
                return this.GetFragment().Segments[1].TextState.MeasureHeight(character);
            }

            return 0;
        }

        /// <summary>
        /// Apply parameters of another TextState to the current TextState
        /// </summary>
        /// <param name="textState">Input TextState need to apply on current TextState.</param>
        // This methos copies all property values from TextState object specified as parameter
        public override void ApplyChangesFrom(TextState textState)
        {
            // Applies every set property, decorations included, by calling ApplyState with
            // decorationsOnly false.
            this.ApplyState(textState, false);
        }

        /// <summary>
        /// Method to check is text fits the rectangle or not
        /// </summary>
        /// <param name="str">String value to check</param>
        /// <param name="rect">Rectangle value</param>
        /// <returns>Boolean value</returns>
        public bool IsFitRectangle(string str, Rectangle rect)
        {
            // The 1.2 factor serves twice: as the default line spacing and in the final height
            // check.
            double lineSpacingMultiplyer = 1.2;
            // A zero LineSpacing falls back to FontSize × 1.2; for example, 10pt text gives 12.
            double lineSpacing = (LineSpacing == 0) ? FontSize * lineSpacingMultiplyer : LineSpacing;

            // The pen starts one line above the rectangle's top, and WY moves down by one line for
            // each break or wrap.
            double WY = rect.URY + lineSpacing;
            double WX = 0;
            int strCount = 1;
            // The width of a StringTable entry is added after each space-separated word as the gap
            // between words.
            double wordSpace = MeasureString(StringTable.GetString(515998045));
            string[] mas = str.Split(' ');
            foreach (string s in mas)
            {
                Font fnt;
                // When the current font cannot render a word, this assigns the suggested font
                // through the Font setter, which also changes the fragment's and segments' font
                // and layout, and then re-measures the word gap.
                if (!FontMatcher.IsFontApplicable(s, this.Font, out fnt))
                {
                    this.Font = fnt;
                    wordSpace = MeasureString(StringTable.GetString(515998045));
                }
                int strLen = s.Length;
                string substring = s;
                //Handle RN - Carriage return and New line - Line Feed symbols
                for (int j = 0; j < strLen; j++)
                {
                    char c = s[j];
                    switch (c)
                    {
                        //NL : Carriage return
                        case '\r':
                            // A CR starts a new line, and a following LF is consumed with it so
                            // CRLF counts as one break.
                            strCount++;
                            if (j + 1 != strLen && s[j + 1] == '\n')
                            {
                                j++;
                                substring = s.Substring(j + 1);
                            }
                            else
                                substring = s.Substring(j);
                            WX = 0;
                            WY -= lineSpacing;
                            break;
                        //NL : Line Feed
                        case '\n':
                            // An LF starts a new line, and only the text after it is kept for
                            // measuring.
                            substring = s.Substring(j + 1);
                            strCount++;
                            WX = 0;
                            WY -= lineSpacing;
                            break;
                    }
                }
                // Only the part of the word after its last break is measured, plus one word gap.
                double substringLen = MeasureString(substring) + wordSpace;
                WX += substringLen;

                // Overflowing the width moves to a new line that starts with this word's width.
                if (WX > rect.Width)
                {
                    WY -= lineSpacing;
                    WX = 0;
                    WX += substringLen;
                    strCount++;
                }
                // Fails as soon as the current line falls below the rectangle's bottom edge.
                if (rect.LLY > WY)
                {
                    return false;
                }
            }
            // Final check compares the font size with the height per line. For example, height 60
            // with 3 lines gives 60 / 3.6 ≈ 16.67, so size 16 fits and 17 does not.
            return (FontSize < rect.Height / (strCount * lineSpacingMultiplyer));
        }

        internal void ApplyState(TextState textState, bool decorationsOnly)
        {
            // Marks the state as applying for the whole call; the finally block clears it.
            this.applyingState = true;
            this.ResetPartialApply();
            try
            {
                // With decorationsOnly, everything from font through rendering mode is skipped,
                // and only decorations, alignment, kerning, formatting options and origin are
                // applied.
                if (!decorationsOnly)
                {
                    // When both font and size are set, they are applied together so the old layout
                    // is measured once before either value changes.
                    if (textState.GetFontOrNull() != null && textState.GetFontSizeOrNull() != null)
                    {
                        this.ApplyFontAndSize(textState.Font, textState.FontSize);
                    }
                    else if (textState.GetFontOrNull() != null)
                    {
                        this.Font = textState.Font;
                    }
                    else if (textState.GetFontSizeOrNull() != null)
                    {
                        this.FontSize = textState.FontSize;
                    }

                    float? characterSpacing = textState.GetCharacterSpacingOrNull();
                    if (characterSpacing != null)
                        this.CharacterSpacing = textState.CharacterSpacing;

                    if (textState.GetForegroundColorOrNull() != null)
                    {
                        this.ForegroundColor = textState.ForegroundColor;
                    }

                    if (textState.GetStrokingColorOrNull() != null)
                    {
                        this.StrokingColor = textState.StrokingColor;
                    }

                    float? lineSpacing = textState.GetLineSpacingOrNull();
                    if (lineSpacing != null)
                        this.LineSpacing = textState.LineSpacing;
                    float? horizontalScaling = textState.GetHorizontalScalingOrNull();
                    if (horizontalScaling != null)
                        this.HorizontalScaling = textState.HorizontalScaling;
                    if (textState.GetTextMatrixOrNull() != null)
                    {
                        this.SetTextMatrixValue(textState.GetTextMatrixCopy());
                    }

                    float? wordSpacing = textState.GetWordSpacingOrNull();
                    if (wordSpacing != null)
                        this.WordSpacing = textState.WordSpacing;
                    if (textState.GetFontStyleOrNull() != null)
                    {
                        this.FontStyle = textState.GetFontStyle();
                    }

                    bool? invisible = textState.GetInvisibleOrNull();
                    if (invisible != null)
                        this.Invisible = textState.GetInvisible();
                    if (textState.GetRenderingModeOrNull() != null)
                    {
                        this.RenderingMode = textState.GetRenderingMode();
                    }
                }

                // Decorations are applied through their setters, so in Editable mode they also
                // write operators.
                if (textState.GetBackgroundColorOrNull() != null)
                {
                    this.BackgroundColor = textState.GetBackgroundColorOrNull();
                }

                bool? underline = textState.GetUnderlineOrNull();
                if (underline != null)
                    this.Underline = textState.GetUnderline();
                bool? strikeOut = textState.GetStrikeOutOrNull();
                if (strikeOut != null)
                    this.StrikeOut = textState.GetStrikeOut();
                if (textState.GetHorizontalAlignmentOrNull() != null)
                {
                    this.HorizontalAlignment = textState.HorizontalAlignment;
                }

                if (textState.GetVerticalAlignmentOrNull() != null)
                {
                    this.SetVerticalAlignment(textState.GetVerticalAlignment());
                }

                // The source map is copied into a new dictionary before being split across
                // segments, so later changes to it do not reach this state.
                if (textState.HasKerningData() && textState.GetKerningData() != null)
                {
                    System.Collections.Generic.Dictionary<int, double> kerning = new System.Collections.Generic.Dictionary<int, double>(textState.GetKerningData());
                    this.SetKerningData(kerning);
                }

                // Formatting options are taken only from another fragment state that has them set.
                if (textState is TextFragmentState && ((TextFragmentState)textState).FormattingOptions != null)
                {
                    this.FormattingOptions = ((TextFragmentState)textState).FormattingOptions;
                }

                // The coordinate origin is copied unconditionally, even when the source never set
                // it.
                this.CoordinateOrigin = textState.CoordinateOrigin;
            }
            finally
            {
                this.applyingState = false;
            }
        }

        private void ResetPartialApply()
        {
            this.partialApply = false;
        }

        internal void Refresh(IRefreshContext context)
        {
            this.SetStateKind(TextState.TextStateKind.Editable); // fragment always has edit option
            if (this.IsBackgroundColorSet)
            {
                this.BackgroundColor = this.GetBackgroundColor();
            }

            if (this.IsUnderlineSet)
            {
                this.Underline = this.GetUnderline();
            }

            if (this.IsStrikeOutSet)
            {
                // Redraws strike-out last, matching the order used by OnFragmentChanged.
                this.StrikeOut = this.GetStrikeOut();
            }
        }

        internal void SetVerticalAlignmentBase(VerticalAlignment alignment)
        {
            base.SetVerticalAlignment(alignment);
        }

        internal void SetHorizontalAlignmentBase(HorizontalAlignment alignment)
        {
            base.HorizontalAlignment = alignment;
        }

        /// <summary>
        /// Removes the handler that the constructor attached, so later SegmentsChanged events no
        /// longer reach this state.
        /// </summary>
        internal void DetachFragmentHandler()
        {
            if (this.GetFragment() != null)
            {
                this.GetFragment().SegmentsChanged -= this.OnFragmentChanged;
            }
        }

        private void ApplyFontAndSize(Font font, float fontSize)
        {
            // The check runs against the currently stored size, not the incoming one; when that
            // size is invalid, the font is still assigned through its setter before the exception
            // is thrown.
            if (double.IsNaN(this.GetFontSize()) || double.IsInfinity(this.GetFontSize()) || this.GetFontSize() > 100000)
            {
                this.Font = font;
                throw new System.ArgumentException(StringTable.GetString(516782972));
            }

            // Computed before any value is stored, so the size is written and pushed to segments
            // only when it differs or was never set.
            var changeSize = fontSize != this.GetFontSize() || !this.IsFontSizeSet;
            var textFragment = this.GetFragment();
            var segments = textFragment.Segments;
            var container = segments[1].GetTextContainer();
            double prevWidth = 0;
            foreach (var seg in segments)
            {
                prevWidth += seg.GetWidth();
            }
            var yIndent = container != null ? container.GetBaselineY(0) : textFragment.Position.YIndent;
            var radAngle = container != null ? Matrix.GetAngle(Matrix.FromMatrixData(container.GetGraphicsState().GetTextMatrixData())) : 0d;
            List<TextContainer> linePattern = textFragment.GetLinePattern(textFragment.Position.XIndent, yIndent, radAngle);
            // The font is stored and flagged without comparison, so it is applied even when
            // unchanged.
            this.SetFont(font);
            this.IsFontSet = true;
            if (changeSize)
            {
                this.SetFontSize(fontSize);
                this.IsFontSizeSet = true;
            }
            if (!textFragment.IsUpdateSuspended())
            {
                this.UpdateFragmentLayout();
            }
            var count = segments.Count;
            if (count > 0)
            {
                int i;
                for (i = 1; i <= count; i++)
                {
                    var segmentState = segments[i].TextState;
                    // Segments receive the stored font, and the size only when changeSize is true.
                    segmentState.Font = this.GetFont();
                    if (changeSize)
                    {
                        segmentState.FontSize = fontSize;
                    }
                }

                // Same reflow condition and width-growth calculation as the Font and FontSize
                // setters.
                if (container is ITextLayoutAdjuster bt && textFragment.Rectangle.Width > textFragment.Rectangle.Height)
                {
                    var curWidth = (segments[1].GetWidth() - prevWidth);
                    var pageWidth = textFragment.Page.GetPageRect().URX;
                    bt.AdjustLayout(linePattern, curWidth, pageWidth);
                }

                // If there is TabStops objects and text has TAB character,
                // we need to search stabstops fitting the Base Line
                if (this.TabStops != null)
                {
                    if (textFragment.Text.Contains(TabTag))
                    {
                        textFragment.ApplyTabStops();
                    }
                }
            }
        }

        internal override TextState Clone()
        {
            // Returns a clone of the first segment's state when segments exist, and the base clone
            // otherwise.
            if (this.GetFragment().Segments.Count > 0)
            {
                return this.GetFragment().Segments[1].TextState.Clone();
            }

            return base.Clone();
        }
    }
}
