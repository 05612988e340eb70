namespace DraneZo.LowCode
{
    using DraneZo.Annotations;
    using DraneZo.Forms;

    /// <summary>
    /// Defines base form field options.
    /// </summary>
    public abstract class FormFieldOptions
    {
        /// <summary>
        /// Every option starts as null, and null means "leave the field as it is", because
        /// ApplyToField copies only non-null values.
        /// </summary>
        private bool? updateAppearanceOnConvert;
        private bool? useFontSubset;
        private AnnotationFlags? flags;
        private string? contents = null;
        private string? name = null;
        /// <summary>
        /// Color is a reference type, so null plays the same "not given" role as the nullable
        /// values here.
        /// </summary>
        private Color color = null;
        private HorizontalAlignment? horizontalAlignment = null;
        private DefaultAppearance? defaultAppearance = null;
        private bool? readOnly = null;
        private bool? required = null;
        private bool? exportable = null;
        private string? partialName = null;
        private string? alternateName = null;
        private string? mappingName = null;
        private string? value = null;
        private bool? isShared = null;
        private bool? fitIntoRectangle = null;
        private double? maxFontSize = null;
        private double? minFontSize = null;

        /// <summary>
        /// Gets and sets a value which specifies whether the widget annotation appearance streams should be updated after the conversion.
        /// </summary>
        public bool? UpdateAppearanceOnConvert
        {
            get => updateAppearanceOnConvert;
            set => updateAppearanceOnConvert = value;
        }

        /// <summary>
        /// Gets and sets a value which specifies whether the only used characters in input should be saved from the font.
        /// </summary>
        public bool? UseFontSubset
        {
            get => useFontSubset;
            set => useFontSubset = value;
        }

        /// <summary>
        /// Annotation flags.
        /// </summary>
        public AnnotationFlags? Flags
        {
            get => flags;
            set => flags = value;
        }

        /// <summary>
        /// Specifies a text string to be used in place of the actual text.
        /// </summary>
        public string? Contents
        {
            get => contents;
            set => contents = value;
        }

        /// <summary>
        /// Fully qualified field name.
        /// </summary>
        public string? Name
        {
            get => name;
            set => name = value;
        }

        /// <summary>
        /// Gets or sets an object which describes the border color at bounds of the widget annotation's bounding rectangle.
        /// </summary>
        public Color Color
        {
            get => color;
            set => color = value;
        }

        /// <summary>
        /// Gets or sets an Horizontal Alignment.
        /// </summary>
        public HorizontalAlignment? TextHorizontalAlignment
        {
            get => horizontalAlignment;
            set => horizontalAlignment = value;
        }

        /// <summary>
        /// Gets and sets a highlighting mode of field.
        /// </summary>
        public HighlightingMode? Highlighting;

        /// <summary>
        /// Gets or sets the default appearance of the field.
        /// </summary>
        public DefaultAppearance? DefaultAppearance
        {
            get => defaultAppearance;
            set => defaultAppearance = value;
        }

        /// <summary>
        /// Gets and sets a value which determines whether the user can change the field's value by default.
        /// </summary>
        public bool? ReadOnly
        {
            get => readOnly;
            set => readOnly = value;
        }

        /// <summary>
        /// Gets and sets a value which determines whether the field is required to have a value at the time it is exported.
        /// </summary>
        public bool? Required
        {
            get => required;
            set => required = value;
        }

        /// <summary>
        /// Gets and sets a value which determines whether field can be exported by a submit-form action.
        /// </summary>
        public bool? Exportable
        {
            get => exportable;
            set => exportable = value;
        }

        /// <summary>
        /// Gets or sets the partial name.
        /// </summary>
        /// <value>
        /// The partial name.
        /// </value>
        public string? PartialName
        {
            get => partialName;
            set => partialName = value;
        }

        /// <summary>
        /// Gets or sets the alternate name.
        /// </summary>
        /// <value>
        /// The alternate name.
        /// </value>
        public string? AlternateName
        {
            get => alternateName;
            set => alternateName = value;
        }

        /// <summary>
        /// Mapping name.
        /// </summary>
        public string? MappingName
        {
            get => mappingName;
            set => mappingName = value;
        }

        /// <summary>
        /// Field's value.
        /// </summary>
        public string? Value
        {
            get => value;
            set => this.value = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is shared field.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is shared field; otherwise, <c>false</c>.
        /// </value>
        public bool? IsSharedField
        {
            get => isShared;
            set => isShared = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether [fit into rectangle].
        /// </summary>
        public bool? FitIntoRectangle
        {
            get => fitIntoRectangle;
            set => fitIntoRectangle = value;
        }

        /// <summary>
        /// Gets or sets maximum font size.
        /// </summary>
        public double? MaxFontSize
        {
            get => maxFontSize;
            set => maxFontSize = value;
        }

        /// <summary>
        /// Gets or sets minimum font size.
        /// </summary>
        public double? MinFontSize
        {
            get => minFontSize;
            set => minFontSize = value;
        }

        /// <summary>
        /// Copies each non-null option onto the field. Overrides call this first and then apply
        /// Rect or type-specific settings.
        /// </summary>
        internal virtual void ApplyToField(DraneZo.Forms.Field field)
        {
            // UpdateAppearanceOnConvert and UseFontSubset are assigned through the Annotation
            // type, so they are static. They stay set after this call and affect every later field
            // and document, not only this field.
            if (UpdateAppearanceOnConvert != null)
            {
                DraneZo.Annotations.Annotation.UpdateAppearanceOnConvert = (bool)UpdateAppearanceOnConvert;
            }

            if (UseFontSubset != null)
            {
                DraneZo.Annotations.Annotation.UseFontSubset = (bool)UseFontSubset;
            }

            if (Flags != null)
            {
                field.Flags = (AnnotationFlags)Flags;
            }

            if (Contents != null)
            {
                field.Contents = Contents;
            }

            // Name is assigned before PartialName, so when both are given PartialName is written
            // afterwards.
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

            // Highlighting is a public field rather than a property, but it follows the same rule:
            // it is applied only when non-null.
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

            // An empty string is not null, so it is still assigned. Only null keeps the current
            // value.
            if (Value != null)
            {
                field.Value = Value;
            }

            if (IsSharedField != null)
            {
                field.IsSharedField = (bool)IsSharedField;
            }

            // FitIntoRectangle, MaxFontSize and MinFontSize are set through the Field type, so
            // they are static. They apply to every field processed after this one, and MinFontSize
            // is not compared with MaxFontSize.
            if (FitIntoRectangle != null)
            {
                DraneZo.Forms.Field.FitIntoRectangle = (bool)FitIntoRectangle;
            }

            if (MaxFontSize != null)
            {
                DraneZo.Forms.Field.MaxFontSize = (double)MaxFontSize;
            }

            if (MinFontSize != null)
            {
                DraneZo.Forms.Field.MinFontSize = (double)MinFontSize;
            }
        }
    }
}
