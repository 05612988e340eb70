/*
 * Holds optional settings shared by field creation and field editing, and copies them onto a
 * field. Each nullable or reference member is applied only when it is not null, so null means the
 * current value is kept. ApplyToField is virtual; subclasses call it first and then apply their
 * own members.
 */
using DraneZo.Annotations;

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

        /// <summary>
        /// A public field rather than a property, but applied the same way as the rest.
        /// </summary>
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

        internal virtual void ApplyToField(Forms.Field field)
        {
            // These two write static settings on Annotation, not on this field, so they stay in
            // effect for every annotation handled afterwards until set again.
            if (this.UpdateAppearanceOnConvert != null)
                Annotation.UpdateAppearanceOnConvert = (bool)this.UpdateAppearanceOnConvert;

            if (this.UseFontSubset != null)
                Annotation.UseFontSubset = (bool)this.UseFontSubset;


            // From here each value is written to the passed field only; each cast follows a null
            // check on the same member.
            if (this.Flags != null)
                field.Flags = (AnnotationFlags)this.Flags;

            if (this.Contents != null)
                field.Contents = this.Contents;

            if (this.Name != null)
                field.Name = this.Name;

            if (this.Color != null)
                field.Color = this.Color;

            if (this.TextHorizontalAlignment != null)
                field.TextHorizontalAlignment = (HorizontalAlignment)this.TextHorizontalAlignment;

            if (this.Highlighting != null)
                field.Highlighting = (HighlightingMode)this.Highlighting;

            if (this.DefaultAppearance != null)
                field.DefaultAppearance = this.DefaultAppearance;

            if (this.ReadOnly != null)
                field.ReadOnly = (bool)this.ReadOnly;

            if (this.Required != null)
                field.Required = (bool)this.Required;

            if (this.Exportable != null)
                field.Exportable = (bool)this.Exportable;

            if (this.PartialName != null)
                field.PartialName = this.PartialName;

            if (this.AlternateName != null)
                field.AlternateName = this.AlternateName;

            if (this.MappingName != null)
                field.MappingName = this.MappingName;

            if (this.Value != null)
                field.Value = this.Value;

            if (this.IsSharedField != null)
                field.IsSharedField = (bool)this.IsSharedField;


            // These three also write static settings, on Forms.Field, and so change font fitting
            // for every field processed later, not just this one.
            if (this.FitIntoRectangle != null)
                Forms.Field.FitIntoRectangle = (bool)this.FitIntoRectangle;

            if (this.MaxFontSize != null)
                Forms.Field.MaxFontSize = (double)this.MaxFontSize;

            if (this.MinFontSize != null)
                Forms.Field.MinFontSize = (double)this.MinFontSize;
        }
    }
}
