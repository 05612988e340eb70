/*
 * Holds optional settings for a form field and copies onto a Field only those that were given.
 * Every member is nullable, and null means the field's current value is left alone, so one options
 * object can change a few attributes and keep the rest. Subclasses extend ApplyTo by calling the
 * base version first and then applying their own settings.
 */
using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public abstract class FormFieldOptions
    {
        public bool? UpdateAppearanceOnConvert { get; set; }

        public bool? UseFontSubset { get; set; }

        public AnnotationFlags? Flags { get; set; }

        public string Contents { get; set; }

        public string Name { get; set; }

        public Color Color { get; set; }

        public HorizontalAlignment? TextHorizontalAlignment { get; set; }

        public HighlightingMode? Highlighting;

        public DefaultAppearance DefaultAppearance { get; set; }

        public bool? ReadOnly { get; set; }

        public bool? Required { get; set; }

        public bool? Exportable { get; set; }

        public string PartialName { get; set; }

        public string AlternateName { get; set; }

        public string MappingName { get; set; }

        public string Value { get; set; }

        public bool? IsSharedField { get; set; }

        public bool? FitIntoRectangle { get; set; }

        public double? MaxFontSize { get; set; }

        public double? MinFontSize { get; set; }

        /// <summary>
        /// Applies each option that has a value. For example, options with only ReadOnly = true and
        /// Name = "A" change just those two field attributes and nothing else.
        /// </summary>
        internal virtual void ApplyTo(Field field)
        {
            // UpdateAppearanceOnConvert and UseFontSubset are assigned on the Annotation type, not
            // on the field argument, so they are type-level settings rather than values stored on
            // this field.
            if (UpdateAppearanceOnConvert.HasValue)
            {
                Annotation.UpdateAppearanceOnConvert = UpdateAppearanceOnConvert.Value;
            }

            if (UseFontSubset.HasValue)
            {
                Annotation.UseFontSubset = UseFontSubset.Value;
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

            if (Color != null)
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
                field.Value = Value;
            }

            if (IsSharedField.HasValue)
            {
                field.IsSharedField = IsSharedField.Value;
            }

            // Like the annotation settings above, these three are written to the Field type, not
            // to the field argument, so they are not tied to this one field.
            if (FitIntoRectangle.HasValue)
            {
                Field.FitIntoRectangle = FitIntoRectangle.Value;
            }

            if (MaxFontSize.HasValue)
            {
                Field.MaxFontSize = MaxFontSize.Value;
            }

            if (MinFontSize.HasValue)
            {
                Field.MinFontSize = MinFontSize.Value;
            }
        }
    }
}
