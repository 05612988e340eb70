using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Specifies options for modifying a PDF form field's properties, including appearance, behavior, and metadata attributes.
    /// </summary>
    public abstract class FormFieldOptions
    {
        /// <summary>
        /// Gets or sets whether annotation appearance should be refreshed after field update.
        /// </summary>
        public bool? UpdateAppearanceOnConvert { get; set; }

        /// <summary>
        /// Gets or sets whether embedded fonts should be subset to reduce file size.
        /// </summary>
        public bool? UseFontSubset { get; set; }

        /// <summary>
        /// Gets or sets annotation flags controlling visibility and behavior.
        /// </summary>
        public AnnotationFlags? Flags { get; set; }

        /// <summary>
        /// Gets or sets text shown in tooltip or popup.
        /// </summary>
        public string? Contents { get; set; }

        /// <summary>
        /// Gets or sets the unique internal name of the annotation or field.
        /// </summary>
        public string? Name { get; set; }

        /// <summary>
        /// Gets or sets annotation border color.
        /// </summary>
        public Color? Color { get; set; }

        /// <summary>
        /// Gets or sets text alignment inside the field.
        /// </summary>
        public HorizontalAlignment? TextHorizontalAlignment { get; set; }

        /// <summary>
        /// The visual highlighting mode when field is pressed or clicked.
        /// </summary>
        public HighlightingMode? Highlighting;

        /// <summary>
        /// Gets or sets the default appearance specifying font, size, and color of the text.
        /// </summary>
        public DefaultAppearance? DefaultAppearance { get; set; }

        /// <summary>
        /// Gets or sets whether the field is read-only.
        /// </summary>
        public bool? ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets whether the field must be filled.
        /// </summary>
        public bool? Required { get; set; }

        /// <summary>
        /// Gets or sets whether the field data can be exported.
        /// </summary>
        public bool? Exportable { get; set; }

        /// <summary>
        /// Gets or sets a partial field name used by parent fields hierarchically.
        /// </summary>
        public string? PartialName { get; set; }

        /// <summary>
        /// Gets or sets an alternate descriptive name for field, used by accessibility tools.
        /// </summary>
        public string? AlternateName { get; set; }

        /// <summary>
        /// Gets or sets an optional name used during mapping when exporting or importing form data.
        /// </summary>
        public string? MappingName { get; set; }

        /// <summary>
        /// Gets or sets the default value of the field.
        /// </summary>
        public string? Value { get; set; }

        /// <summary>
        /// Gets or sets whether the field is shared with multiple annotations.
        /// </summary>
        public bool? IsSharedField { get; set; }

        /// <summary>
        /// Gets or sets whether the field text should be fitted into the field rectangle.
        /// </summary>
        public bool? FitIntoRectangle { get; set; }

        /// <summary>
        /// Gets or sets the maximum font size used for field text.
        /// </summary>
        public double? MaxFontSize { get; set; }

        /// <summary>
        /// Gets or sets the minimum font size used for field text.
        /// </summary>
        public double? MinFontSize { get; set; }

        /// <summary>
        /// Applies field options to forms field.
        /// </summary>
        /// <param name="field">PDF field interface.</param>
        internal virtual void ApplyTo(DraneZo.Forms.Field field)
        {
            // Every option is optional: a null value leaves the matching field setting unchanged,
            // so one instance can change a few properties and leave the rest alone.
            if (UpdateAppearanceOnConvert.HasValue)
            {
                // This assigns a static setting on Annotation, not one on this field, so it stays
                // in effect for every annotation processed after this call.
                DraneZo.Annotations.Annotation.UpdateAppearanceOnConvert = UpdateAppearanceOnConvert.Value;
            }

            if (UseFontSubset.HasValue)
            {
                // Also static on Annotation, so it affects later font handling for all
                // annotations, not only this field.
                DraneZo.Annotations.Annotation.UseFontSubset = UseFontSubset.Value;
            }

            if (Flags.HasValue)
            {
                field.Flags = Flags.Value;
            }

            if (Contents != null)
            {
                field.Contents = Contents;
            }

            if (Name != null)
            {
                field.Name = Name;
            }

            // Color is compared with its default, so an unset Color is skipped like the other
            // options.
            if (Color != default)
            {
                field.Color = Color;
            }

            if (TextHorizontalAlignment.HasValue)
            {
                field.TextHorizontalAlignment = TextHorizontalAlignment.Value;
            }

            if (Highlighting.HasValue)
            {
                field.Highlighting = Highlighting.Value;
            }

            if (DefaultAppearance != null)
            {
                field.DefaultAppearance = DefaultAppearance;
            }

            if (ReadOnly.HasValue)
            {
                field.ReadOnly = ReadOnly.Value;
            }

            if (Required.HasValue)
            {
                field.Required = Required.Value;
            }

            if (Exportable.HasValue)
            {
                field.Exportable = Exportable.Value;
            }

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

            if (Value != null)
            {
                // Value is written after ReadOnly, Required and the names have been applied, all
                // within the same call.
                field.Value = Value;
            }

            if (IsSharedField.HasValue)
            {
                field.IsSharedField = IsSharedField.Value;
            }

            if (FitIntoRectangle.HasValue)
            {
                // FitIntoRectangle, MaxFontSize and MinFontSize are static on Field, so each one
                // persists for all fields handled later in the process.
                DraneZo.Forms.Field.FitIntoRectangle = FitIntoRectangle.Value;
            }

            if (MaxFontSize.HasValue)
            {
                DraneZo.Forms.Field.MaxFontSize = MaxFontSize.Value;
            }

            if (MinFontSize.HasValue)
            {
                // MinFontSize and MaxFontSize are assigned independently, with no check against
                // each other.
                DraneZo.Forms.Field.MinFontSize = MinFontSize.Value;
            }
        }
    }
}
