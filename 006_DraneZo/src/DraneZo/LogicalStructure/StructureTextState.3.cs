/*
 * Holds optional text settings for a structure element, where null in any property or private
 * field means "not set". MergeFrom fills only the unset values from a parent state. ApplyDefaults
 * then fills what is still unset from the paragraph (P) state that StructureTextFactory returns,
 * and ToTextState turns the set values into a concrete TextState. None of these steps overwrites a
 * value that is already set. So a value set directly on an element wins over an inherited one, and
 * an inherited value wins over paragraph defaults applied after it. Alignment and the four flags
 * sit in private fields reached only through internal Get/Set pairs.
 */
using System;
using DraneZo.Text;
using Color = DraneZo.Color;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Predefined text state for structure elements.
    /// </summary>
    public class StructureTextState
    {
        /// <summary>
        /// Creates new text state for structure elements.
        /// </summary>
        internal StructureTextState()
        {
            // Every setting starts as null so that a later MergeFrom or ApplyDefaults can tell it
            // was never set and fill it in; ToTextState likewise skips anything still null.
            _font = null;
            FontSize = null;
            FontStyle = null;
            ForegroundColor = null;
            BackgroundColor = null;
            Underline = null;
            StrikeOut = null;
            Superscript = null;
            Subscript = null;
            HorizontalScaling = null;
            LineSpacing = null;
            CharacterSpacing = null;
            WordSpacing = null;
            MarginInfo = null;

            // The alignments and the four flags are reset through their setters, which write the
            // private nullable fields declared at the end of the class.
            SetHorizontalAlignment(null);
            SetVerticalAlignment(null);
            SetExpandFlag(null);
            SetCollapseFlag(null);
            SetVisibleFlag(null);
            SetEnabledFlag(null);
        }

        /// <summary>
        /// Gets or sets the predefined font.
        /// </summary>
        public Font Font
        {
            // MergeFrom and ToTextState read and write _font directly rather than this property,
            // so any logic added to this getter or setter would be bypassed by them.
            get => _font;
            set => _font = value;
        }

        /// <summary>
        /// Gets or sets the predefined font size.
        /// </summary>
        public float? FontSize { get; set; }

        /// <summary>
        /// Gets or sets the predefined font style.
        /// </summary>
        public FontStyles? FontStyle { get; set; }

        /// <summary>
        /// Gets or sets the predefined text foreground color.
        /// </summary>
        public Color ForegroundColor { get; set; }

        /// <summary>
        /// Gets or sets the predefined text background color.
        /// </summary>
        public Color BackgroundColor { get; set; }

        /// <summary>
        /// Gets or sets the predefined text under lining.
        /// </summary>
        public bool? Underline { get; set; }

        /// <summary>
        /// Gets or sets the predefined text strikeout.
        /// </summary>
        public bool? StrikeOut { get; set; }

        /// <summary>
        /// Gets or sets the predefined text superscription.
        /// </summary>
        public bool? Superscript { get; set; }

        /// <summary>
        /// Gets or sets the predefined text subscription.
        /// </summary>
        public bool? Subscript { get; set; }

        /// <summary>
        /// Gets or sets the predefined horizontal scaling.
        /// </summary>
        public float? HorizontalScaling { get; set; }

        /// <summary>
        /// Gets or sets the predefined line spacing.
        /// </summary>
        public float? LineSpacing { get; set; }

        /// <summary>
        /// Gets or sets the predefined character spacing.
        /// </summary>
        public float? CharacterSpacing { get; set; }

        /// <summary>
        /// Gets or sets the predefined word spacing.
        /// </summary>
        public float? WordSpacing { get; set; }

        /// <summary>
        /// Gets or sets the predefined margin info.
        /// </summary>
        [Obsolete("Use IAdjustPosition.AdjustPosition(PositionSettings positionSettings) method to set position settings")]
        public MarginInfo MarginInfo { get; set; }

        /// <summary>
        /// Gets horizontal aligment.
        /// </summary>
        internal HorizontalAlignment? GetHorizontalAlignment()
        {
            return _horizontalAlignment;
        }

        /// <summary>
        /// Sets horizontal aligment.
        /// </summary>
        internal void SetHorizontalAlignment(HorizontalAlignment? value)
        {
            _horizontalAlignment = value;
        }

        /// <summary>
        /// Gets vertical aligment.
        /// </summary>
        internal VerticalAlignment? GetVerticalAlignment()
        {
            return _verticalAlignment;
        }

        /// <summary>
        /// Sets vertical aligment.
        /// </summary>
        internal void SetVerticalAlignment(VerticalAlignment? value)
        {
            _verticalAlignment = value;
        }

        /// <summary>
        /// Each flag accessor pair stores into a field with a different name: expand into
        /// _supposeBiggestContentWidth, collapse into _supposeBiggestContentHeight, visible into
        /// _supressAutoSize and enabled into _keepFixedHeightAsMinimumInGraphException. The
        /// constructor and MergeFrom go only through these accessors.
        /// </summary>
        internal bool? GetExpandFlag()
        {
            return _supposeBiggestContentWidth;
        }

        internal void SetExpandFlag(bool? value)
        {
            _supposeBiggestContentWidth = value;
        }

        internal bool? GetCollapseFlag()
        {
            return _supposeBiggestContentHeight;
        }

        internal void SetCollapseFlag(bool? value)
        {
            _supposeBiggestContentHeight = value;
        }

        internal bool? GetVisibleFlag()
        {
            return _supressAutoSize;
        }

        internal void SetVisibleFlag(bool? value)
        {
            _supressAutoSize = value;
        }

        internal bool? GetEnabledFlag()
        {
            return _keepFixedHeightAsMinimumInGraphException;
        }

        internal void SetEnabledFlag(bool? value)
        {
            _keepFixedHeightAsMinimumInGraphException = value;
        }

        /// <summary>
        /// Fills every setting still null with the value from the paragraph state. MergeFrom never
        /// overwrites a set value, so calling this after the parent chain has been merged keeps
        /// inherited values and only fills the gaps. Calling it earlier would let paragraph values
        /// block later inheritance.
        /// </summary>
        internal void ApplyDefaults()
        {
            var tmp = new TextState();
            var structureTextState = StructureTextFactory.GetTextState(StructureTypeStandard.P);
            this.MergeFrom(structureTextState);
        }

        /// <summary>
        /// Copies a parent value into each setting that is still unset, including the alignments
        /// and the four flags. Set values are kept, even false or 0. Example: this FontSize null
        /// and parent FontSize 10 gives 10; this FontSize 12 stays 12 whatever the parent holds. A
        /// field the parent has not set either stays null.
        /// </summary>
        internal void MergeFrom(StructureTextState parentStructureTextState)
        {
            // Reference-typed settings test for null and nullable value settings test HasValue; in
            // both cases the result means "not set".
            if (this._font == null)
                _font = parentStructureTextState.Font;
            if (!FontSize.HasValue)
                FontSize = parentStructureTextState.FontSize;
            if (!FontStyle.HasValue)
                FontStyle = parentStructureTextState.FontStyle;
            if (ForegroundColor == null)
                ForegroundColor = parentStructureTextState.ForegroundColor;
            if (BackgroundColor == null)
                BackgroundColor = parentStructureTextState.BackgroundColor;
            if (!Underline.HasValue)
                Underline = parentStructureTextState.Underline;
            if (!StrikeOut.HasValue)
                StrikeOut = parentStructureTextState.StrikeOut;
            if (!Superscript.HasValue)
                Superscript = parentStructureTextState.Superscript;
            if (!Subscript.HasValue)
                Subscript = parentStructureTextState.Subscript;
            if (!HorizontalScaling.HasValue)
                HorizontalScaling = parentStructureTextState.HorizontalScaling;
            if (!LineSpacing.HasValue)
                LineSpacing = parentStructureTextState.LineSpacing;
            if (!CharacterSpacing.HasValue)
                CharacterSpacing = parentStructureTextState.CharacterSpacing;
            if (!WordSpacing.HasValue)
                WordSpacing = parentStructureTextState.WordSpacing;
            if (MarginInfo == null)
                MarginInfo = parentStructureTextState.MarginInfo;

            if (!GetHorizontalAlignment().HasValue)
                SetHorizontalAlignment(parentStructureTextState.GetHorizontalAlignment());
            if (!GetVerticalAlignment().HasValue)
                SetVerticalAlignment(parentStructureTextState.GetVerticalAlignment());
            if (!GetExpandFlag().HasValue)
                SetExpandFlag(parentStructureTextState.GetExpandFlag());
            if (!GetCollapseFlag().HasValue)
                SetCollapseFlag(parentStructureTextState.GetCollapseFlag());
            if (!GetVisibleFlag().HasValue)
                SetVisibleFlag(parentStructureTextState.GetVisibleFlag());
            if (!GetEnabledFlag().HasValue)
                SetEnabledFlag(parentStructureTextState.GetEnabledFlag());
        }

        /// <summary>
        /// Builds a fresh TextState and copies only the settings that are set, so anything still
        /// null keeps whatever the TextState constructor gives it. MarginInfo, the alignments and
        /// the four flags are not carried into the result. Example: FontSize 14 with everything
        /// else null yields a TextState whose FontSize is 14 and whose other properties are its own
        /// defaults.
        /// </summary>
        internal TextState ToTextState()
        {
            var textState = new TextState();
            if (_font != null)
                textState.Font = _font;
            if (FontSize.HasValue)
                textState.FontSize = FontSize.Value;
            if (FontStyle.HasValue)
                textState.FontStyle = FontStyle.Value;
            if (ForegroundColor != null)
                textState.ForegroundColor = ForegroundColor;
            if (BackgroundColor != null)
                textState.BackgroundColor = BackgroundColor;
            if (Underline.HasValue)
                textState.Underline = Underline.Value;
            if (StrikeOut.HasValue)
                textState.StrikeOut = StrikeOut.Value;
            if (Superscript.HasValue)
                textState.Superscript = Superscript.Value;
            if (Subscript.HasValue)
                textState.Subscript = Subscript.Value;
            if (HorizontalScaling.HasValue)
                textState.HorizontalScaling = HorizontalScaling.Value;
            if (LineSpacing.HasValue)
                textState.LineSpacing = LineSpacing.Value;
            if (CharacterSpacing.HasValue)
                textState.CharacterSpacing = CharacterSpacing.Value;
            if (WordSpacing.HasValue)
                textState.WordSpacing = WordSpacing.Value;
            return textState;
        }

        /// <summary>
        /// Backing fields for the font, the alignments and the flags; null in any of them means the
        /// value is not set and MergeFrom may inherit it.
        /// </summary>
        private Font _font;
        private HorizontalAlignment? _horizontalAlignment;
        private VerticalAlignment? _verticalAlignment;
        private bool? _supposeBiggestContentWidth;
        private bool? _supposeBiggestContentHeight;
        private bool? _supressAutoSize;
        private bool? _keepFixedHeightAsMinimumInGraphException;
    }
}
