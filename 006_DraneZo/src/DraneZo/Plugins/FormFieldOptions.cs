/*
 * Holds optional field settings and copies onto a Forms.Field only those that were set: a nullable
 * value with HasValue, or a reference that is not null. Anything left unset keeps the field's
 * current value. UpdateAppearanceOnConvert and UseFontSubset are written to static members of
 * Annotations.Annotation. FitIntoRectangle, MaxFontSize and MinFontSize are written to static
 * members of Forms.Field. Those five settings therefore outlive the call and affect later
 * annotations and fields too. Derived option classes call base.ApplyTo first and then add their
 * own settings.
 */
using System;

namespace DraneZo.Plugins;

public abstract class FormFieldOptions
{
    /// <summary>
    /// Gets or sets value, specifying whether to update apperance before flatten
    /// </summary>
    public bool? UpdateAppearanceOnConvert {  get; set; }

    /// <summary>
    /// Font subset usage.
    /// </summary>
    public bool? UseFontSubset { get; set; }

    public Annotations.AnnotationFlags? Flags { get; set; }

    public string Contents { get; set; }

    public string Name { get; set; }

    public Color Color { get; set; }

    public HorizontalAlignment? TextHorizontalAlignment { get; set; }

    public Annotations.HighlightingMode? Highlighting;

    public Annotations.DefaultAppearance DefaultAppearance { get; set; }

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
    /// Applies the set values in the order written; a null string such as Contents means leave it
    /// as is, so a field value cannot be cleared through these options.
    /// </summary>
    internal virtual void ApplyTo(Forms.Field field)
    {
        // Writes a static setting, not one on this field, and it stays in force after this call
        // returns.
        if (UpdateAppearanceOnConvert.HasValue)
        {
            Annotations.Annotation.UpdateAppearanceOnConvert = UpdateAppearanceOnConvert.Value;
        }

        if (UseFontSubset.HasValue)
        {
            Annotations.Annotation.UseFontSubset = UseFontSubset.Value;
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

        // The null check on a nullable bool is the same test as HasValue.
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

        if (IsSharedField.HasValue)
        {
            field.IsSharedField = IsSharedField.Value;
        }

        // These three font-fitting settings are static on Forms.Field. For example, MaxFontSize =
        // 12 set here still holds when the next field is processed.
        if (FitIntoRectangle.HasValue) 
        {
            Forms.Field.FitIntoRectangle = FitIntoRectangle.Value;
        }

        if (MaxFontSize.HasValue)
        {
            Forms.Field.MaxFontSize = MaxFontSize.Value;
        }

        if (MinFontSize.HasValue)
        {
            Forms.Field.MinFontSize = MinFontSize.Value;
        }
    }
}
