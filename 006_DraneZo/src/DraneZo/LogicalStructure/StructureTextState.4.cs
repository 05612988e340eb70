/*
 * Holds optional text formatting for a structure element, where null in any field means the value
 * is not set. MergeFrom fills only the unset values from another state, so values already present
 * always win. ApplyDefaults uses it to fill gaps from the paragraph state that
 * StructureTextFactory builds for StructureTypeStandard.P. ToTextState then copies the set font,
 * color, decoration and spacing values into a new Text.TextState. Alignment and the four numbered
 * flags have no public properties and are reached only through internal get and set methods.
 */
using System;
using DraneZo.Text;

namespace DraneZo.LogicalStructure
{
    /// <summary>
    /// Abstraction for parameters of structure text.
    /// </summary>
    public class StructureTextState
    {
        /// <summary>
        /// Every field is nullable and starts as null. MergeFrom uses this to tell which values to
        /// take from another state, and ToTextState uses it to tell which values to copy. Font and
        /// Color are reference types, so null is their unset marker.
        /// </summary>
        private Font font = null;
        private float? fontSize = null;
        private FontStyles? fontStyle = null;
        private Color foregroundColor = null;
        private Color backgroundColor = null;
        private bool? underline = null;
        private bool? strikeOut = null;
        private bool? superscript = null;
        private bool? subscript = null;
        private float? horizontalScaling = null;
        private float? lineSpacing = null;
        private float? characterSpacing = null;
        private float? wordSpacing = null;
        /// <summary>
        /// The margin, the alignments and the four flags below take part in MergeFrom, but
        /// ToTextState does not copy them.
        /// </summary>
        private MarginInfo marginInfo = null;
        private HorizontalAlignment? horizontalAlignment = null;
        private VerticalAlignment? verticalAlignment = null;
        private bool? invertMargins = null;
        private bool? collapseMargins = null;
        private bool? wrapText = null;
        private bool? shrinkToFit = null;

        /// <summary>
        /// The constructor is internal, so instances are created only inside this assembly. It
        /// leaves every value unset, so a new instance takes everything from the first state it is
        /// merged with.
        /// </summary>
        internal StructureTextState()
        {
            this.SetHorizontalAlignment(null);
            this.SetVerticalAlignment(null);
            this.SetFirstFlag(null);
            this.SetSecondFlag(null);
            this.SetThirdFlag(null);
            this.SetFourthFlag(null);
        }

        public Font Font
        {
            get { return this.font; }
            set { this.font = value; }
        }

        public float? FontSize
        {
            get { return this.fontSize; }
            set { this.fontSize = value; }
        }

        public FontStyles? FontStyle
        {
            get { return this.fontStyle; }
            set { this.fontStyle = value; }
        }

        public Color ForegroundColor
        {
            get { return this.foregroundColor; }
            set { this.foregroundColor = value; }
        }

        public Color BackgroundColor
        {
            get { return this.backgroundColor; }
            set { this.backgroundColor = value; }
        }

        public bool? Underline
        {
            get { return this.underline; }
            set { this.underline = value; }
        }

        public bool? StrikeOut
        {
            get { return this.strikeOut; }
            set { this.strikeOut = value; }
        }

        public bool? Superscript
        {
            get { return this.superscript; }
            set { this.superscript = value; }
        }

        public bool? Subscript
        {
            get { return this.subscript; }
            set { this.subscript = value; }
        }

        public float? HorizontalScaling
        {
            get { return this.horizontalScaling; }
            set { this.horizontalScaling = value; }
        }

        public float? LineSpacing
        {
            get { return this.lineSpacing; }
            set { this.lineSpacing = value; }
        }

        public float? CharacterSpacing
        {
            get { return this.characterSpacing; }
            set { this.characterSpacing = value; }
        }

        public float? WordSpacing
        {
            get { return this.wordSpacing; }
            set { this.wordSpacing = value; }
        }

        /// <summary>
        /// The attribute marks this property obsolete for callers, but MergeFrom in this class
        /// still reads and writes it.
        /// </summary>
        [Obsolete("Use IAdjustPosition.AdjustPosition(PositionSettings positionSettings) method to set position settings")]
        public MarginInfo MarginInfo
        {
            get { return this.marginInfo; }
            set { this.marginInfo = value; }
        }

        /// <summary>
        /// Alignment is exposed only through these internal methods and not through a public
        /// property.
        /// </summary>
        internal HorizontalAlignment? GetHorizontalAlignment()
        {
            return this.horizontalAlignment;
        }

        internal void SetHorizontalAlignment(HorizontalAlignment? value)
        {
            this.horizontalAlignment = value;
        }

        internal VerticalAlignment? GetVerticalAlignment()
        {
            return this.verticalAlignment;
        }

        internal void SetVerticalAlignment(VerticalAlignment? value)
        {
            this.verticalAlignment = value;
        }

        /// <summary>
        /// The four numbered flag accessors map in order onto invertMargins, collapseMargins,
        /// wrapText and shrinkToFit.
        /// </summary>
        internal bool? GetFirstFlag()
        {
            return this.invertMargins;
        }

        internal void SetFirstFlag(bool? value)
        {
            this.invertMargins = value;
        }

        internal bool? GetSecondFlag()
        {
            return this.collapseMargins;
        }

        internal void SetSecondFlag(bool? value)
        {
            this.collapseMargins = value;
        }

        internal bool? GetThirdFlag()
        {
            return this.wrapText;
        }

        internal void SetThirdFlag(bool? value)
        {
            this.wrapText = value;
        }

        internal bool? GetFourthFlag()
        {
            return this.shrinkToFit;
        }

        internal void SetFourthFlag(bool? value)
        {
            this.shrinkToFit = value;
        }

        /// <summary>
        /// Fills every still-unset value from the paragraph defaults, and values that are already
        /// set are kept. A value that the paragraph state also leaves null stays null, so calling
        /// this again changes nothing.
        /// </summary>
        internal void ApplyDefaults()
        {
            Text.TextState defaultTextState = new Text.TextState();

            // The factory builds a fresh state for the P type, which serves here only as the
            // source of fallback values.
            StructureTextState defaultStructureTextState = StructureTextFactory.ToStructureTextState(StructureTypeStandard.P);

            this.MergeFrom(defaultStructureTextState);
        }

        /// <summary>
        /// Copies a value from structureTextState only where this instance holds null. Example: if
        /// this FontSize is 12 and the other is 10, it stays 12; if this Underline is null and the
        /// other is true, it becomes true. The argument must not be null, because its Font is read
        /// on the first step.
        /// </summary>
        internal void MergeFrom(StructureTextState structureTextState)
        {
            // Font, both colors and MarginInfo are reference types and are assigned directly, so
            // after the merge both states point at the same objects.
            if (this.Font == null)
            {
                this.Font = structureTextState.Font;
            }
            if (this.FontSize == null)
            {
                this.FontSize = structureTextState.FontSize;
            }
            if (this.FontStyle == null)
            {
                this.FontStyle = structureTextState.FontStyle;
            }
            if (this.ForegroundColor == null)
            {
                this.ForegroundColor = structureTextState.ForegroundColor;
            }
            if (this.BackgroundColor == null)
            {
                this.BackgroundColor = structureTextState.BackgroundColor;
            }
            if (this.Underline == null)
            {
                this.Underline = structureTextState.Underline;
            }
            if (this.StrikeOut == null)
            {
                this.StrikeOut = structureTextState.StrikeOut;
            }
            if (this.Superscript == null)
            {
                this.Superscript = structureTextState.Superscript;
            }
            if (this.Subscript == null)
            {
                this.Subscript = structureTextState.Subscript;
            }
            if (this.HorizontalScaling == null)
            {
                this.HorizontalScaling = structureTextState.HorizontalScaling;
            }
            if (this.LineSpacing == null)
            {
                this.LineSpacing = structureTextState.LineSpacing;
            }
            if (this.CharacterSpacing == null)
            {
                this.CharacterSpacing = structureTextState.CharacterSpacing;
            }
            if (this.WordSpacing == null)
            {
                this.WordSpacing = structureTextState.WordSpacing;
            }
            if (this.MarginInfo == null)
            {
                this.MarginInfo = structureTextState.MarginInfo;
            }
            // Alignments and flags are merged through their internal accessors with the same rule:
            // take the other value only when this one is null.
            if (this.GetHorizontalAlignment() == null)
            {
                this.SetHorizontalAlignment(structureTextState.GetHorizontalAlignment());
            }
            if (this.GetVerticalAlignment() == null)
            {
                this.SetVerticalAlignment(structureTextState.GetVerticalAlignment());
            }
            if (this.GetFirstFlag() == null)
            {
                this.SetFirstFlag(structureTextState.GetFirstFlag());
            }
            if (this.GetSecondFlag() == null)
            {
                this.SetSecondFlag(structureTextState.GetSecondFlag());
            }
            if (this.GetThirdFlag() == null)
            {
                this.SetThirdFlag(structureTextState.GetThirdFlag());
            }
            if (this.GetFourthFlag() == null)
            {
                this.SetFourthFlag(structureTextState.GetFourthFlag());
            }
        }

        /// <summary>
        /// Builds a new TextState and overwrites only the properties that are set here. Any value
        /// left null keeps whatever a newly constructed TextState holds.
        /// </summary>
        internal Text.TextState ToTextState()
        {
            Text.TextState textState = new Text.TextState();

            if (this.Font != null)
            {
                textState.Font = this.Font;
            }
            // Each nullable is unwrapped with .Value only after the null check, so .Value is never
            // read on an empty nullable. Example: FontSize 14 becomes 14f on the result, while a
            // null FontSize leaves the result's own font size unchanged.
            if (this.FontSize != null)
            {
                textState.FontSize = this.FontSize.Value;
            }
            if (this.FontStyle != null)
            {
                textState.FontStyle = this.FontStyle.Value;
            }
            if (this.ForegroundColor != null)
            {
                textState.ForegroundColor = this.ForegroundColor;
            }
            if (this.BackgroundColor != null)
            {
                textState.BackgroundColor = this.BackgroundColor;
            }
            if (this.Underline != null)
            {
                textState.Underline = this.Underline.Value;
            }
            if (this.StrikeOut != null)
            {
                textState.StrikeOut = this.StrikeOut.Value;
            }
            if (this.Superscript != null)
            {
                textState.Superscript = this.Superscript.Value;
            }
            if (this.Subscript != null)
            {
                textState.Subscript = this.Subscript.Value;
            }
            if (this.HorizontalScaling != null)
            {
                textState.HorizontalScaling = this.HorizontalScaling.Value;
            }
            if (this.LineSpacing != null)
            {
                textState.LineSpacing = this.LineSpacing.Value;
            }
            if (this.CharacterSpacing != null)
            {
                textState.CharacterSpacing = this.CharacterSpacing.Value;
            }
            if (this.WordSpacing != null)
            {
                textState.WordSpacing = this.WordSpacing.Value;
            }
            // MarginInfo, the alignments and the four flags are not part of the returned
            // TextState, so callers that need them must read them from this object.
            return textState;
        }
    }
}
