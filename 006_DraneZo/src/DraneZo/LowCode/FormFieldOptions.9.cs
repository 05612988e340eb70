namespace DraneZo.LowCode
{
    using DraneZo.Annotations;
    using DraneZo.Forms;

    /// <summary>
    /// Represents options that are required to create and add form field to document using <see cref="FormEditor"/>.
    /// </summary>
    public abstract class FormFieldOptions
    {
        /// <summary>
        /// Specifies whether the converted annotation should be updated in accordance with tha original annotation or not.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if the appearance is updated; otherwise, <see langword="false" />.
        /// </value>
        public bool? UpdateAppearanceOnConvert { get; set; }

        /// <summary>
        /// Specifies whether fonts are embedded in full size into PDF Annotation appearance stream or just used glyph shapes(defined by Subset).
        /// </summary>
        /// <value>
        /// Non full size font is used by default.
        /// </value>
        public bool? UseFontSubset { get; set; }

        /// <summary>
        /// Gets or sets property, which contains field flags.
        /// </summary>
        public AnnotationFlags? Flags { get; set; }

        /// <summary>
        /// Gets or sets the field contents.
        /// </summary>
        /// <value>
        /// The contents.
        /// </value>
        public string Contents { get; set; }

        /// <summary>
        /// Gets or sets the name of the field.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the color.
        /// </summary>
        /// <value>
        /// The color.
        /// </value>
        public Color Color { get; set; }

        /// <summary>
        /// Gets or sets the horizontal text alignment.
        /// </summary>
        /// <value>
        /// The text horizontal alignment.
        /// </value>
        public HorizontalAlignment? TextHorizontalAlignment { get; set; }

        /// <summary>
        ///  Gets or sets the highlighting mode when button is pressed.
        /// </summary>
        public HighlightingMode? Highlighting;

        /// <summary>
        /// Gets or sets the default appearance(font, font size and text color).
        /// </summary>
        /// <value>
        /// The DA string in format: "ColorSpaceOperator ColorValues <![CDATA[<font><size>]]> Tf"
        /// </value>
        public DefaultAppearance DefaultAppearance { get; set; }

        /// <summary>
        /// Gets or sets value, indicating whether field is read-only field.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if this instance is read only; otherwise, <see langword="false" />.
        /// </value>
        public bool? ReadOnly { get; set; }

        /// <summary>
        /// Gets or sets value, that indicates whether field should have values or not.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if this instance is required; otherwise, <see langword="false" />.
        /// </value>
        public bool? Required { get; set; }

        /// <summary>
        /// Determines whether field should be exported or not.
        /// </summary>
        /// <value>
        /// <see langword="true" /> if this instance is exportable; otherwise, <see langword="false" />.
        /// </value>
        public bool? Exportable { get; set; }

        /// <summary>
        /// Gets or sets the partial name of the field.
        /// </summary>
        public string PartialName { get; set; }

        /// <summary>
        /// Gets or sets the alternate name of the field.
        /// </summary>
        /// <value>
        /// The alternate name.
        /// </value>
        public string AlternateName { get; set; }

        /// <summary>
        /// Gets or sets the name of the mapping.
        /// </summary>
        public string MappingName { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// Specify, whether field is "shared" form field.
        /// </summary>
        public bool? IsSharedField { get; set; }

        /// <summary>
        /// Specify, whether field value should be fit into the annotation bounding box or not.
        /// </summary>
        public bool? FitIntoRectangle { get; set; }

        /// <summary>
        /// Property specifies the maximum font size that is used during the formatting of the field, when <see cref="FitIntoRectangle"/> is true.
        /// </summary>
        public double? MaxFontSize { get; set; }

        /// <summary>
        /// Property specifies the minimum font size that is used during the formatting of the field, when <see cref="FitIntoRectangle"/> is true.
        /// </summary>
        public double? MinFontSize { get; set; }

        /// <summary>
        /// Each option is applied only when set. A null value leaves the field's property as it is,
        /// while an empty string is not null and is written.
        /// </summary>
        internal virtual void ApplyOptions(Field field)
        {
            // These two go to static Annotation settings rather than to this field. A value set
            // here remains for every annotation handled afterwards, in any document.
            if (UpdateAppearanceOnConvert.HasValue)
                Annotation.UpdateAppearanceOnConvert = UpdateAppearanceOnConvert.Value;

            if (UseFontSubset.HasValue)
                Annotation.UseFontSubset = UseFontSubset.Value;

            // Assigns the whole flag set, replacing the field's flags rather than adding to them.
            if (Flags.HasValue)
                field.Flags = Flags.Value;

            if (Contents != null)
                field.Contents = Contents;

            // Name is applied before PartialName. When both are given, the PartialName assignment
            // runs last.
            if (Name != null)
                field.Name = Name;

            if (Color != null)
                field.Color = Color;

            if (TextHorizontalAlignment.HasValue)
                field.TextHorizontalAlignment = TextHorizontalAlignment.Value;

            // Highlighting is a public field, not a property, but it follows the same
            // only-when-set rule.
            if (Highlighting.HasValue)
                field.Highlighting = Highlighting.Value;

            if (DefaultAppearance != null)
                field.DefaultAppearance = DefaultAppearance;

            if (ReadOnly.HasValue)
                field.ReadOnly = ReadOnly.Value;

            if (Required.HasValue)
                field.Required = Required.Value;

            if (Exportable.HasValue)
                field.Exportable = Exportable.Value;

            if (PartialName != null)
                field.PartialName = PartialName;

            if (AlternateName != null)
                field.AlternateName = AlternateName;

            if (MappingName != null)
                field.MappingName = MappingName;

            // Value is written after the read-only, required and naming options have been applied.
            if (Value != null)
                field.Value = Value;

            if (IsSharedField.HasValue)
                field.IsSharedField = IsSharedField.Value;

            // These three are set on the Field type, not on the given field, so the values stay in
            // effect for later fields too.
            if (FitIntoRectangle.HasValue)
                Field.FitIntoRectangle = FitIntoRectangle.Value;

            if (MaxFontSize.HasValue)
                Field.MaxFontSize = MaxFontSize.Value;

            if (MinFontSize.HasValue)
                Field.MinFontSize = MinFontSize.Value;
        }
    }
}
