using System;
using System.Collections.Generic;

namespace DraneZo.Text
{
    /// <summary>
    /// Specifies font, size, color, rotation and spacing attributes for a text fragment.
    /// </summary>
    /// <remarks>
    /// <see cref="TextFragmentState"/> is the per-fragment counterpart to <see cref="TextState"/>.
    /// Setting a property stores the value and passes it on to every <see cref="TextSegment"/>
    /// of the fragment. Reading a property that was not set returns the value of the first segment.
    /// </remarks>
    /// <example>
    /// <code source="TextExamples.cs" region="CreateNewText" lang="csharp" />
    /// </example>
    public sealed partial class TextFragmentState : TextState
    {
        private TextFragment parentFragment;
        private bool _fireStateChanged = true;

        private bool isRefreshed;
        private bool isInProcessofApplyingChangesFromState;
        private TextFormattingOptions formattingOptions;

        private bool isLocked;
        private TabStops m_tabStops;
        private double rotation;
        private bool drawTextRectangleBorder;

        /// <summary>
        /// Initializes a new instance of <see cref="TextFragmentState"/> that owns the
        /// supplied <paramref name="fragment"/>. The state subscribes to the fragment's
        /// layout change notifications.
        /// </summary>
        /// <param name="fragment">The <see cref="TextFragment"/> whose state this object manages.</param>
        public TextFragmentState(TextFragment fragment)
        {
            // The fragment must be stored before subscribing, since GetFragment is what the
            // subscription goes through. The subscription keeps this state reachable from the
            // fragment until DetachFragment removes it.
            SetFragment(fragment);
            GetFragment().LayoutChanged += FragmentStateChanged;
            SetStateKind(fragment.GetContentOrigin());
        }

        internal TextFragment GetFragment()
        {
            return parentFragment;
        }

        internal void SetFragment(TextFragment value)
        {
            parentFragment = value;
        }

        /// <summary>
        /// After a layout change, only the decorations that were set explicitly are repainted so
        /// they follow the new line positions. Unset ones are left alone.
        /// </summary>
        private void FragmentStateChanged(object sender, EventArgs e)
        {
            if (IsBackgroundColorSet)
                // Reapply the decorations that were set explicitly
                BackgroundColor = GetBackgroundColorValue();

            if (IsUnderlineSet)
                Underline = GetUnderlineValue();

            if (IsStrikeOutSet)
                StrikeOut = GetStrikeOutValue();
        }

        internal override Matrix GetTextMatrix()
        {
            if (IsTextMatrixSet)
                return GetTextMatrixValue();
            // Segments is indexed from 1 throughout this class, so index 1 is the first segment.
            // Without segments, a new Matrix is returned.
            return GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.GetTextMatrix() : new Matrix();
        }

        internal override void SetTextMatrix(Matrix value)
        {
            // Marking the value as explicit makes the getter stop falling back to the first
            // segment.
            IsTextMatrixSet = true;
            SetTextMatrixValue(value);

            if (GetFragment().Segments.Count > 0)
            {
                if (GetFragment().Segments.Count > 0)
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                        GetFragment().Segments[i].TextState.SetTextMatrix(value);
            }
        }

        /// <summary>
        /// Gets or sets the additional spacing, in unscaled text-space units, applied
        /// between successive glyphs in the fragment.
        /// </summary>
        /// <value>The character spacing. Default is 0.</value>
        /// <remarks>
        /// Setting the value applies it to every segment of the fragment.
        /// </remarks>
        public override float CharacterSpacing
        {
            // An explicit value wins, then the first segment's value, then 0. Segments holding
            // different values report only the first one.
            get => IsCharacterSpacingSet ? GetCharacterSpacingValue() : GetFragment().Segments.Count > 0
                        ? GetFragment().Segments[1].TextState.CharacterSpacing
                        : 0;
            set
            {
                IsCharacterSpacingSet = true;
                SetCharacterSpacingValue(value);
                if (GetFragment().Segments.Count > 0)
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                        GetFragment().Segments[i].TextState.CharacterSpacing = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal scaling percentage applied to glyphs in the fragment.
        /// </summary>
        /// <value>
        /// Values below 100 condense characters, values above 100 expand them.
        /// </value>
        /// <remarks>
        /// Setting the value applies it to every segment of the fragment.
        /// </remarks>
        public override float HorizontalScaling
        {
            // An empty fragment with no explicit value reports 0 here.
            get => IsHorizontalScalingSet ? GetHorizontalScalingValue() : GetFragment().Segments.Count > 0
                        ? GetFragment().Segments[1].TextState.HorizontalScaling
                        : 0;
            set
            {
                IsHorizontalScalingSet = true;
                SetHorizontalScalingValue(value);
                if (GetFragment().Segments.Count > 0)
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                        GetFragment().Segments[i].TextState.HorizontalScaling = value;
            }
        }

        /// <summary>
        /// Gets or sets the additional spacing, in text-space units, applied between words
        /// in the fragment.
        /// </summary>
        /// <value>The word spacing. Default is 0.</value>
        public override float WordSpacing
        {
            get => IsWordSpacingSet ? GetWordSpacingValue() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.WordSpacing : 0;
            set
            {
                IsWordSpacingSet = true;
                SetWordSpacingValue(value);
                if (GetFragment().Segments.Count > 0)
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                        GetFragment().Segments[i].TextState.WordSpacing = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the fragment text is invisible.
        /// </summary>
        public override bool Invisible
        {
            get => IsInvisibilitySet ? GetInvisibleValue() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.Invisible : false;
            set
            {
                IsInvisibilitySet = true;
                SetInvisibleValue(value);
                if (GetFragment().Segments.Count > 0)
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                        GetFragment().Segments[i].TextState.Invisible = value;
            }
        }

        /// <summary>
        /// Gets or sets the PDF text render mode (fill, stroke, clip, and so on) applied to
        /// the fragment.
        /// </summary>
        /// <value>Default is <see cref="TextRenderingMode.FillText"/>.</value>
        public override TextRenderingMode RenderingMode
        {
            get => IsRenderingModeSet ? GetRenderingModeValue() : GetFragment().Segments.Count > 0
                        ? GetFragment().Segments[1].TextState.RenderingMode
                        : TextRenderingMode.FillText;
            set
            {
                IsRenderingModeSet = true;
                SetRenderingModeValue(value);

                if (GetFragment().Segments.Count <= 0)
                    return;

                for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    GetFragment().Segments[i].TextState.RenderingMode = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the fragment text is rendered as a subscript.
        /// </summary>
        public override bool Subscript
        {
            // Subscript and Superscript share one "set" flag. Setting either one makes the getter
            // of the other return its own stored value, false unless assigned, instead of the
            // first segment's value.
            get => IsSubSuperscriptSet ? GetFlagTwo() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.Subscript : false;
            set
            {
                IsSubSuperscriptSet = true;
                SetFlagTwo(value);
                if (GetFragment().Segments.Count > 0)
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                        GetFragment().Segments[i].TextState.Subscript = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the fragment text is rendered as a superscript.
        /// </summary>
        public override bool Superscript
        {
            get => IsSubSuperscriptSet ? GetFlagOne() : GetFragment().Segments.Count > 0
                        ? GetFragment().Segments[1].TextState.Superscript
                        : false;
            set
            {
                IsSubSuperscriptSet = true;
                SetFlagOne(value);
                if (GetFragment().Segments.Count > 0)
                    for (int i = 1; i <= GetFragment().Segments.Count; i++)
                        GetFragment().Segments[i].TextState.Superscript = value;
            }
        }

        internal override bool GetWidthAdjustmentFlag()
        {
            return GetHasCharacterAdjustments();
        }

        internal override void SetWidthAdjustmentFlag(bool value)
        {
            SetHasCharacterAdjustments(value);
            if (GetFragment().Segments != null)
                for (int i = 1; i <= GetFragment().Segments.Count; i++)
                    GetFragment().Segments[i].TextState.SetWidthAdjustmentFlag(value);
        }

        internal override Dictionary<int, double> GetWidthAdjustments()
        {
            return GetCharacterWidthAdjustments();
        }

        /// <summary>
        /// Incoming keys are character indexes over the whole fragment text. They are split into
        /// one dictionary per segment with segment-local keys. Example: segments "ab" and "cde"
        /// with keys {1: 0.5, 3: 2.0} give the first segment {1: 0.5} and the second {1: 2.0},
        /// since 3 minus its start of 2 is 1. Keys at or past the total text length are dropped.
        /// </summary>
        internal override void SetWidthAdjustments(Dictionary<int, double> value)
        {
            SetCharacterWidthAdjustments(value);
            // The flag follows whether the dictionary is non-null, so passing null turns
            // adjustments off for the fragment and its segments and leaves the segments' old
            // dictionaries in place.
            SetWidthAdjustmentFlag(GetWidthAdjustments() != null);
            if (GetFragment().Segments == null || GetWidthAdjustments() == null) return;

            int globalStart = 0;
            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                TextSegment seg = GetFragment().Segments[i];
                var segmentList = new Dictionary<int, double>();

                for (int j = 0; j < seg.Text.Length; j++)
                {
                    // keys IN THIS CASE are global, not local -> check segment range
                    if (GetWidthAdjustments().ContainsKey(globalStart + j))
                        segmentList.Add(j, GetWidthAdjustments()[globalStart + j]);
                }

                seg.TextState.SetWidthAdjustments(segmentList);
                // Each segment owns the range [globalStart, globalStart + Length), so this advance
                // must come after the segment has been filled.
                globalStart += seg.Text.Length;
            }
        }

        internal bool IsSyncEnabled()
        {
            return _fireStateChanged;
        }

        internal void SetSyncEnabled(bool value)
        {
            _fireStateChanged = value;
        }

        internal bool IsLocked()
        {
            return isLocked;
        }

        private void SetLocked(bool value)
        {
            isLocked = value;
        }

        /// <summary>
        /// Gets the tab stops of the fragment.
        /// </summary>
        /// <example>
        /// <code source="TextExamples.cs" region="SoftHyphensInFragment" lang="csharp" />
        /// </example>
        public TabStops TabStops => m_tabStops;

        internal void SetTabStops(TabStops value)
        {
            m_tabStops = value;
        }

        /// <summary>
        /// Gets or sets the leading (distance between successive baselines) of the text.
        /// </summary>
        /// <value>The line spacing.</value>
        public override float LineSpacing
        {
            get => IsLineSpacingSet ? GetLineSpacingValue() : GetFragment().Segments.Count > 0 ? GetFragment().Segments.GetAt(1).TextState.LineSpacing : 0;
            set
            {
                IsLineSpacingSet = true;
                SetLineSpacingValue(value);

                TextSegmentCollection list = GetFragment().Segments;
                if (list.Count > 0)
                    for (int i = list.Count; i >= 1; i--)
                        list[i].TextState.LineSpacing = value;
            }
        }

        /// <summary>
        /// Gets or sets the fill colour of the text.
        /// </summary>
        /// <value>The foreground (pixel) color of the text.</value>
        public override Color ForegroundColor
        {
            get => IsForegroundColorSet ? GetForegroundColorValue() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.ForegroundColor : Color.Empty;
            set
            {
                IsForegroundColorSet = true;
                SetForegroundColorValue(value);

                TextSegmentCollection list = GetFragment().Segments;

                if (list.Count > 0)
                {
                    Rectangle rect = GetFragment().Rectangle;
                    for (int i = list.Count; i >= 1; i--)
                        list[i].TextState.ApplyForegroundColor(value, rect);

                    // Underline and strike-out are painted with the stored foreground colour.
                    // Switching each off and on again makes its setter repaint it in the new
                    // colour.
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
        /// Gets or sets the stroke colour used when the text render mode includes stroking
        /// (outline text rendering).
        /// </summary>
        public override Color StrokingColor
        {
            // With no segments the loop does not run, so the colour is only stored.
            get => IsStrokingColorSet ? GetStrokingColorValue() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.StrokingColor : Color.Empty;
            set
            {
                IsStrokingColorSet = true;
                SetStrokingColorValue(value);

                TextSegmentCollection segments = GetFragment().Segments;
                Rectangle contentrect = GetFragment().Rectangle;
                for (int i = segments.Count; i >= 1; i--)
                    segments[i].TextState.ApplyStrokingColor(value, contentrect);
            }
        }

        /// <summary>
        /// Gets or sets the background colour applied behind the fragment text.
        /// </summary>
        /// <remarks>
        /// When the fragment is bound to page content, setting a non-empty colour also paints
        /// the background behind the fragment lines. If
        /// <see cref="TextFragmentState.DrawTextRectangleBorder"/> is true, a border is drawn as well.
        /// </remarks>
        public override Color BackgroundColor
        {
            // Unlike most properties, the explicit flag is ignored here. Attached text with
            // segments reports the first segment's colour, and anything else reports the stored
            // value.
            get => GetStateKind() == TextStateKind.Attached && GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.BackgroundColor : GetBackgroundColorValue();

            set
            {
                IsBackgroundColorSet = true;
                SetBackgroundColorValue(value);

                // An empty colour is only stored. Nothing is painted and nothing already painted
                // is removed.
                if (!value.IsEmpty())
                {
                    if (GetStateKind() == TextStateKind.Attached)
                    {
                        TextFragment text = GetFragment();
                        if (text.Segments.Count > 0)
                        {
                            // The border flag is read only at paint time. Changing
                            // DrawTextRectangleBorder takes effect only when the background is
                            // painted again.
                            text.GetExtras().SetDrawBorder(DrawTextRectangleBorder);
                            if (text.Segments[1].TextEditOptions != null)
                                text.GetExtras().SetAttemptUnderlineFromSource(text.Segments[1].TextEditOptions.ToAttemptGetUnderlineFromSource);

                            // Get values for x-indentation & y-indentation
                            int xindenation;
                            int yindenation;

                            // GetLineItems fills both indentations, and the union of all line
                            // items gives the block that receives the background.
                            TextSegment3[] textoperators = text.GetLineItems(out xindenation, out yindenation);
                            Rectangle textBlockRect = TextSegment3.UnionBounds(textoperators, xindenation, yindenation, false, false);
                            TextSegment3.PaintDecorations(text.GetExtras(),
                                                          TextState.ToColorSpaceFromColor(value),
                                                          text.Segments[1].GetPortion().Contents,
                                                          textoperators,
                                                          textBlockRect.LLX,
                                                          textBlockRect.LLY,
                                                          textBlockRect.Width,
                                                          textBlockRect.Height);

                            // Resources come from the page, or from the form when the page context
                            // has no page. Opacity uses the colour's alpha.
                            Resources resources = GetFragment().GetPageContext().GetPage() == null ? GetFragment().GetPageContext().GetForm().Resources : GetFragment().GetPageContext().GetPage().Resources;
                            TextSegment3.ApplyOpacity(value.A, text.GetExtras(), resources, text.Segments[1].GetPortion().Contents);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the fragment text is drawn with an underline.
        /// </summary>
        public override bool Underline
        {
            get => GetStateKind() == TextStateKind.Attached && GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.Underline : GetUnderlineValue();
            set
            {
                IsUnderlineSet = true;
                SetUnderlineValue(value);

                if (GetStateKind() == TextStateKind.Attached)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        TextSegment segment = GetFragment().Segments[1];

                        // The page-level underline is tried only when the fragment has exactly one
                        // segment, because the Count check short-circuits before
                        // ApplyUnderlineToPage is called. If that call returns true, nothing else
                        // is painted here. In every other case, a true underline value paints line
                        // by line, and a false value with several segments neither paints nor
                        // removes anything in this setter.
                        if (!(GetFragment().Segments.Count <= 1 && segment.TextState.ApplyUnderlineToPage(GetUnderlineValue() || IsForegroundColorSet)))
                            if (GetUnderlineValue())
                            {
                                Rectangle rect = GetFragment().ComputeLineRectangle();
                                int xindenation = 0, yindenation = 0;
                                TextSegment3[] textoperators = GetFragment().GetLineItems(out xindenation, out yindenation);

                                TextSegment3.PaintBackground(GetFragment().GetExtras(), segment.GetPortion().Contents, textoperators, segment.TextState.CreateColorSpace(GetForegroundColorValue(), rect), xindenation, yindenation);
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the fragment text is drawn with a strike-out line.
        /// </summary>
        public override bool StrikeOut
        {
            get => GetStateKind() == TextStateKind.Attached && GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.StrikeOut : GetStrikeOutValue();
            set
            {
                IsStrikeOutSet = true;
                SetStrikeOutValue(value);

                if (GetStateKind() == TextStateKind.Attached)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        int xindenation = 0, yindenation = 0;
                        Rectangle rect = GetFragment().ComputeLineRectangle();

                        // Turning strike-out on paints it, and turning it off removes it from the
                        // first segment's content.
                        if (GetStrikeOutValue())
                        {
                            TextSegment3[] textoperators = GetFragment().GetLineItems(out xindenation, out yindenation);
                            TextSegment3.PaintHighlightBlocks(GetFragment().GetExtras(), GetFragment().Segments[1].GetPortion().Contents, textoperators, GetFragment().Segments[1].TextState.CreateColorSpace(GetForegroundColorValue(), rect), xindenation, yindenation);
                        }

                        if (!GetStrikeOutValue())
                            TextSegment3.RemoveLeaderOperators(GetFragment().GetExtras(), GetFragment().Segments[1].GetPortion().Contents);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the font style (regular, bold, italic, and so on) applied to the
        /// fragment.
        /// </summary>
        public override FontStyles FontStyle
        {
            // The getter ignores the explicit flag and always reads the first segment, or returns
            // Regular when there are no segments.
            get => GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.FontStyle : FontStyles.Regular;
            set
            {
                // The flag is set before the equality test, so assigning the current value still
                // counts as explicit. The test compares with the stored value, not with what the
                // segments hold, and an equal value returns before anything reaches the segments.
                IsFontStyleSet = true;

                if (GetFontStyleValue() == value)
                    return;

                SetFontStyleValue(value);

                // The local-position flag is raised only for text without sub- or superscript.
                if (!GetFragment().HasSubOrSuperscript())
                    SetIsChangedLocalPositionFlag();

                TextSegmentCollection list = GetFragment().Segments;
                if (list.Count > 0)
                    for (int i = list.Count; i >= 1; i--)
                        list[i].TextState.FontStyle = value;

                // Tabs are reflowed only when tab stops exist and the text holds a tab tag.
                if (TabStops != null && GetFragment().Text.Contains(TabTag))
                    GetFragment().ReflowTabs();
            }
        }

        /// <summary>
        /// Gets or sets the font applied to the fragment text.
        /// </summary>
        public override Font Font
        {
            get => IsFontSet ? GetFontValue() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.Font : null;
            set
            {
                //in order to handle rotated fragment (we cannot set rotation before main text operations)
                TextFragment frag = GetFragment();
                TextSegmentCollection segments = frag.Segments;
                TextSegment3 textfragmentOP = segments[1].GetPortion();
                double widthOfAllSegments = 0;
                foreach (TextSegment textSegment in segments)
                {
                    widthOfAllSegments += textSegment.MeasureText();
                }

                double yInd = textfragmentOP != null ? textfragmentOP.GetOffsetY(0) : frag.Position.YIndent;
                double textFragmentOpAngle = textfragmentOP != null ? Matrix.GetAngle(Matrix.FromAffine(textfragmentOP.GetGraphicsState().GetCombinedMatrix())) : 0;
                List<TextSegment3> rotationPoints = frag.FindOverlappingLines(frag.Position.XIndent, yInd, textFragmentOpAngle);


                IsFontSet = true;
                SetFontValue(value);

                if (!frag.HasSubOrSuperscript())
                    SetIsChangedLocalPositionFlag();

                int i;
                int m = segments.Count;
                if (m > 0)
                {
                    for (i = 1; i <= m; i++)
                        segments[i].TextState.Font = value;

                    SpacedTextLine textline = textfragmentOP as SpacedTextLine;
                    if (textline != null)
                    {
                        // Lines are rearranged only for rectangles wider than tall, bounded on the
                        // right by the page media box.
                        if (frag.Rectangle.Width > frag.Rectangle.Height)
                        {
                            // This is the first segment's new width minus the old width of all
                            // segments. With a single segment it is simply the growth, for example
                            // 100 to 130 gives 30.
                            double additionalwidthafterrenderingfont = segments[1].MeasureText() - widthOfAllSegments;
                            double rightborder = frag.Page.GetMediaBox().URX;
                            textline.ArrangeLines(rotationPoints, additionalwidthafterrenderingfont, rightborder);
                        }
                    }

                    if (TabStops != null && frag.Text.Contains(TabTag))
                        frag.ReflowTabs();
                }
            }
        }

        /// <summary>
        /// Gets or sets the font size, in points.
        /// </summary>
        /// <value>The size of the font, measured in points. Default is 0.</value>
        /// <remarks>
        /// Values that are not finite or exceed 100000 are rejected. The fragment is
        /// repositioned whenever the size changes or is set for the first time.
        /// </remarks>
        public override float FontSize
        {
            get => IsFontSizeSet ? GetFontSizeValue() : GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.FontSize : 0;
            set
            {
                // NaN, infinities and values above 100000 are rejected. Zero and negative sizes
                // are accepted.
                if (double.IsNaN(value) || double.IsInfinity(value) || value > 100000)
                    throw new ArgumentException(StringDecoder2.GetString(1580908129));
                // Unchanged sizes are skipped, but the first explicit set always runs even if the
                // value is equal.
                if (value != GetFontSizeValue() || !IsFontSizeSet)
                {
                    TextFragment frag = GetFragment();
                    TextSegmentCollection segments = frag.Segments;
                    TextSegment3 textfragmentOP = segments[1].GetPortion();

                    double widthOfAllSegments = 0;
                    foreach (TextSegment textSegment in segments)
                    {
                        widthOfAllSegments += textSegment.MeasureText();
                    }

                    double yInd = textfragmentOP != null ? textfragmentOP.GetOffsetY(0) : frag.Position.YIndent;
                    double textFragmentOpAngle = textfragmentOP != null ? Matrix.GetAngle(Matrix.FromAffine(textfragmentOP.GetGraphicsState().GetCombinedMatrix())) : 0;

                    List<TextSegment3> rotationPoints = frag.FindOverlappingLines(frag.Position.XIndent, yInd, textFragmentOpAngle);

                    IsFontSizeSet = true;
                    SetFontSizeValue(value);
                    if (!frag.HasSubOrSuperscript())
                        SetIsChangedLocalPositionFlag();

                    int numberOfSegments = segments.Count;
                    for (int i = 1; i <= numberOfSegments; i++)
                        segments[i].TextState.FontSize = value;

                    SpacedTextLine textline = textfragmentOP as SpacedTextLine;
                    if (textline != null)
                    {
                        if (frag.Rectangle.Width > frag.Rectangle.Height)
                        {
                            double additionalwidthafterrenderingfont = segments[1].MeasureText() - widthOfAllSegments;
                            double rightborder = frag.Page.GetMediaBox().URX;
                            textline.ArrangeLines(rotationPoints, additionalwidthafterrenderingfont, rightborder);
                        }
                    }

                    if (TabStops != null && frag.Text.Contains(TabTag))
                        frag.ReflowTabs();
                }
            }
        }

        /// <summary>
        /// This skips validation, remeasuring, line rearrangement and tab reflow. It only stores
        /// the size and pushes it to every segment.
        /// </summary>
        internal void ApplyFontSizeToSegments(float value)
        {
            TextSegmentCollection textSegmentCollection = GetFragment().Segments;
            IsFontSizeSet = true;
            SetFontSizeValue(value);

            foreach (TextSegment textSegment in textSegmentCollection)
            {
                textSegment.TextState.FontSize = value;
            }
        }

        /// <summary>
        /// Gets or sets the horizontal alignment of the fragment text within its textbox
        /// rectangle.
        /// </summary>
        /// <value>One of the <see cref="HorizontalAlignment"/> values.</value>
        public override HorizontalAlignment HorizontalAlignment
        {
            get => base.HorizontalAlignment;
            set
            {
                base.HorizontalAlignment = value;
                // The fragment receives the value through its own setter.
                // SetBaseHorizontalAlignment below writes the base value alone, without calling
                // the fragment back.
                GetFragment().SetBaseHorizontalAlignment(HorizontalAlignment);
            }
        }

        internal override VerticalAlignment GetVerticalAlignment()
        {
            return base.GetVerticalAlignment();
        }

        internal override void SetVerticalAlignment(VerticalAlignment value)
        {
            base.SetVerticalAlignment(value);
            GetFragment().SetBaseVerticalAlignment(GetVerticalAlignment());
        }

        /// <summary>
        /// Gets or sets value that represents formatting options for HTML fragment at
        /// inserting it to a PDF document.
        /// </summary>
        /// <example>
        /// <code source="TextboxExamples.cs" region="HtmlFormattingOptions" lang="csharp" />
        /// </example>
        public TextFormattingOptions FormattingOptions
        {
            get => this.formattingOptions;
            set => this.formattingOptions = value;
        }

        internal override float GetLineHeight()
        {
            // Line height comes only from the first segment, and is 0 without segments.
            return GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.GetLineHeight() : 0;
        }

        /// <summary>
        /// Gets or sets the coordinate origin used to interpret the fragment position.
        /// </summary>
        /// <remarks>
        /// Setting the value applies it to every segment of the fragment.
        /// </remarks>
        public override CoordinateOrigin CoordinateOrigin
        {
            get => base.CoordinateOrigin;
            set
            {
                base.CoordinateOrigin = value;
                if (GetFragment().Segments.Count > 0)
                    for (int i = GetFragment().Segments.Count, j = 1; j <= i; j++)
                        GetFragment().Segments[j].TextState.CoordinateOrigin = value;
            }
        }

        /// <summary>
        /// Gets or sets the rotation angle, in degrees, of the text.
        /// </summary>
        /// <value>Default is 0 (horizontal text).</value>
        /// <remarks>
        /// Internally the Text Matrix is used to implement rotation.
        /// </remarks>
        /// <example>
        /// <code source="TextExamples.cs" region="Rotate" lang="csharp" />
        /// </example>
        public double Rotation
        {
            // The cached angle is recomputed only while it is within 0.001 of zero; any other
            // cached value is returned as is. For attached text, the first segment's graphics
            // transform is folded in, so the angle reflects how the text is actually placed on the
            // page.
            get
            {
                if ((GetTextMatrix() != null) && PdfUtility.AreEqualWithinTolerance(rotation, 0, 0.001))
                {
                    Matrix matrix = GetTextMatrix();
                    if (GetFragment().Segments != null)
                    {
                        if (GetFragment().Segments.Count > 0)
                        {
                            TextSegment ts = GetFragment().Segments[1];
                            if (ts.GetBindingState() == TextStateKind.Attached && ts.GetPortion().GetGraphicsState().GetTransformMatrix() != null)
                            {
                                AffineMatrix6 textMatrix = ts.GetPortion().GetGraphicsState().GetTransformMatrix();
                                matrix = matrix.Multiply(new Matrix(textMatrix.GetA(), textMatrix.GetB(), textMatrix.GetC(), textMatrix.GetD(), textMatrix.GetE(), textMatrix.GetF()));
                            }
                        }
                    }
                    rotation = Matrix.GetAngle(matrix);

                    // Try to get rid of floating point inaccuracies originated Math.Cos(x) functions
                    rotation = Math.Round(((rotation * 180.0) / Math.PI), 3);
                }
                return rotation;
            }
            // The setter undoes the previously cached angle before applying the new one, so
            // repeated sets do not add up. When the cached angle is about zero, nothing is undone.
            set
            {
                // This must be captured before the field is overwritten, because it drives the
                // reverse rotation below.
                double oldRotation = rotation;
                double sin = 0, cos = 0;

                rotation = value;

                // 0 <= rotation < 360
                rotation = ((rotation % 360) + 360) % 360;

                if (GetTextMatrix() != null)
                {
                    if (!PdfUtility.AreEqualWithinTolerance(oldRotation, 0, 0.001))
                    {
                        oldRotation *= -1; // Rotate back by the old rotation angle

                        // Z - multiplication matrix is [cos       sin     0]
                        //                              [-sin       cos     0]
                        //                              [0           0       1]

                        sin = Math.Sin(oldRotation * Math.PI / 180);
                        cos = Math.Cos(oldRotation * Math.PI / 180);

                        SetTextMatrix(GetTextMatrix().Multiply(new Matrix(cos, sin, -sin, cos, 0, 0)));
                    }
                }

                // Z - multiplication matrix is [cos       sin     0]
                //                              [-sin       cos     0]
                //                              [0           0       1]

                sin = Math.Sin(rotation * Math.PI / 180);
                cos = Math.Cos(rotation * Math.PI / 180);

                SetTextMatrix(GetTextMatrix() != null ? GetTextMatrix().Multiply(new Matrix(cos, sin, -sin, cos, 0, 0))
                                                      : new Matrix(cos, sin, -sin, cos, 0, 0));
            }
        }

        /// <summary>
        /// Gets or sets whether a border is drawn around the text rectangle when the
        /// background is painted.
        /// </summary>
        public bool DrawTextRectangleBorder
        {
            get => drawTextRectangleBorder;
            set => drawTextRectangleBorder = value;
        }

        /// <summary>
        /// Measures the width, in text-space points, that the supplied string would occupy
        /// using the fragment's current font, character spacing, and horizontal scaling.
        /// </summary>
        /// <param name="str">The string to measure.</param>
        /// <returns>The measured width in points.</returns>
        public override double MeasureString(string str)
        {
            // Measurement uses the first segment's state and gives 0 when the fragment has no
            // segments.
            return GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.MeasureString(str) : 0;
        }

        /// <summary>
        /// Measures the height, in text-space points, of a single character rendered with
        /// the fragment's current font.
        /// </summary>
        /// <param name="character">The character to measure.</param>
        /// <returns>The measured height in points.</returns>
        public double MeasureHeight(char character)
        {
            // Measurement uses the first segment's state and gives 0 when the fragment has no
            // segments.
            return GetFragment().Segments.Count > 0 ? GetFragment().Segments[1].TextState.MeasureHeight(character) : 0;
        }

        /// <summary>
        /// Applies the formatting that is set in the supplied <see cref="TextState"/> to the
        /// fragment.
        /// </summary>
        /// <param name="textState">The source state.</param>
        public override void ApplyChangesFrom(TextState textState)
        {
            ApplyState(textState, false);
        }

        /// <summary>
        /// Determines whether the supplied string fits inside the rectangle using the
        /// current font and line spacing.
        /// </summary>
        /// <param name="str">The string to fit.</param>
        /// <param name="rect">The target rectangle.</param>
        /// <returns>
        /// <c>true</c> when the string fits; otherwise <c>false</c>.
        /// </returns>
        public bool IsFitRectangle(string str, Rectangle rect)
        {
            // The factor 1.2 is the default leading when LineSpacing is 0, and it is also used in
            // the final size test. Example: FontSize 10 with no line spacing gives a leading of
            // 12.
            double deltaheight = 1.2; // Corresponds to LineSpacing
            int numberofNewLines;
            int mapSymbolCounter;
            double fragmentTextYPosition;
            double fragmentTextWidth;
            double spaceWidth;
            string newLineStringSymbol;
            double leadingValue;

            // We must use the line spacing which is accessed by clients (i.e. the setters/getters must work with the same values)
            // If there is no line spacing we compute it
            if (LineSpacing == 0)
                leadingValue = FontSize * deltaheight;
            else
                // If the line spacing is not 0 it must be used (instead of the calculated one).
                leadingValue = LineSpacing;

            // Starting one leading above the top edge and stepping down per line makes the first
            // line end at the top edge.
            fragmentTextYPosition = rect.URY + leadingValue;
            fragmentTextWidth = 0;
            // This fixed string's width is added after every word.
            double trailingLength = MeasureString(StringDecoder2.GetString(1580706615));
            numberofNewLines = 1;

            // StringSplitOptions.None keeps empty items from consecutive spaces, and each one
            // still adds the trailing width.
            foreach (string item in str.Split(' ', StringSplitOptions.None))
            {
                Font substituteFont;
                // When substitution is needed, assigning Font runs the full Font setter. Checking
                // a fit can therefore change the font of the fragment and all its segments. The
                // trailing width is then measured again with the new font.
                if (!FontResolver8.TrySubstituteFont(item, Font, out substituteFont))
                {
                    Font = substituteFont;
                    trailingLength = MeasureString(StringDecoder2.GetString(1580706615));
                }

                int itemLen = item.Length;
                newLineStringSymbol = item;

                for (mapSymbolCounter = 0; mapSymbolCounter < itemLen; mapSymbolCounter++)
                {
                    char item_mapSymbolCounter = item[mapSymbolCounter];

                    // Only the text after the last line break in the word is measured for the
                    // current line.
                    if (item_mapSymbolCounter == '\n')
                    {
                        newLineStringSymbol = item.Substring(mapSymbolCounter + 1);
                        numberofNewLines++;

                        fragmentTextWidth = 0;
                        fragmentTextYPosition -= leadingValue;
                    }
                    else if (item_mapSymbolCounter == '\r')
                    {
                        // A "\r\n" pair counts as one break because the '\n' is skipped. A lone
                        // '\r' keeps itself in the measured text.
                        numberofNewLines++;
                        if ((mapSymbolCounter + 1 != itemLen) && item[mapSymbolCounter + 1] == '\n')
                        {
                            mapSymbolCounter++;
                            newLineStringSymbol = item.Substring(mapSymbolCounter + 1);
                        }
                        else
                        {
                            newLineStringSymbol = item.Substring(mapSymbolCounter);
                        }

                        fragmentTextWidth = 0;
                        fragmentTextYPosition -= leadingValue;
                    }
                }

                spaceWidth = MeasureString(newLineStringSymbol) + trailingLength;
                fragmentTextWidth += spaceWidth;

                // A word that overflows moves to the next line, which then starts with that word's
                // width.
                if (fragmentTextWidth > rect.Width)
                {
                    fragmentTextYPosition -= leadingValue;
                    fragmentTextWidth = 0;
                    fragmentTextWidth += spaceWidth;
                    numberofNewLines++;
                }

                // The check stops early as soon as the current line falls below the bottom edge.
                if (rect.LLY > fragmentTextYPosition)
                    return false;
            }

            // The size test uses 1.2 even when LineSpacing is set. Example: height 100 with 3
            // lines gives 100 / 3.6 ≈ 27.8, so size 12 fits and 28 does not.
            return FontSize < (rect.Height / (numberofNewLines * deltaheight));
        }

        /// <summary>
        /// When forceToApply is true, font, size, spacing, colours, matrix, style, visibility and
        /// rendering mode are skipped. Only decorations, alignments, width adjustments, formatting
        /// options and coordinate origin are applied. Only values marked as set in the source are
        /// copied, except the coordinate origin.
        /// </summary>
        internal void ApplyState(TextState textState, bool forceToApply)
        {
            float? fontSize = null;
            isRefreshed = true;

            RefreshFlags();
            try
            {
                if (!forceToApply)
                {
                    fontSize = textState.GetFontSizeIfSet();

                    // If textState sets both the font and its size
                    if (textState.GetFontIfSet() != null && fontSize.HasValue)
                    {
                        SetFont(textState.Font, textState.FontSize);
                    }
                    // Otherwise takes new font value
                    else if (textState.GetFontIfSet() != null)
                    {
                        Font = textState.Font;
                    }
                    // If it has only fontSize
                    else if (fontSize.HasValue)
                    {
                        FontSize = textState.FontSize;
                    }

                    if (textState.GetCharacterSpacingIfSet().HasValue)
                        CharacterSpacing = textState.CharacterSpacing;

                    if (textState.GetForegroundColorIfSet() != null)
                        ForegroundColor = textState.ForegroundColor;

                    if (textState.GetStrokingColorIfSet() != null)
                        StrokingColor = textState.StrokingColor;

                    if (textState.GetLineSpacingIfSet().HasValue)
                        LineSpacing = textState.LineSpacing;

                    if (textState.GetHorizontalScalingIfSet().HasValue)
                        HorizontalScaling = textState.HorizontalScaling;

                    if (textState.GetTextMatrixIfSet() != null)
                        SetTextMatrix(textState.GetTextMatrix());

                    if (textState.GetWordSpacingIfSet().HasValue)
                        WordSpacing = textState.WordSpacing;

                    if (textState.GetFontStyleIfSet().HasValue)
                        FontStyle = textState.GetFontStyleValue();

                    if (textState.GetInvisibilityIfSet().HasValue)
                        Invisible = textState.GetInvisibleValue();

                    if (textState.GetRenderingModeIfSet().HasValue)
                        RenderingMode = textState.GetRenderingModeValue();
                }

                // Decorations come after ForegroundColor because underline and strike-out paint
                // with the stored foreground colour.
                if (textState.GetBackgroundColorIfSet() != null)
                    BackgroundColor = textState.GetBackgroundColorIfSet();

                if (textState.GetUnderlineIfSet().HasValue)
                    Underline = textState.GetUnderlineValue();

                if (textState.GetStrikeOutIfSet().HasValue)
                    StrikeOut = textState.GetStrikeOutValue();

                if (textState.GetHorizontalAlignmentIfSet().HasValue)
                    HorizontalAlignment = textState.HorizontalAlignment;

                if (textState.GetVerticalAlignmentIfSet().HasValue)
                    SetVerticalAlignment(textState.GetVerticalAlignment());

                // Copy character width adjustments from TextState
                if (textState.GetWidthAdjustmentFlag() && textState.GetWidthAdjustments() != null)
                {
                    SetWidthAdjustments(new Dictionary<int, double>(textState.GetWidthAdjustments()));
                }

                var formattableTextState = textState as TextFragmentState;
                if (formattableTextState?.FormattingOptions != null)
                {
                    FormattingOptions = formattableTextState.FormattingOptions;
                }

                // This is always copied, even when the source never set it.
                CoordinateOrigin = textState.CoordinateOrigin;
            }
            finally
            {
                // The flag is reset even when a setter throws, for example on an invalid font
                // size.
                isRefreshed = false;
            }
        }

        private void RefreshFlags()
        {
            isInProcessofApplyingChangesFromState = false;
        }

        /// <summary>
        /// The state is marked attached first, because the decoration setters paint only when
        /// attached. Only explicitly set decorations are reapplied.
        /// </summary>
        internal void RefreshDecorations(ContentProcessor value)
        {
            SetStateKind(TextStateKind.Attached);
            if (IsBackgroundColorSet)
                BackgroundColor = GetBackgroundColorValue();
            if (IsUnderlineSet)
                Underline = GetUnderlineValue();
            if (IsStrikeOutSet)
                StrikeOut = GetStrikeOutValue();
        }

        /// <summary>
        /// Writes only the base value. Nothing is passed to the fragment.
        /// </summary>
        internal void SetBaseVerticalAlignment(VerticalAlignment value)
        {
            base.SetVerticalAlignment(value);
        }

        /// <summary>
        /// Writes only the base value. Nothing is passed to the fragment.
        /// </summary>
        internal void SetBaseHorizontalAlignment(HorizontalAlignment value)
        {
            base.HorizontalAlignment = value;
        }

        /// <summary>
        /// The fragment is unsubscribed but still referenced by this state.
        /// </summary>
        internal void DetachFragment()
        {
            if (GetFragment() != null)
                GetFragment().LayoutChanged -= FragmentStateChanged;
        }

        /// <summary>
        /// The font is always applied, while the size is applied only when it differs or was never
        /// set. The measurements before SetFontValue must stay there for the same reason as in the
        /// Font setter.
        /// </summary>
        private void SetFont(Font value, float size)
        {
            if (double.IsNaN(GetFontSizeValue()) || double.IsInfinity(GetFontSizeValue()) || GetFontSizeValue() > 100000)
            {
                this.Font = value;
                throw new ArgumentException(StringDecoder2.GetString(1580908129));
            }

            //in order to handle rotated fragment (we cannot set rotation before main text operations)

            bool needToRecalculateRotation = size != GetFontSizeValue() || !IsFontSizeSet;

            TextFragment frag = GetFragment();
            TextSegmentCollection segments = frag.Segments;

            TextSegment3 textfragmentOP = segments[1].GetPortion();

            double widthOfAllSegments = 0;
            foreach (TextSegment textSegment in segments)
            {
                widthOfAllSegments += textSegment.MeasureText();
            }

            double yInd = textfragmentOP != null ? textfragmentOP.GetOffsetY(0) : frag.Position.YIndent;
            double textFragmentOpAngle = textfragmentOP != null ? Matrix.GetAngle(Matrix.FromAffine(textfragmentOP.GetGraphicsState().GetCombinedMatrix())) : 0;
            List<TextSegment3> rotationPoints = frag.FindOverlappingLines(frag.Position.XIndent, yInd, textFragmentOpAngle);



            SetFontValue(value);
            IsFontSet = true;

            if (needToRecalculateRotation)
            {
                SetFontSizeValue(size);
                IsFontSizeSet = true;
            }
            if (!frag.HasSubOrSuperscript())
                SetIsChangedLocalPositionFlag();

            int i;
            int m = segments.Count;
            if (m > 0)
            {
                for (i = 1; i <= m; i++)
                {
                    TextState state = segments[i].TextState;
                    // Every segment gets the value just stored, so all segments end up on one
                    // font.
                    state.Font = GetFontValue();
                    if (needToRecalculateRotation)
                        state.FontSize = size;
                }

                SpacedTextLine textline = textfragmentOP as SpacedTextLine;
                if (textline != null)
                {
                    if (frag.Rectangle.Width > frag.Rectangle.Height)
                    {
                        double additionalwidthafterrenderingfont = segments[1].MeasureText() - widthOfAllSegments;
                        double rightborder = frag.Page.GetMediaBox().URX;
                        textline.ArrangeLines(rotationPoints, additionalwidthafterrenderingfont, rightborder);
                    }
                }

                if (TabStops != null && frag.Text.Contains(TabTag))
                    frag.ReflowTabs();
            }
        }

        /// <summary>
        /// With segments, the copy is taken from the first segment's state rather than from this
        /// object.
        /// </summary>
        internal override TextState Clone()
        {
            if (GetFragment().Segments.Count > 0)
                return GetFragment().Segments[1].TextState.Clone();
            else
                return base.Clone();
        }
    }
}
