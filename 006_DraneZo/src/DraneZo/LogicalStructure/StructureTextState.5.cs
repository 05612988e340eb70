/*
 * Holds optional text formatting for one structure element, where a null reference or an empty
 * Nullable means the setting was not given. Font, color, decoration and spacing values are public
 * properties, while alignment, kerning, ligatures, hyphenation and justification are reached only
 * through internal get and set pairs. MergeDefaults fills the unset fields from another state, so
 * values already set take precedence. ApplyParagraphDefaults uses it with the state the factory
 * returns for the P type. ToTextState then builds a TextState from the font, color, decoration and
 * spacing values that are set.
 */
using System;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Represents attributes for text elements in PDF structure.
    /// </summary>
    public class StructureTextState
    {
        /// <summary>
        /// Each field starts unset. MergeDefaults fills only unset fields, and ToTextState skips
        /// them.
        /// </summary>
        private Font internalFont;
        private float? internalFontSize;
        private FontStyles? internalFontStyle;
        private Color internalForegroundColor;
        private Color internalBackgroundColor;
        private bool? internalUnderline;
        private bool? internalStrikeOut;
        private bool? internalSuperscript;
        private bool? internalSubscript;
        private float? internalHorizontalScaling;
        private float? internalLineSpacing;
        private float? internalCharacterSpacing;
        private float? internalWordSpacing;
        private MarginInfo internalMarginInfo;
        private HorizontalAlignment? internalHorizontalAlignment;
        private VerticalAlignment? internalVerticalAlignment;
        private bool? internalKerning;
        private bool? internalLigatures;
        private bool? internalHyphenation;
        private bool? internalJustified;

        /// <summary>
        /// These null assignments restate the field defaults, so a new state has nothing set and
        /// ToTextState on it returns an untouched TextState.
        /// </summary>
        internal StructureTextState()
        {
            internalFont = null;
            internalFontSize = null;
            internalFontStyle = null;
            internalForegroundColor = null;
            internalBackgroundColor = null;
            internalUnderline = null;
            internalStrikeOut = null;
            internalSuperscript = null;
            internalSubscript = null;
            internalHorizontalScaling = null;
            internalLineSpacing = null;
            internalCharacterSpacing = null;
            internalWordSpacing = null;
            internalMarginInfo = null;
            this.internalHorizontalAlignment = null;
            this.internalVerticalAlignment = null;
            this.internalKerning = null;
            this.internalLigatures = null;
            this.internalHyphenation = null;
            this.internalJustified = null;
        }

        public Font Font { get => internalFont; set => internalFont = value; }

        public float? FontSize { get => internalFontSize; set => internalFontSize = value; }

        public FontStyles? FontStyle { get => internalFontStyle; set => internalFontStyle = value; }

        public Color ForegroundColor { get => internalForegroundColor; set => internalForegroundColor = value; }

        public Color BackgroundColor { get => internalBackgroundColor; set => internalBackgroundColor = value; }

        public bool? Underline { get => internalUnderline; set => internalUnderline = value; }

        public bool? StrikeOut { get => internalStrikeOut; set => internalStrikeOut = value; }

        public bool? Superscript { get => internalSuperscript; set => internalSuperscript = value; }

        public bool? Subscript { get => internalSubscript; set => internalSubscript = value; }

        public float? HorizontalScaling { get => internalHorizontalScaling; set => internalHorizontalScaling = value; }

        public float? LineSpacing { get => internalLineSpacing; set => internalLineSpacing = value; }

        public float? CharacterSpacing { get => internalCharacterSpacing; set => internalCharacterSpacing = value; }

        public float? WordSpacing { get => internalWordSpacing; set => internalWordSpacing = value; }

        /// <summary>
        /// MarginInfo still takes part in MergeDefaults, but ToTextState does not copy it.
        /// </summary>
        [Obsolete("Use IAdjustPosition.AdjustPosition(PositionSettings positionSettings) method to set position settings")]
        public MarginInfo MarginInfo { get => internalMarginInfo; set => internalMarginInfo = value; }

        /// <summary>
        /// The alignment, kerning, ligature, hyphenation and justification settings have no public
        /// properties. Only code in the same assembly reads or changes them through these method
        /// pairs, and MergeDefaults treats them the same way as the properties.
        /// </summary>
        internal HorizontalAlignment? GetHorizontalAlignment() => internalHorizontalAlignment;

        internal void SetHorizontalAlignment(HorizontalAlignment? value) => this.internalHorizontalAlignment = value;

        internal VerticalAlignment? GetVerticalAlignment() => internalVerticalAlignment;

        internal void SetVerticalAlignment(VerticalAlignment? value) => internalVerticalAlignment = value;

        internal bool? GetKerning() => internalKerning;

        internal void SetKerning(bool? value) => internalKerning = value;

        internal bool? GetLigatures() => internalLigatures;

        internal void SetLigatures(bool? value) => internalLigatures = value;

        internal bool? GetHyphenation() => internalHyphenation;

        internal void SetHyphenation(bool? value) => internalHyphenation = value;

        internal bool? GetJustified() => internalJustified;

        internal void SetJustified(bool? value) => internalJustified = value;

        /// <summary>
        /// Fills unset fields from the defaults StructureTextStateFactory returns for the P type.
        /// Any value set before this call is kept, and values set after it overwrite the defaults.
        /// </summary>
        internal void ApplyParagraphDefaults()
        {
            TextState textState = new TextState();
            MergeDefaults(StructureTextStateFactory.FromType(StructureTypeStandard.P));
        }

        /// <summary>
        /// Copies each field from other only when the same field here is unset, so explicit values
        /// win, and over repeated calls the first source that sets a field wins. For example,
        /// FontSize null here and 12 in other gives 12, while FontSize 10 here stays 10 whatever
        /// other holds. If both are null, the field stays null. A null other throws
        /// NullReferenceException as soon as any field here is unset.
        /// </summary>
        internal void MergeDefaults(StructureTextState other)
        {
            if (internalFont == null)
                internalFont = other.Font;
            if (!internalFontSize.HasValue)
                internalFontSize = other.FontSize;
            if (!internalFontStyle.HasValue)
                internalFontStyle = other.FontStyle;
            if (internalForegroundColor == null)
                internalForegroundColor = other.ForegroundColor;
            if (internalBackgroundColor == null)
                internalBackgroundColor = other.BackgroundColor;
            if (!internalUnderline.HasValue)
                internalUnderline = other.Underline;
            if (!internalStrikeOut.HasValue)
                internalStrikeOut = other.StrikeOut;
            if (!internalSuperscript.HasValue)
                internalSuperscript = other.Superscript;
            if (!internalSubscript.HasValue)
                internalSubscript = other.Subscript;
            if (!internalHorizontalScaling.HasValue)
                internalHorizontalScaling = other.HorizontalScaling;
            if (!internalLineSpacing.HasValue)
                internalLineSpacing = other.LineSpacing;
            if (!internalCharacterSpacing.HasValue)
                internalCharacterSpacing = other.CharacterSpacing;
            if (!internalWordSpacing.HasValue)
                internalWordSpacing = other.WordSpacing;
            if (internalMarginInfo == null)
                internalMarginInfo = other.MarginInfo;
            if (!GetHorizontalAlignment().HasValue)
                SetHorizontalAlignment(other.GetHorizontalAlignment());
            if (!GetVerticalAlignment().HasValue)
                SetVerticalAlignment(other.GetVerticalAlignment());
            if (!GetKerning().HasValue)
                SetKerning(other.GetKerning());
            if (!GetLigatures().HasValue)
                SetLigatures(other.GetLigatures());
            if (!GetHyphenation().HasValue)
                SetHyphenation(other.GetHyphenation());
            // The early return works like the checks above: Justified is copied only when it is
            // not already set.
            if (GetJustified().HasValue)
                return;
            SetJustified(other.GetJustified());
        }

        /// <summary>
        /// Starts from a fresh TextState and overwrites only the properties set here, so unset ones
        /// keep what TextState has on creation. Margin, alignment, kerning, ligature, hyphenation
        /// and justification values are not passed on.
        /// </summary>
        internal TextState ToTextState()
        {
            var value = new TextState();
            if (internalFont != null)
                value.Font = internalFont;
            if (internalFontSize.HasValue)
                value.FontSize = internalFontSize.Value;
            if (internalFontStyle.HasValue)
                value.FontStyle = internalFontStyle.Value;
            if (internalForegroundColor != null)
                value.ForegroundColor = internalForegroundColor;
            if (internalBackgroundColor != null)
                value.BackgroundColor = internalBackgroundColor;
            // Nullable booleans copy false as well as true, so an explicit false is still written
            // and only an unset value is skipped.
            if (internalUnderline.HasValue)
                value.Underline = internalUnderline.Value;
            if (internalStrikeOut.HasValue)
                value.StrikeOut = internalStrikeOut.Value;
            if (internalSuperscript.HasValue)
                value.Superscript = internalSuperscript.Value;
            if (internalSubscript.HasValue)
                value.Subscript = internalSubscript.Value;
            // Float settings are copied as given, with no range check. A value of 0 counts as set
            // and is written.
            if (internalHorizontalScaling.HasValue)
                value.HorizontalScaling = internalHorizontalScaling.Value;
            if (internalLineSpacing.HasValue)
                value.LineSpacing = internalLineSpacing.Value;
            if (internalCharacterSpacing.HasValue)
                value.CharacterSpacing = internalCharacterSpacing.Value;
            if (internalWordSpacing.HasValue)
                value.WordSpacing = internalWordSpacing.Value;
            return value;
        }
    }
}
