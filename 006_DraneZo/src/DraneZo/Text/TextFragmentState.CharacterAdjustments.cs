/*
 * A per-fragment text state that stores its own property values behind "has" flags. Most setters
 * push the same value down to every segment's TextState, and most getters fall back to the first
 * segment (Segments is indexed from 1) when no own value is set. Setters for font, font size and
 * style also refresh local state, adjust paragraph lines and tab positions. In Edit state, the
 * background, underline and strike-out setters redraw those decorations on the fragment's lines,
 * and the fragment's SynchronizedStateChanged event reruns them. ApplyState copies every flagged
 * property from another TextState through these setters in a fixed order, and rotation is kept as
 * a cached angle folded into the text matrix.
 */
using System;
using System.Collections.Generic;
namespace DraneZo.Text
{
    public sealed partial class TextFragmentState : TextState
    {
        /// <summary>
        /// The fragment whose Segments receive propagated values; it is set first in the
        /// constructor because every other member reads it through GetFragment.
        /// </summary>
        private TextFragment m_fragment;
        /// <summary>
        /// Set to true for the duration of ApplyState and cleared in its finally block, even when a
        /// setter throws.
        /// </summary>
        private bool trueInChangeTextState;

        /// <summary>
        /// Cleared by InvalidateState at the start of ApplyState.
        /// </summary>
        private bool m_isValidState;
        private bool m_isEdited;

        /// <summary>
        /// Starts enabled; read and written only through IsAutoRefreshEnabled and
        /// SetAutoRefreshEnabled.
        /// </summary>
        private bool m_autoRefreshEnabled = true;

        TextFormattingOptions textFormattingOptions;

        /// <summary>
        /// When non-null, the font, font size and font style setters call ResetTabPosition if the
        /// fragment text contains TabTag.
        /// </summary>
        TabStops tabStops;

        /// <summary>
        /// Cached angle in degrees, kept in [0, 360) by the Rotation setter; while it is within
        /// 0.001 of zero the getter recomputes it from the text matrix.
        /// </summary>
        double rotation;

        /// <summary>
        /// Read by the BackgroundColor setter, which hands it to the fragment's primary text state
        /// before drawing the background.
        /// </summary>
        bool m_drawTextRectangleBorder = false;

        /// <summary>
        /// Property describes possibility to draw text rectangle with border or not.
        /// </summary>
        public bool DrawTextRectangleBorder
        {
            get { return m_drawTextRectangleBorder; }
            set { m_drawTextRectangleBorder = value; }
        }

        /// <summary>
        /// SetFragment must run before the subscription, since GetFragment returns the stored
        /// field; the attachment state is copied from the fragment so Edit-only drawing follows it.
        /// </summary>
        public TextFragmentState(TextFragment fragment)
        {
            SetFragment(fragment);
            GetFragment().SynchronizedStateChanged += OnFragmentStateChanged;
            SetAttachment(fragment.GetAttachment());
        }

        internal TextFragment GetFragment()
        {
            return m_fragment;
        }

        internal void SetFragment(TextFragment fragment)
        {
            m_fragment = fragment;
        }

        /// <summary>
        /// Reassigns background, underline and strike-out from their stored values so each setter
        /// runs again and redraws its decoration; only properties whose flag is set are touched.
        /// </summary>
        private void OnFragmentStateChanged(object sender, EventArgs e)
        {
            if (HasBackgroundColorFlag())
                BackgroundColor = GetBackgroundColor();

            if (HasUnderlineFlag())
                Underline = GetUnderlineFlag();

            if (HasStrikeOutFlag())
                StrikeOut = GetStrikeOutFlag();
        }

        /// <summary>
        /// Returns this state's matrix when its flag is set, otherwise the first segment's copy,
        /// otherwise a new Matrix; Segments is read from index 1, matching the 1-based loops
        /// elsewhere.
        /// </summary>
        internal override Matrix GetTextMatrixCopy()
        {
            if (HasTextMatrixFlag())
                return GetTextMatrix();
            if (GetFragment().Segments.Count > 0)
            {
                var first = GetFragment().Segments[1].TextState;
                return first.GetTextMatrixCopy();
            }
            return new Matrix();
        }

        /// <summary>
        /// Stores the matrix and flag here, then pushes the same matrix to every segment, so later
        /// reads through either path agree.
        /// </summary>
        internal override void SetTextMatrixValue(Matrix value)
        {
            SetTextMatrixFlag(true);
            SetTextMatrix(value);
            if (GetFragment().Segments.Count > 0)
            {
                foreach (var item in GetFragment().Segments)
                {
                    item.TextState.SetTextMatrixValue(value);
                }
            }
        }

        /// <summary>
        /// Getter order: this state's value when its flag is set, else the first segment's, else 0.
        /// The setter marks the flag, stores the value and assigns it to every segment. The same
        /// pattern repeats for the scaling, spacing, visibility, rendering and script properties
        /// below.
        /// </summary>
        public override float CharacterSpacing
        {
            get
            {
                if (HasCharacterSpacingFlag())
                    return GetCharacterSpacing();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.CharacterSpacing;
                }
                return 0;
            }
            set
            {
                SetCharacterSpacingFlag(true);
                SetCharacterSpacingValue(value);
                if (GetFragment().Segments.Count > 0)
                {
                    foreach (var item in GetFragment().Segments)
                    {
                        item.TextState.CharacterSpacing = value;
                    }
                }
            }
        }

        /// <summary>
        /// With no flag and no segments the getter returns 0, not a scaling of 100.
        /// </summary>
        public override float HorizontalScaling
        {
            get
            {
                if (HasHorizontalScalingFlag())
                    return GetHorizontalScalingValue();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.HorizontalScaling;
                }
                return 0;
            }
            set
            {
                SetHorizontalScalingFlag(true);
                SetHorizontalScalingValue(value);
                if (GetFragment().Segments.Count > 0)
                {
                    foreach (var item in GetFragment().Segments)
                    {
                        item.TextState.HorizontalScaling = value;
                    }
                }
            }
        }

        public override float WordSpacing
        {
            get
            {
                if (HasWordSpacingFlag())
                    return GetWordSpacing();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.WordSpacing;
                }
                return 0;
            }
            set
            {
                SetWordSpacingFlag(true);
                SetWordSpacing(value);
                if (GetFragment().Segments.Count > 0)
                {
                    foreach (var item in GetFragment().Segments)
                    {
                        item.TextState.WordSpacing = value;
                    }
                }
            }
        }

        /// <summary>
        /// The getter tests HasInvisibleFlag, while the setter marks it through
        /// SetInvisibleOverride before storing the value with SetInvisibleFlag.
        /// </summary>
        public override bool Invisible
        {
            get
            {
                if (HasInvisibleFlag())
                    return GetInvisibleFlag();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.Invisible;
                }
                return false;
            }
            set
            {
                SetInvisibleOverride(true);
                SetInvisibleFlag(value);
                if (GetFragment().Segments.Count > 0)
                {
                    foreach (var item in GetFragment().Segments)
                    {
                        item.TextState.Invisible = value;
                    }
                }
            }
        }

        /// <summary>
        /// Falls back to FillText when neither this state nor any segment supplies a mode.
        /// </summary>
        public override TextRenderingMode RenderingMode
        {
            get 
            {
                if (HasRenderingModeFlag())
                    return GetRenderingMode();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.RenderingMode;
                }
                return TextRenderingMode.FillText; 
            }
            set 
            {
                SetRenderingModeFlag(true);
                SetRenderingMode(value);
                if (GetFragment().Segments.Count > 0)
                {
                    foreach (var item in GetFragment().Segments)
                    {
                        item.TextState.RenderingMode = value;
                    }
                }
            }
        }

        /// <summary>
        /// Subscript and Superscript share one script flag, so setting either marks both as present
        /// here.
        /// </summary>
        public override bool Subscript
        {
            get
            {
                if (HasScriptFlag())
                    return GetSubscriptValue();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.Subscript;
                }
                return false;
            }
            set
            {
                SetScriptFlag(true);
                SetSubscriptValue(value);
                if (GetFragment().Segments.Count > 0)
                {
                    foreach (var item in GetFragment().Segments)
                    {
                        item.TextState.Subscript = value;
                    }
                }
            }
        }

        public override bool Superscript
        {
            get
            {
                // This branch is taken when either script property was set, returning the stored
                // superscript value even if only Subscript was assigned.
                if (HasScriptFlag())
                    return GetSuperscriptValue();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.Superscript;
                }
                return false;
            }
            set
            {
                SetScriptFlag(true);
                SetSuperscriptValue(value);
                if (GetFragment().Segments.Count > 0)
                {
                    foreach (var item in GetFragment().Segments)
                    {
                        item.TextState.Superscript = value;
                    }
                }
            }
        }

        internal override bool GetHasCharacterAdjustmentsValue()
        {
            return GetHasCharacterAdjustments();
        }

        /// <summary>
        /// Propagates to segments whenever the collection is non-null, without checking the count,
        /// over the 1-based range 1..Count.
        /// </summary>
        internal override void SetHasCharacterAdjustmentsValue(bool value)
        {
            SetHasCharacterAdjustments(value);
            if (GetFragment().Segments != null)
            {
                for (int i = 1; i <= GetFragment().Segments.Count; i++)
                {
                    GetFragment().Segments[i].TextState.SetHasCharacterAdjustmentsValue(value);
                }
            }
        }

        internal override Dictionary<int, double> GetCharacterAdjustmentsValue()
        {
            return GetCharacterAdjustments();
        }

        /// <summary>
        /// Stores the fragment-wide adjustments keyed by character offset in the whole text, then
        /// splits them into per-segment dictionaries keyed by offset inside each segment. For
        /// segments "ab" and "cde" with {1: 5, 3: -2}, the first gets {1: 5} and the second,
        /// starting at offset 2, gets {1: -2}; keys past the total text length go to no segment.
        /// </summary>
        internal override void SetCharacterAdjustmentsValue(Dictionary<int, double> value)
        {
            SetCharacterAdjustments(value);
            // The has-adjustments flag follows whether a dictionary was given, so passing null
            // clears it here and on every segment before returning.
            SetHasCharacterAdjustmentsValue(GetCharacterAdjustments() != null);
            if (GetFragment().Segments == null || GetCharacterAdjustments() == null)
                return;

            int offset = 0;
            for (int i = 1; i <= GetFragment().Segments.Count; i++)
            {
                TextSegment segment = GetFragment().Segments[i];
                // Every segment receives a dictionary, empty when no key falls inside its range.
                Dictionary<int, double> segmentAdjustments = new Dictionary<int, double>();
                for (int j = 0; j < segment.Text.Length; j++)
                {
                    if (GetCharacterAdjustments().ContainsKey(offset + j))
                        segmentAdjustments.Add(j, GetCharacterAdjustments()[offset + j]);
                }
                segment.TextState.SetCharacterAdjustmentsValue(segmentAdjustments);
                // offset advances by the segment's text length so the next segment's local index 0
                // maps to the following fragment-wide offset.
                offset += segment.Text.Length;
            }
        }

        internal bool IsAutoRefreshEnabled()
        {
            return m_autoRefreshEnabled;
        }

        internal void SetAutoRefreshEnabled(bool value)
        {
            m_autoRefreshEnabled = value;
        }

        internal bool IsEdited()
        {
            return m_isEdited;
        }

        public TabStops TabStops
        {
            get { return tabStops; }
        }

        internal void SetTabStops(TabStops tabStops)
        {
            this.tabStops = tabStops;
        }

        /// <summary>
        /// Same flag and first-segment fallback as the spacing properties; the setter walks
        /// segments from the last index down to 1.
        /// </summary>
        public override float LineSpacing
        {
            get
            {
                if (HasLineSpacingFlag())
                    return GetLineSpacingValue();
                var segs = GetFragment().Segments;
                if (segs.Count > 0)
                {
                    var first = segs.GetAt(1).TextState;
                    return first.LineSpacing;
                }

                return 0;
            }
            set
            {
                SetLineSpacingFlag(true);
                SetLineSpacingValue(value);
                TextSegmentCollection segs = GetFragment().Segments;
                if (segs.Count > 0)
                {
                    for (int i = segs.Count; i >= 1; i--)
                    {
                        var item = segs[i];
                        item.TextState.LineSpacing = value;
                    }
                }
            }
        }

        /// <summary>
        /// After storing the colour, each segment gets it through SetForegroundColorInternal
        /// together with the fragment rectangle, from the last index down.
        /// </summary>
        public override Color ForegroundColor
        {
            get
            {
                if (HasForegroundColorFlag())
                    return GetForegroundColorValue();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.ForegroundColor;
                }
                return Color.Empty;
            }
            set
            {
                SetForegroundColorFlag(true);
                SetForegroundColorValue(value);
               
                TextSegmentCollection segs = GetFragment().Segments;
                if (segs.Count > 0)
                {
                    Rectangle rect = GetFragment().Rectangle;
                   
                        for (int i = segs.Count; i >= 1; i--)
                        {
                            var item = segs[i];
                            item.TextState.SetForegroundColorInternal(value, rect);
                        }

                    // Setting Underline false then true reruns its setter with the flag on, which
                    // draws the line again using the foreground colour just stored; strike-out is
                    // redrawn the same way below. Both happen only when segments exist.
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
        /// Unlike ForegroundColor, the loop runs without a count check; with no segments it does
        /// nothing, and underline or strike-out are not redrawn.
        /// </summary>
        public override Color StrokingColor
        {
            get
            {
                if (HasStrokingColorFlag())
                    return GetStrokingColorValue();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.StrokingColor;
                }
                return Color.Empty;
            }
            set
            {
                SetStrokingColorFlag(true);
                SetStrokingColorValue(value);
                TextSegmentCollection segs = GetFragment().Segments;
                Rectangle rect = GetFragment().Rectangle;
                for (int i = segs.Count; i >= 1; i--)
                {
                    var item = segs[i];
                    item.TextState.SetStrokingColorInternal(value, rect);
                }
            }
        }

        /// <summary>
        /// In Edit state the getter reports the first segment's colour; otherwise, or with no
        /// segments, it returns the value stored here.
        /// </summary>
        public override Color BackgroundColor
        {
            get
            {
                if (GetAttachment() == AttachmentState.Edit)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        return GetFragment().Segments[1].TextState.BackgroundColor;
                    }
                }

                return GetBackgroundColor();
            }
            set
            {
                SetBackgroundColorFlag(true);
                SetBackgroundColor(value);

                // Storing a transparent colour sets the flag and value but draws nothing; drawing
                // also needs Edit state and at least one segment.
                if (value.IsTransparentColor() == false)
                {
                    if (GetAttachment() == AttachmentState.Edit)
                    {
                        TextFragment fragment = GetFragment();

                        if (fragment.Segments.Count > 0)
                        {
                            fragment.GetPrimaryTextState().SetDrawTextRectangleBorder(DrawTextRectangleBorder);

                            if (fragment.Segments[1].TextEditOptions != null)
                            {
                                fragment.GetPrimaryTextState().SetAttemptGetUnderlineFromSource(fragment.Segments[1].TextEditOptions.
                                    ToAttemptGetUnderlineFromSource);
                            }

                            double[] coord; // coordinates
                            Rectangle rect;
                            TextBlockContent[] lines;
                            int firstLineIndex, lastLineIndex;

                            // GetLines returns the fragment's lines together with the first and
                            // last line indices; the extreme coordinates over that range become
                            // the rectangle the background is drawn in.
                            lines = fragment.GetLines(out firstLineIndex, out lastLineIndex);

                            coord = TextBlockContent.GetExtremeCoordinates(lines, firstLineIndex, lastLineIndex, false, 
                                false);
                            // rectangle
                            rect = new Rectangle(coord[0], coord[1], coord[2], coord[3], true);

                            // The background is drawn on the primary text state with the first
                            // segment's font name, and a colour state carrying the colour's alpha
                            // is then added to the page resources under the same font name.
                            TextBlockContent.DrawTextBackground(fragment.GetPrimaryTextState(), TextState.ToColorSpaceFromColor(value), 
                                fragment.Segments[1].GetContent().FontName, lines, rect.LLX, rect.LLY, rect.Width, rect.Height);
                            TextBlockContent.AddColorStateInResources(value.A, fragment.GetPrimaryTextState(), GetFragment().GetParentContainer().GetPage().Resources, 
                                fragment.Segments[1].GetContent().FontName);
                        }                        
                    }
                }
            }
        }

        
        /// <summary>
        /// In Edit state the getter defers to the first segment; otherwise it returns the stored
        /// flag.
        /// </summary>
        public override bool Underline
        {
            get
            {
                if (GetAttachment() == AttachmentState.Edit)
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
                SetUnderlineFlagSet(true);
                SetUnderlineFlag(value);

                if (GetAttachment() == AttachmentState.Edit)
                {
                    if (GetFragment().Segments.Count > 0)
                    {
                        TextSegment segment = GetFragment().Segments[1];

                        // With a single segment, that segment is first asked to apply the
                        // underline itself, passing true when underline is on or a foreground
                        // colour was set. Only when it declines, or when there is more than one
                        // segment, does the fragment draw across its lines.
                        if (GetFragment().Segments.Count > 1 || !segment.TextState.ApplyUnderlineToSegment(GetUnderlineFlag() || HasForegroundColorFlag()))
                        {
                            // Drawing happens only when underline is on; turning it off here draws
                            // nothing.
                            if (GetUnderlineFlag())
                            {
                                Rectangle rect = GetFragment().GetRectangleWithoutIndents();
                                int firstLineIndex = 0;
                                int lastLineIndex = 0;

                                TextBlockContent[] lines = GetFragment().GetLines(out firstLineIndex, out lastLineIndex);
                                // The line colour comes from the first segment converting the
                                // stored foreground colour for the rectangle without indents.
                                TextBlockContent.DrawUnderline(GetFragment().GetPrimaryTextState(), segment.GetContent().FontName, lines,
                                    segment.TextState.ToSegmentColor(GetForegroundColorValue(), rect), firstLineIndex, lastLineIndex);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// In Edit state the setter draws the strike-out across the fragment's lines when on, and
        /// calls DeleteUnderline with the first segment's font name when off.
        /// </summary>
        public override bool StrikeOut
        {
            get 
            {
                if (GetAttachment() == AttachmentState.Edit)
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
                SetStrikeOutFlagSet(true);
                SetStrikeOutFlag(value);
                if (GetAttachment() == AttachmentState.Edit)
                {
                    int firstLineIndex = 0, lastLineIndex = 0;
                    if (GetFragment().Segments.Count > 0)
                    {
                        Rectangle rect = GetFragment().GetRectangleWithoutIndents();

                        if (GetStrikeOutFlag())
                        {
                            TextBlockContent[] lines = GetFragment().GetLines(out firstLineIndex, out lastLineIndex);
                            TextBlockContent.DrawStrikeOut(GetFragment().GetPrimaryTextState(), GetFragment().Segments[1].GetContent().FontName, 
                                lines, GetFragment().Segments[1].TextState.ToSegmentColor(GetForegroundColorValue(), rect), 
                                firstLineIndex, lastLineIndex);
                        }

                        if (!GetStrikeOutFlag())
                        {
                            TextBlockContent.DeleteUnderline(GetFragment().GetPrimaryTextState(), GetFragment().Segments[1].GetContent().FontName);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The getter always reads the first segment and ignores this state's own value, returning
        /// Regular when there are none.
        /// </summary>
        public override FontStyles FontStyle
        {
            get
            {
                if (GetFragment().Segments.Count > 0)
                {
                    return GetFragment().Segments[1].TextState.FontStyle;
                }

                return FontStyles.Regular;
            }
            set
            {
                // The flag is set before the equality check, so assigning the current style still
                // marks it as present but skips all further work.
                SetFontStyleFlag(true);

                if (GetFontStyle() == value)
                    return;

                SetFontStyle(value);

                // RefreshLocalSf runs only when the fragment did not take its font through the
                // text state.
                if (!GetFragment().IsSetFontViaTextState())
                    RefreshLocalSf();
                
                TextSegmentCollection segs = GetFragment().Segments;
                if (segs.Count > 0)
                {
                    for (int i = segs.Count; i >= 1; i--)
                    {
                        var item = segs[i];
                        item.TextState.FontStyle = value;
                    }
                }
                // Tab positions are recomputed after the segments change.
                if (TabStops != null && GetFragment().Text.Contains(TabTag))
                    GetFragment().ResetTabPosition();
            }
        }

        public override DraneZo.Text.Font Font
        {
            get
            {
                if (HasFontFlag())
                    return GetFont();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.Font;
                }
                return null;
            }
            // Total width and source coordinates are captured before the font changes, so the
            // paragraph can be relaid against the old positions afterwards; segments[1] is read
            // here, before the count check further down.
            set
            {
                TextFragment frag = GetFragment();
                TextSegmentCollection segments = frag.Segments;
                TextBlockContent seg = segments[1].GetContent();

                double currentWidth = 0;
                foreach (TextSegment item in segments)
                    currentWidth += item.GetWidth();

                // The vertical indent comes from the first segment content's space below its first
                // line when content exists, else from the fragment position; the rotation is taken
                // from the content's combined transformation.
                double YIndent = seg != null ? seg.GetSpaceBelow(0) : frag.Position.YIndent;
                double degRotationDC = seg != null ?
                    Matrix.GetDegreesRotation(Matrix.ExtractRotationRelativeCurrentCTM(seg.GetTransformation().GetCombinedMatrix())) : 0;
                List<TextBlockContent> segmentPosition = frag.GetSourceCoordinateDC(frag.Position.XIndent, YIndent, degRotationDC);

                SetFontFlag(true);
                SetFont(value);


                if (!frag.IsSetFontViaTextState())
                    RefreshLocalSf();


                TextSegment segment;
                int cnt = segments.Count;
                if (cnt > 0)
                {
                    for (int i = 1; i <= cnt; i++)
                    {
                        segment = segments[i];
                        segment.TextState.Font = value;
                    }

                    ParagraphContent tp = seg as ParagraphContent;
                    // Lines are changed only for paragraph content in a rectangle wider than tall;
                    // the right border is the page media box URX.
                    if (tp != null && frag.Rectangle.Width > frag.Rectangle.Height)
                    {
                        // widthOfA is the first segment's new width minus the old total width: old
                        // widths 40 and 20 give 60, and a first segment now 75 wide gives 15.
                        double widthOfA = segments[1].GetWidth() - currentWidth;
                        double rightBorder = frag.Page.GetMediaBoxInternal().URX;
                        tp.ChangeLines(segmentPosition, widthOfA, rightBorder);
                    }

                    if (TabStops != null && frag.Text.Contains(TabTag))
                        frag.ResetTabPosition();
                }
            }

        }

        public override float FontSize
        {
            get
            {
                if (HasFontSizeFlag())
                    return GetFontSize();
                if (GetFragment().Segments.Count > 0)
                {
                    var first = GetFragment().Segments[1].TextState;
                    return first.FontSize;
                }
                return 0;
            }
            set
            {
                // Values that are NaN, infinite or above 100000 raise ArgumentException, and
                // nothing is stored in that case.
                if (double.IsNaN(value) || double.IsInfinity(value) || value > 100000)
                {
                    throw new ArgumentException(StringResources.GetString(-1036397278));
                }
                else if (value != GetFontSize() || !HasFontSizeFlag())
                {
                    // Reached only when the value differs from the stored size or the flag is not
                    // yet set, so the first assignment always runs even with an equal value.
                    TextFragment frag = GetFragment();
                    TextSegmentCollection segments = frag.Segments;
                    TextBlockContent seg = segments[1].GetContent();

                    double currentWidth = 0;
                    foreach (TextSegment item in segments)
                        currentWidth += item.GetWidth();

                    double YIndent = seg != null ? seg.GetSpaceBelow(0) : frag.Position.YIndent;
                    double degRotationDC = seg != null ? Matrix.GetDegreesRotation(Matrix.ExtractRotationRelativeCurrentCTM(seg.GetTransformation().GetCombinedMatrix())) : 0;
                    List<TextBlockContent> segmentPosition = frag.GetSourceCoordinateDC(frag.Position.XIndent, YIndent, degRotationDC);

                    SetFontSizeFlag(true);
                    SetFontSize(value);

                    if (!frag.IsSetFontViaTextState()) RefreshLocalSf();

                    for (int i = 1; i <= segments.Count; i++)
                        segments[i].TextState.FontSize = value;

                    ParagraphContent tp = seg as ParagraphContent;
                    if (tp != null && frag.Rectangle.Width > frag.Rectangle.Height)
                    {
                        double widthOfA = segments[1].GetWidth() - currentWidth;
                        double rightBorder = frag.Page.GetMediaBoxInternal().URX;
                        tp.ChangeLines(segmentPosition, widthOfA, rightBorder);
                    }

                    if (TabStops != null && frag.Text.Contains(TabTag))
                        frag.ResetTabPosition();
                }
            }
        }

        /// <summary>
        /// The setter stores the alignment in the base state and then passes it to the fragment
        /// through SetAlignment; SetBaseHorizontalAlign stores without that second step.
        /// </summary>
        public override HorizontalAlignment HorizontalAlignment
        {
            get
            {
                return base.HorizontalAlignment;
            }
            set
            {
                base.HorizontalAlignment = value;
                GetFragment().SetAlignment(this.HorizontalAlignment);
            }
        }

        internal override VerticalAlignment GetVerticalAlignmentValue()
        {
            return base.GetVerticalAlignmentValue();
        }

        /// <summary>
        /// Stores through the base, then hands the fragment the value read back, keeping them in
        /// step; SetBaseVerticalAlign skips the fragment.
        /// </summary>
        internal override void SetVerticalAlignmentValue(VerticalAlignment value)
        {
            base.SetVerticalAlignmentValue(value);
            GetFragment().SetVerticalAlignment(GetVerticalAlignmentValue());
        }

        public TextFormattingOptions FormattingOptions
        {
            get
            {
                return textFormattingOptions;
            }

            set
            {
                textFormattingOptions = value;
            }
        }

        /// <summary>
        /// Line height, string width and character height are all measured by the first segment's
        /// state and are 0 when the fragment has no segments.
        /// </summary>
        internal override float MeasureLineHeight()
        {
            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.MeasureLineHeight();
            }

            return 0;
        }
        public override CoordinateOrigin CoordinateOrigin
        {
            get
            {
                return base.CoordinateOrigin;
            }
            // Stored in the base state and then copied to every segment in index order.
            set
            {
                base.CoordinateOrigin = value;
                if (GetFragment().Segments.Count > 0)
                {
                    int count = GetFragment().Segments.Count;
                    for (int i = 1; i <= count; i++)
                    {
                        var item = GetFragment().Segments[i];
                        item.TextState.CoordinateOrigin = value;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets angle of TextFragment.
        /// set_Rotation method apply an affine transformation to the current matrix
        /// get_Rotation method calculate rotation from current matrix
        /// </summary>
        public double Rotation
        {
            get
            {
                // Recomputes only while the cached angle is within 0.001 of zero; any non-zero
                // cached angle is returned as is, without reading the matrix.
                if (GetTextMatrixCopy() != null && StringHelper.EpsilonEquals(rotation, 0, 0.001))
                {
                    Matrix rotated = GetTextMatrixCopy();
                    if (GetFragment().Segments != null)
                    {
                        if (GetFragment().Segments.Count > 0)
                        {
                            var first = GetFragment().Segments[1];
                            // In Edit state the first segment's content transformation is
                            // multiplied in, so the angle reflects how the content is placed as
                            // well as the text matrix.
                            if (first.GetAttachment() == AttachmentState.Edit)
                            {
                                if (first.GetContent().GetTransformation().GetMatrix() != null)
                                {
                                    var matrixTranform = first.GetContent().GetTransformation().GetMatrix();
                                    rotated = rotated.Multiply(new Matrix(matrixTranform.GetA(), matrixTranform.GetB(), matrixTranform.GetC(),
                                        matrixTranform.GetD(), matrixTranform.GetE(), matrixTranform.GetF()));
                                }
                            }
                        }
                    }

                    rotation = Matrix.GetDegreesRotation(rotated);
                    // The result of GetDegreesRotation is multiplied by 180/π and rounded to three
                    // decimals; a value of about 1.5708 becomes 90.
                    rotation = Math.Round((rotation * 180 / Math.PI), 3);
                }

                return rotation;
            }
            set
            {
                // The previous angle is kept so its rotation can be removed from the text matrix
                // before the new one is applied.
                double prevRotation = rotation;

                // The angle is then normalised into [0, 360): -30 becomes 330 and 725 becomes 5.
                rotation = value;
                // normalize angle
                rotation = ((rotation % 360) + 360) % 360;

                //  Removing the transformation to the previous position.
                if (GetTextMatrixCopy() != null)
                {
                    // When the previous angle was non-zero, the matrix is multiplied by a rotation
                    // through its negative, undoing it; for a previous 30 and new 45 the matrix is
                    // rotated by -30 and then by 45.
                    if (!StringHelper.EpsilonEquals(prevRotation, 0, 0.001))
                    {
                        prevRotation = -1.0 * prevRotation;
                        double sinTeta = Math.Sin(prevRotation * Math.PI / 180);
                        double cosTeta = Math.Cos(prevRotation * Math.PI / 180);
                        SetTextMatrixValue(GetTextMatrixCopy().Multiply(new Matrix(cosTeta, sinTeta, -sinTeta, cosTeta, 0, 0)));
                    }
                }

                double sinTet = Math.Sin(rotation * Math.PI / 180);
                double cosTet = Math.Cos(rotation * Math.PI / 180);

                // The new rotation is applied on top of the current matrix through
                // SetTextMatrixValue, which also pushes the result to every segment; without a
                // matrix a pure rotation matrix is used.
                SetTextMatrixValue(GetTextMatrixCopy() != null ? GetTextMatrixCopy().Multiply(new Matrix(cosTet, sinTet, -sinTet, cosTet, 0, 0)) : new Matrix(cosTet, sinTet, -sinTet, cosTet, 0, 0));

            }
        }

        public override double MeasureString(string str)
        {
            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.MeasureString(str);
            }

            return 0;
        }

        public double MeasureHeight(char character)
        {
            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.MeasureHeight(character);
            }

            return 0;
        }

        /// <summary>
        /// Applies every flagged property from textState, font properties included, through
        /// ApplyState.
        /// </summary>
        public override void ApplyChangesFrom(TextState textState)
        {
            ApplyState(textState, false);
        }

        /// <summary>
        /// Estimates whether str fits rect by laying words out line by line with the current font.
        /// Line height is LineSpacing, or FontSize × 1.2 when LineSpacing is 0; FontSize 10 gives
        /// 12.
        /// </summary>
        public bool IsFitRectangle(string str, Rectangle rect)
        {
            double lineHeightFactor = 1.2;
            double lineHeight = LineSpacing == 0 ? FontSize * lineHeightFactor : LineSpacing;
            double currentY = rect.URY + lineHeight;
            double currentX = 0;
            // spaceWidth is measured from a resource string and added to every word's width.
            double spaceWidth = MeasureString(StringResources.GetString(-1036713005));
            int lineCount = 1;

            // Splitting keeps empty entries, so each extra space between words still adds
            // spaceWidth.
            foreach (string word in str.Split(' ', StringSplitOptions.None))
            {
                Font substitute;
                // When the font cannot show a word, the substitute is assigned through the Font
                // setter, which changes this state and every segment, and spaceWidth is measured
                // again.
                if (!FontResolver.IsTextSupported(word, this.Font, out substitute))
                {
                    this.Font = substitute;
                    spaceWidth = MeasureString(StringResources.GetString(-1036713005));
                }

                int length = word.Length;
                string tail = word;
                for (int i = 0; i < length; i++)
                {
                    char ch = word[i];
                    // A line break starts a new line and keeps only the text after it as tail to
                    // measure; a "\r\n" pair counts as one break.
                    if (ch == '\n')
                    {
                        tail = word.Substring(i + 1);
                        lineCount++;
                        currentX = 0;
                        currentY -= lineHeight;
                    }
                    else if (ch == '\r')
                    {
                        lineCount++;
                        if (i + 1 != length && word[i + 1] == '\n')
                        {
                            i++;
                            tail = word.Substring(i + 1);
                        }
                        else
                        {
                            // For a lone '\r' the tail keeps the text from that character onward.
                            tail = word.Substring(i);
                        }
                        currentX = 0;
                        currentY -= lineHeight;
                    }
                }

                // Only the tail after the last break is measured; if the running width then
                // exceeds rect.Width, the word starts a new line instead.
                double wordWidth = MeasureString(tail) + spaceWidth;
                currentX += wordWidth;
                if (currentX > rect.Width)
                {
                    currentY -= lineHeight;
                    currentX = 0;
                    currentX += wordWidth;
                    lineCount++;
                }

                // Returns false once the current line position drops below rect.LLY; currentY
                // starts one line height above URY.
                if (rect.LLY > currentY)
                    return false;
            }

            // Final check: with height 100 and 3 lines the limit is 100 / 3.6 ≈ 27.78, so FontSize
            // 10 fits.
            return FontSize < rect.Height / (lineCount * lineHeightFactor);
        }

        /// <summary>
        /// Copies only properties whose flag is set in textState, through the setters so segments
        /// and drawings update. Font and size together go through ApplyFontAndSize, so positions
        /// are captured and lines changed once rather than once per setter. skipFontProperties
        /// leaves font, spacing, colour, matrix, style, visibility and rendering mode untouched,
        /// while decorations, alignment and adjustments are still copied.
        /// </summary>
        internal void ApplyState(TextState textState, bool skipFontProperties)
        {
            trueInChangeTextState = true;
            InvalidateState();
            try
            {
                if (!skipFontProperties)
                {
                    if (textState.HasFontFlag() && textState.HasFontSizeFlag())
                        ApplyFontAndSize(textState.Font, textState.FontSize);
                    else if (textState.HasFontFlag())
                        this.Font = textState.Font;
                    else if (textState.HasFontSizeFlag())
                        FontSize = textState.FontSize;

                    if (textState.HasCharacterSpacingFlag())
                        CharacterSpacing = textState.CharacterSpacing;
                    if (textState.HasForegroundColorFlag())
                        ForegroundColor = textState.ForegroundColor;
                    if (textState.HasStrokingColorFlag())
                        StrokingColor = textState.StrokingColor;
                    if (textState.HasLineSpacingFlag())
                        LineSpacing = textState.LineSpacing;
                    if (textState.HasHorizontalScalingFlag())
                        HorizontalScaling = textState.HorizontalScaling;
                    if (textState.HasTextMatrixFlag())
                        SetTextMatrixValue(textState.GetTextMatrixCopy());
                    if (textState.HasWordSpacingFlag())
                        WordSpacing = textState.WordSpacing;
                    if (textState.HasFontStyleFlag())
                        FontStyle = textState.GetFontStyle();
                    if (textState.HasInvisibleFlag())
                        Invisible = textState.GetInvisibleFlag();
                    if (textState.HasRenderingModeFlag())
                        RenderingMode = textState.GetRenderingMode();
                }

                // Decorations follow the font and colour properties, so background, underline and
                // strike-out are drawn with the foreground colour and lines already updated.
                if (textState.HasBackgroundColorFlag())
                    BackgroundColor = textState.GetBackgroundColor();
                if (textState.HasUnderlineFlag())
                    Underline = textState.GetUnderlineFlag();
                if (textState.HasStrikeOutFlag())
                    StrikeOut = textState.GetStrikeOutFlag();
                if (textState.HasHorizontalAlignmentFlag())
                    this.HorizontalAlignment = textState.HorizontalAlignment;
                if (textState.HasVerticalAlignmentFlag())
                    SetVerticalAlignmentValue(textState.GetVerticalAlignmentValue());
                // A copy of the dictionary is passed, so later changes to the source state's
                // dictionary do not reach this state.
                if (textState.GetHasCharacterAdjustmentsValue() && textState.GetCharacterAdjustmentsValue() != null)
                    SetCharacterAdjustmentsValue(new Dictionary<int, double>(textState.GetCharacterAdjustmentsValue()));

                // Formatting options come only from another fragment state, and only when set
                // there.
                TextFragmentState fragmentState = textState as TextFragmentState;
                if (fragmentState != null && fragmentState.FormattingOptions != null)
                    FormattingOptions = fragmentState.FormattingOptions;

                // CoordinateOrigin is copied on every call, with no flag check.
                this.CoordinateOrigin = textState.CoordinateOrigin;
            }
            finally
            {
                trueInChangeTextState = false;
            }
        }

        private void InvalidateState()
        {
            m_isValidState = false;
        }

        /// <summary>
        /// Switches to Edit so the decoration setters draw, then reruns background, underline and
        /// strike-out for those whose flag is set.
        /// </summary>
        internal void ReapplyDecorations(TextEditContext context)
        {
            SetAttachment(AttachmentState.Edit);

            if (HasBackgroundColorFlag())
                BackgroundColor = GetBackgroundColor();

            if (HasUnderlineFlag())
                Underline = GetUnderlineFlag();

            if (HasStrikeOutFlag())
                StrikeOut = GetStrikeOutFlag();
        }

        internal void SetBaseVerticalAlign(VerticalAlignment value)
        {
            base.SetVerticalAlignmentValue(value);
        }

        internal void SetBaseHorizontalAlign(HorizontalAlignment value)
        {
            base.HorizontalAlignment = value;
        }

        internal void DetachFragmentHandler()
        {
            if (GetFragment() != null)
                GetFragment().SynchronizedStateChanged -= OnFragmentStateChanged;
        }

        /// <summary>
        /// Does the work of the Font and FontSize setters in one pass. The size check looks at the
        /// size already stored, not the incoming one; when it fails, the font is still assigned
        /// through the Font setter before the exception is thrown.
        /// </summary>
        private void ApplyFontAndSize(Font font, float fontSize)
        {
            if (double.IsNaN(GetFontSize()) || double.IsInfinity(GetFontSize()) || GetFontSize() > 100000)
            {
                this.Font = font;
                throw new ArgumentException(StringResources.GetString(-1036397278));
            }

            // sizeChanged must be computed before the size is stored; it is true when the value
            // differs or the flag was never set, and only then are this size and the segment sizes
            // written.
            bool sizeChanged = fontSize != GetFontSize() || !HasFontSizeFlag();
            TextFragment frag = GetFragment();
            TextSegmentCollection segments = frag.Segments;
            TextBlockContent seg = segments[1].GetContent();

            double currentWidth = 0;
            foreach (TextSegment item in segments)
                currentWidth += item.GetWidth();

            double YIndent = seg != null ? seg.GetSpaceBelow(0) : frag.Position.YIndent;
            double degRotationDC = seg != null ? Matrix.GetDegreesRotation(Matrix.ExtractRotationRelativeCurrentCTM(seg.GetTransformation().GetCombinedMatrix())) : 0;
            List<TextBlockContent> segmentPosition = frag.GetSourceCoordinateDC(frag.Position.XIndent, YIndent, degRotationDC);

            SetFont(font);
            SetFontFlag(true);
            if (sizeChanged)
            {
                SetFontSize(fontSize);
                SetFontSizeFlag(true);
            }

            if (!frag.IsSetFontViaTextState())
                RefreshLocalSf();

            int cnt = segments.Count;
            if (cnt > 0)
            {
                for (int i = 1; i <= cnt; i++)
                {
                    TextState state = segments[i].TextState;
                    // Each segment receives the font just stored here, read back through GetFont.
                    state.Font = GetFont();
                    if (sizeChanged)
                        state.FontSize = fontSize;
                }

                ParagraphContent tp = seg as ParagraphContent;
                if (tp != null && frag.Rectangle.Width > frag.Rectangle.Height)
                {
                    double widthOfA = segments[1].GetWidth() - currentWidth;
                    double rightBorder = frag.Page.GetMediaBoxInternal().URX;
                    tp.ChangeLines(segmentPosition, widthOfA, rightBorder);
                }

                if (TabStops != null && frag.Text.Contains(TabTag))
                    frag.ResetTabPosition();
            }
        }

        /// <summary>
        /// When segments exist the clone comes from the first segment's state, so this fragment's
        /// own flags are not part of the copy; otherwise the base clone is used.
        /// </summary>
        internal override TextState Clone()
        {
            if (GetFragment().Segments.Count > 0)
            {
                return GetFragment().Segments[1].TextState.Clone();
            }

            return base.Clone();
        }
    }
}
