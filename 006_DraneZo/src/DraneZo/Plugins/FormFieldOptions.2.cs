using System;

using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.Plugins
{
    /// <summary>
    /// Represents the options that describes the details of the form field to be added to a form.
    /// </summary>
    public abstract class FormFieldOptions
	{
        /// <summary>
        /// Gets and sets an option which allows to update an annotation appearance in the resultant PDF.
        /// </summary>
        public bool? UpdateAppearanceOnConvert { get; set; }

        /// <summary>
        /// Allows to subset the font used in the original PDF form field annotation.
        /// </summary>
        public bool? UseFontSubset { get; set; }

        #region Fields

        /// <summary>
        /// Gets and sets an option that specifies a set of flags specifying various characteristics of the annotation..
        /// </summary>
        public AnnotationFlags? Flags { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies alternate name (the short description) of the form field.
        /// </summary>
        public string Contents { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the partial field name. 
        /// </summary>
        /// <remarks>
        /// The fully qualified field name is a sequence of one or more period-delimited parts ordered hierarchically
        /// from the document root to the terminal field using the dot character (.) as a separator.
        /// The fully qualified field name of any field in the hierarchy must be unique.
        /// </remarks>
        public string Name { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the color of the form field annotation.
        /// </summary>
        public Color Color { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the horizontal alignment of the form field.
        /// </summary>
        public HorizontalAlignment? TextHorizontalAlignment { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the highlighting mode of the form field.
        /// </summary>
        public HighlightingMode? Highlighting;

        /// <summary>
        /// Gets and sets an option that specifies the default appearance of the form field.
        /// </summary>
        public DefaultAppearance DefaultAppearance { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the read-only form field property.
        /// </summary>
        public bool? ReadOnly { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the required form field property.
        /// </summary>
        public bool? Required { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the exportable form field property.
        /// </summary>
        public bool? Exportable { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the partial field name. 
        /// </summary>
        /// <remarks>
        /// The fully qualified field name is a sequence of one or more period-delimited parts ordered hierarchically
        /// from the document root to the terminal field using the dot character (.) as a separator.
        /// </remarks>
        public string PartialName { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the alternative field name.
        /// </summary>
        public string AlternateName { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the mapping field name.
        /// </summary>
        public string MappingName { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the value of the form field.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies whether current field is shared accross multiple fields.
        /// </summary>
        public bool? IsSharedField { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies whether to fit the text of field into FormField.
        /// </summary>
        public bool? FitIntoRectangle { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the maximum font size.
        /// </summary>
        public double? MaxFontSize { get; set; }

        /// <summary>
        /// Gets and sets an option that specifies the minimum font size.
        /// </summary>
        public double? MinFontSize { get; set; }

        #endregion

        /// <summary>
        /// Copies onto the target field only the options that were set. A null option leaves that
        /// property of the field as it is, so one options object can change a few properties
        /// without touching the rest.
        /// </summary>
        internal virtual void ApplyToField(Field targetField)
        {
            // These two are assigned on the Annotation type, not on targetField. They stay in
            // effect for every annotation handled later in the process, not just this field.
            if (this.UpdateAppearanceOnConvert != null)
            {
                Annotation.UpdateAppearanceOnConvert = (bool)this.UpdateAppearanceOnConvert;
            }
            if (this.UseFontSubset != null)
            {
                Annotation.UseFontSubset = (bool)this.UseFontSubset;
            }

            if (this.Flags != null)
            {
                targetField.Flags = this.Flags.Value;
            }
            if (this.Contents != null)
            {
                targetField.Contents = this.Contents;
            }
            // Name is assigned before PartialName, so when both are given, the PartialName
            // assignment is the last one made.
            if (this.Name != null)
            {
                targetField.Name = this.Name;
            }
            // Color has no nullable wrapper because it is a reference type, so null plays the same
            // "not set" role as for the nullable options.
            if (this.Color != null)
            {
                targetField.Color = this.Color;
            }
            if (this.TextHorizontalAlignment != null)
            {
                // Each cast unwraps a nullable that the check above has already found non-null, so
                // the casts cannot throw.
                targetField.TextHorizontalAlignment = (HorizontalAlignment)this.TextHorizontalAlignment;
            }
            if (this.Highlighting != null)
            {
                targetField.Highlighting = (HighlightingMode)this.Highlighting;
            }
            if (this.DefaultAppearance != null)
            {
                targetField.DefaultAppearance = this.DefaultAppearance;
            }
            if (this.ReadOnly != null)
            {
                targetField.ReadOnly = (bool)this.ReadOnly;
            }
            if (this.Required != null)
            {
                targetField.Required = (bool)this.Required;
            }
            if (this.Exportable != null)
            {
                targetField.Exportable = (bool)this.Exportable;
            }
            if (this.PartialName != null)
            {
                targetField.PartialName = this.PartialName;
            }
            if (this.AlternateName != null)
            {
                targetField.AlternateName = this.AlternateName;
            }
            if (this.MappingName != null)
            {
                targetField.MappingName = this.MappingName;
            }
            if (this.Value != null)
            {
                targetField.Value = this.Value;
            }
            if (this.IsSharedField != null)
            {
                targetField.IsSharedField = (bool)this.IsSharedField;
            }
            // FitIntoRectangle, MaxFontSize and MinFontSize are set on the Field type, not on
            // targetField. They persist for later fields and documents in the same process.
            if (this.FitIntoRectangle != null)
            {
                Field.FitIntoRectangle = (bool)this.FitIntoRectangle;
            }
            if (this.MaxFontSize != null)
            {
                Field.MaxFontSize = (double)this.MaxFontSize;
            }
            if (this.MinFontSize != null)
            {
                Field.MinFontSize = (double)this.MinFontSize;
            }
        }
    }
}
