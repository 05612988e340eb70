using DraneZo.Annotations;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Form field oprions abstract class.
    /// </summary>
    public abstract class FormFieldOptions
    {
        /// <summary>
        /// Information flag. Indicates of annotation should be updated whenever it has been converted to field.
        /// </summary>
        public bool? UpdateAppearanceOnConvert { get; set; }
        /// <summary>
        /// Information flag. Indicates of full set of font glyfs should be used for field or just a subset (only symbols present in text).
        /// </summary>
        public bool? UseFontSubset { get; set; }
        /// <summary>
        /// Annotation primitive field. Represents field's flags.
        /// </summary>
        public AnnotationFlags? Flags { get; set; }
        /// <summary>
        /// Annotation primitive field. Represents field's content.
        /// </summary>
        public string Contents { get; set; }
        /// <summary>
        /// Annotation primitive field. Represents field's name.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Annotation primitive field. Represents field's color.
        /// </summary>
        public Color Color { get; set; }
        /// <summary>
        /// Field's primitive field. Represents if text inside the field is compuled to horizontal or vertical alignment.
        /// </summary>
        public HorizontalAlignment? TextHorizontalAlignment { get; set; }
        /// <summary>
        /// Annotation primitive field. Represents field's highlighting.
        /// </summary>
        public HighlightingMode? Highlighting;
        /// <summary>
        /// Field's primitive field. Represents field's default visual appearance.
        /// </summary>
        public DefaultAppearance DefaultAppearance { get; set; }
        /// <summary>
        /// Flag. Indicates if field is readonly.
        /// </summary>
        public bool? ReadOnly { get; set; }
        /// <summary>
        /// Flag. Indicates if field is required to be filled by user.
        /// </summary>
        public bool? Required { get; set; }
        /// <summary>
        /// Flag. Indicates if field can be exported as a form in FDF.
        /// </summary>
        public bool? Exportable { get; set; }
        /// <summary>
        /// Field's primitive field. Represents field's name.
		/// The partial field name shall not contain a period. It could include [].
        /// </summary>
        public string PartialName { get; set; }
        /// <summary>
        /// Field's primitive field. Represents field's alternate name.
		/// The alternate field name is to be used instead of the partial field name in identifying the field in user interface.
        /// </summary>
        public string AlternateName { get; set; }
		/// <summary>
		/// Field's primitive field. Represents field's mapping name. Optional; PDF 1.3
		/// The mapping name shall be used by FDF import and export instead of the Partial Field name.
		/// </summary>
		public string MappingName { get; set; }
        /// <summary>
        /// Field's primitive field. Represents field's value.
        /// </summary>
        public string Value { get; set; }
        /// <summary>
        /// Flag. Indicates if this field can be precent at a few pages at the same time.
        /// </summary>
        public bool? IsSharedField { get; set; }
        /// <summary>
        /// Information flag. Indicates that size of text should be changed to fit field's rectangle.
        /// </summary>
        public bool? FitIntoRectangle { get; set; }
        /// <summary>
        /// Information field. Represents maximum available size of text in field.
        /// </summary>
        public double? MaxFontSize { get; set; }
        /// <summary>
        /// Information field. Represents minimum available size of text in field.
        /// </summary>
        public double? MinFontSize { get; set; }

        /// <summary>
        /// Copies each member that is not null onto the field. Null means the field's current value
        /// is left as it is, so these options cannot clear a setting to null.
        /// </summary>
        internal virtual void ApplyTo(Forms.Field field)
        {
            // This and UseFontSubset are assigned on the Annotation type itself, not on this
            // field. They affect every annotation handled afterwards and stay set after this call
            // returns.
            if (UpdateAppearanceOnConvert != null)
            {
                Annotation.UpdateAppearanceOnConvert = (bool)UpdateAppearanceOnConvert;
            }

            if (UseFontSubset != null)
            {
                Annotation.UseFontSubset = (bool)UseFontSubset;
            }

            // The whole flag set is replaced rather than merged with the field's existing flags.
            if (Flags != null)
            {
                field.Flags = (AnnotationFlags)Flags;
            }

            if (Contents != null)
            {
                field.Contents = Contents;
            }

            if (Name != null)
            {
                field.Name = Name;
            }

            if (Color != null)
            {
                field.Color = Color;
            }

            if (TextHorizontalAlignment != null)
            {
                field.TextHorizontalAlignment = (HorizontalAlignment)TextHorizontalAlignment;
            }

            if (Highlighting != null)
            {
                field.Highlighting = (HighlightingMode)Highlighting;
            }

            if (DefaultAppearance != null)
            {
                field.DefaultAppearance = DefaultAppearance;
            }

            if (ReadOnly != null)
            {
                field.ReadOnly = (bool)ReadOnly;
            }

            if (Required != null)
            {
                field.Required = (bool)Required;
            }

            if (Exportable != null)
            {
                field.Exportable = (bool)Exportable;
            }

            // The partial name is passed on without any check for a period.
            if (PartialName != null)
            {
                field.PartialName = PartialName;
            }

            if (AlternateName != null)
            {
                field.AlternateName = AlternateName;
            }

            if (MappingName != null)
            {
                field.MappingName = MappingName;
            }

            // The value is written after the naming and flag settings above.
            if (Value != null)
            {
                field.Value = Value;
            }

            if (IsSharedField != null)
            {
                field.IsSharedField = (bool)IsSharedField;
            }

            // This and the two font size bounds are set on the Field type, not on this field. They
            // stay set after the call, and the last options applied win.
            if (FitIntoRectangle != null)
            {
                Forms.Field.FitIntoRectangle = (bool)FitIntoRectangle;
            }

            if (MaxFontSize != null)
            {
                Forms.Field.MaxFontSize = (double)MaxFontSize;
            }

            // Each font size bound is set on its own, and nothing here compares the minimum with
            // the maximum.
            if (MinFontSize != null)
            {
                Forms.Field.MinFontSize = (double)MinFontSize;
            }
        }
    }
}
