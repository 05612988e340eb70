/*
 * Carries optional settings for one form field and copies onto a Field only those that were given.
 * A nullable value without a value, or a null reference, leaves the field's existing setting
 * unchanged. Subclasses extend ApplyTo by calling the base first and then applying their own
 * settings. Five of the settings are not written to the field passed in. They go to static members
 * of Annotation and Field instead, so they change shared behavior for every annotation or field in
 * the process and stay in effect after the call.
 */
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
namespace DraneZo.LowCode;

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

	internal virtual void ApplyTo(DraneZo.Forms.Field field)
	{
		// This is assigned through the type name, so the setting is static and carries over to
		// later annotations. An unset option does not reset it to a default.
		if (UpdateAppearanceOnConvert.HasValue)
		{
			global::DraneZo.Annotations.Annotation.UpdateAppearanceOnConvert = UpdateAppearanceOnConvert.Value;
		}
		if (UseFontSubset.HasValue)
		{
			global::DraneZo.Annotations.Annotation.UseFontSubset = UseFontSubset.Value;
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
		// FitIntoRectangle, MaxFontSize and MinFontSize likewise go to static Field members rather
		// than to this field, and the two font sizes are copied independently as given.
		if (FitIntoRectangle.HasValue)
		{
			global::DraneZo.Forms.Field.FitIntoRectangle = FitIntoRectangle.Value;
		}
		if (MaxFontSize.HasValue)
		{
			global::DraneZo.Forms.Field.MaxFontSize = MaxFontSize.Value;
		}
		if (MinFontSize.HasValue)
		{
			global::DraneZo.Forms.Field.MinFontSize = MinFontSize.Value;
		}
	}
}
