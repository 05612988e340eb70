using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary>
/// The base options of the form field.
/// </summary>
public abstract class FormFieldOptions
{
    /// <summary>
    /// The highlighting mode of the form.
    /// </summary>
    public HighlightingMode? Highlighting;

    /// <summary>
    /// Gets or sets a value indicating whether optimized resources.
    /// </summary>
    public bool? UpdateAppearanceOnConvert { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether only used glyphs should be included in font subsets.
    /// </summary>
    public bool? UseFontSubset { get; set; }

    /// <summary>
    /// Gets or sets the flags for the form field.
    /// </summary>
    public AnnotationFlags? Flags { get; set; }

    /// <summary>
    /// Gets or sets the contents.
    /// </summary>
    public string Contents { get; set; }

    /// <summary>
    /// Gets or sets the name of the form field.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the color of the form field.
    /// </summary>
    public Color Color { get; set; }

    /// <summary>
    /// Gets or sets the horizontal text alignment of the form field.
    /// </summary>
    public HorizontalAlignment? TextHorizontalAlignment { get; set; }

    /// <summary>
    /// Gets or sets the default appearance of the form field.
    /// </summary>
    public DefaultAppearance DefaultAppearance { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the form field is read-only.
    /// </summary>
    public bool? ReadOnly { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the form field is required.
    /// </summary>
    public bool? Required { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the form field exportable.
    /// </summary>
    public bool? Exportable { get; set; }

    /// <summary>
    /// Gets or sets the partial name of the form field.
    /// </summary>
    public string PartialName { get; set; }

    /// <summary>
    /// Gets or sets the alternate name of the form field.
    /// </summary>
    public string AlternateName { get; set; }

    /// <summary>
    /// Gets or sets the mapping name of the form field.
    /// </summary>
    public string MappingName { get; set; }

    /// <summary>
    /// Gets or sets the value of the form field.
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the form field is shared.
    /// </summary>
    public bool? IsSharedField { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the form field fits into the rectangle when the value is changed.
    /// </summary>
    public bool? FitIntoRectangle { get; set; }

    /// <summary>
    /// Gets or sets the maximum font size of the form field.
    /// </summary>
    public double? MaxFontSize { get; set; }

    /// <summary>
    /// Gets or sets the minimum font size of the form field.
    /// </summary>
    public double? MinFontSize { get; set; }

    /// <summary>
    /// A null option keeps the field's current value, so only the properties that were set change.
    /// Options are applied in the order listed here.
    /// </summary>
    internal virtual void ApplyToField(Field field)
    {
        if (UpdateAppearanceOnConvert != null)
        {
            // These two are set on the Annotation type rather than on the given field, so their
            // effect is not limited to this field.
            Annotation.UpdateAppearanceOnConvert = UpdateAppearanceOnConvert.Value;
        }

        if (UseFontSubset != null)
        {
            Annotation.UseFontSubset = UseFontSubset.Value;
        }

        if (Flags != null)
        {
            field.Flags = Flags.Value;
        }

        // Strings are tested only for null, so an empty string is still written to the field.
        if (Contents != null)
        {
            field.Contents = Contents;
        }

        if (Name != null)
        {
            field.Name = Name;
        }

        // Color and DefaultAppearance use null to mean "leave unchanged", so these options cannot
        // clear an existing value.
        if (Color != null)
        {
            field.Color = Color;
        }

        if (TextHorizontalAlignment != null)
        {
            field.TextHorizontalAlignment = TextHorizontalAlignment.Value;
        }

        if (Highlighting != null)
        {
            field.Highlighting = Highlighting.Value;
        }

        if (DefaultAppearance != null)
        {
            field.DefaultAppearance = DefaultAppearance;
        }

        if (ReadOnly != null)
        {
            field.ReadOnly = ReadOnly.Value;
        }

        if (Required != null)
        {
            field.Required = Required.Value;
        }

        if (Exportable != null)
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

        if (IsSharedField != null)
        {
            field.IsSharedField = IsSharedField.Value;
        }

        // These three are set through the Field type rather than the given instance, so they do
        // not apply to this field alone.
        if (FitIntoRectangle != null)
        {
            Field.FitIntoRectangle = FitIntoRectangle.Value;
        }

        if (MaxFontSize != null)
        {
            Field.MaxFontSize = MaxFontSize.Value;
        }

        if (MinFontSize != null)
        {
            Field.MinFontSize = MinFontSize.Value;
        }
    }
}
