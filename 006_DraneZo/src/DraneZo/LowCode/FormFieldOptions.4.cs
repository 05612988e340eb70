/*
 * Holds the settings shared by all field kinds, each nullable so that null means leave unchanged.
 * ApplyOptions copies every value that is set onto a field, and it is virtual so more specific
 * option types can extend it. Five of the settings are written to static members of Annotation or
 * Field, not to the given field. They therefore stay in effect after the call, beyond that field.
 */
using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode
{
    public abstract class FormFieldOptions
    {
        #region Methods

        /// <summary>
        /// Each setting is applied only when it is non-null, so an options object with nothing set
        /// changes neither the field nor the static settings.
        /// </summary>
        internal virtual void ApplyOptions(Field field)
        {
            if (UpdateAppearanceOnConvert.HasValue)
            {
                // Static setting on Annotation, not on this field, which stays in effect after
                // this call returns.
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
            // String and reference settings use only a null check, so an empty string is non-null
            // and is written to the field.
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
            if (FitIntoRectangle.HasValue)
            {
                // These three fitting and font size settings are static on Field, so values set
                // here also hold for fields handled later.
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
        #endregion

        #region Properties

        /// <summary>
        /// Every setting starts as null, meaning ApplyOptions leaves that aspect untouched.
        /// </summary>
        public bool? UpdateAppearanceOnConvert { get; set; } = null;
        public bool? UseFontSubset { get; set; } = null;
        public AnnotationFlags? Flags {get;set;} = null;
        public string? Contents {get;set;} = null;
        public string? Name { get; set; } = null;
        public Color? Color { get; set; } = null;
        public HorizontalAlignment? TextHorizontalAlignment { get; set; } = null;
        /// <summary>
        /// Highlighting is a public field rather than a property, but ApplyOptions applies it the
        /// same way as the others.
        /// </summary>
        public HighlightingMode? Highlighting = null;
        public DefaultAppearance? DefaultAppearance { get; set; } = null;
        public bool? ReadOnly { get; set; } = null;
        public bool? Required { get; set; } = null;
        public bool? Exportable { get; set; } = null;
        public string? PartialName { get; set; } = null;
        public string? AlternateName { get; set; } = null;
        public string? MappingName { get; set; } = null;
        public string? Value { get; set; } = null;
        public bool? IsSharedField { get; set; } = null;
        public bool? FitIntoRectangle { get; set; } = null;
        public double? MaxFontSize { get; set; } = null;
        public double? MinFontSize { get; set; } = null;
        #endregion
    }
}
