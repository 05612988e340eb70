/*
 * Collects the settings common to every form field, each nullable so that null means leave the
 * field as it is. ApplyToField, which subclasses extend, checks each setting in turn and copies
 * the non-null ones onto the given field.
 */
using DraneZo.Annotations;
using DraneZo.Forms;

namespace DraneZo.LowCode;

public abstract class FormFieldOptions
{
    public bool? UpdateAppearanceOnConvert { get; set; }
    public bool? UseFontSubset { get; set; }
    public AnnotationFlags? Flags { get; set; }
    public string? Contents { get; set; }
    public string? Name { get; set; }
    public DraneZo.Color? Color { get; set; }
    public HorizontalAlignment? TextHorizontalAlignment { get; set; }
    /// <summary>
    /// Unlike its neighbours this is a public field, not a property, but ApplyToField treats it the
    /// same way.
    /// </summary>
    public HighlightingMode? Highlighting;
    public DefaultAppearance? DefaultAppearance { get; set; }
    public bool? ReadOnly { get; set; }
    public bool? Required { get; set; }
    public bool? Exportable { get; set; }
    public string? PartialName { get; set; }
    public string? AlternateName { get; set; }
    public string? MappingName { get; set; }
    public string? Value { get; set; }
    public bool? IsSharedField { get; set; }
    public bool? FitIntoRectangle { get; set; }
    public double? MaxFontSize { get; set; }
    public double? MinFontSize { get; set; }

    internal virtual void ApplyToField(Field field)
    {
        // UpdateAppearanceOnConvert and UseFontSubset are assigned on the Annotation type, not on
        // the given field, so the value set here is not limited to this field.
        if (UpdateAppearanceOnConvert != null)
        {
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

        // For instance, options with only ReadOnly set to true change that flag and leave every
        // other property of the field untouched.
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

        // FitIntoRectangle, MaxFontSize and MinFontSize are likewise set on the Field type rather
        // than on the given field instance, so one call changes them beyond the selected field.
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
