namespace DraneZo.Plugins
{
  using System.ComponentModel;
  using DraneZo.Annotations;
  using DraneZo.Forms;

  /// <summary>
  /// Represents field options.
  /// </summary>
  public abstract class FieldOptions
  {
    /// <summary>
    /// Gets or sets the highlighting mode.
    /// </summary>
    public HighlightingMode? Highlighting;

    /// <summary>
    /// Gets or sets a value indicating whether update appearance of the field on converting the field.
    /// </summary>
    public bool? UpdateAppearanceOnConvert { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether use font subset.
    /// </summary>
    public bool? UseFontSubset { get; set; }

    /// <summary>
    /// Gets or sets flags specifying various characteristics of the annotation (see <see cref="AnnotationFlags"/>).
    /// </summary>
    public AnnotationFlags? Flags { get; set; }

    /// <summary>
    /// Gets or sets the contents of the field.
    /// </summary>
    public string Contents { get; set; }

    /// <summary>
    /// Gets or sets field name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the color of the field.
    /// </summary>
    public DraneZo.Color Color { get; set; }

    /// <summary>
    /// Gets or sets the horizontal alignment of a text.
    /// </summary>
    public HorizontalAlignment? TextHorizontalAlignment { get; set; }

    /// <summary>
    /// Gets or sets the default appearance.
    /// </summary>
    public DefaultAppearance DefaultAppearance { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether field is read only.
    /// </summary>
    public bool? ReadOnly { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether field is required.
    /// </summary>
    public bool? Required { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether field value is exported.
    /// If set to <c>false</c>,field value is not exported when users submit form data by waiving form.
    /// </summary>
    public bool? Exportable { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether data or fields value are shared between pages or not.
    /// </summary>
    public bool? IsSharedField { get; set; }

    /// <summary>
    /// Gets or sets part of the field name.
    /// </summary>
    public string PartialName { get; set; }

    /// <summary>
    /// Gets or sets an alternate field name.
    /// </summary>
    public string AlternateName { get; set; }

    /// <summary>
    /// Gets or sets the field mapping name, which indicates the name the field shall use when exporting form data.
    /// </summary>
    public string MappingName { get; set; }

    /// <summary>
    /// Gets or sets the field value.
    /// </summary>
    public string Value { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether text should be fit in the <see cref="Field.Rect"/>.
    /// Is is also applies to bounding rectangles.
    /// </summary>
    public bool? FitIntoRectangle { get; set; }

    /// <summary>
    /// Gets or sets the max font size of the field.
    /// </summary>
    public double? MaxFontSize { get; set; }

    /// <summary>
    /// Gets or sets the min font size of the field.
    /// </summary>
    public double? MinFontSize { get; set; }

    /// <summary>
    /// Only non-null options are copied, so a null property leaves the field's existing value
    /// untouched. There is no way to reset a field property to null through these options.
    /// </summary>
    internal virtual void ApplyTo(DraneZo.Forms.Field field)
    {
      if (this.UpdateAppearanceOnConvert != null)
      {
        // This writes a static setting on Annotation, not on the given field. It affects every
        // annotation processed afterwards in the process, including in later calls that leave this
        // option null.
        DraneZo.Annotations.Annotation.UpdateAppearanceOnConvert = this.UpdateAppearanceOnConvert.Value;
      }

      if (this.UseFontSubset != null)
      {
        // Like UpdateAppearanceOnConvert, this is a process-wide static setting and stays in
        // effect after this call returns.
        DraneZo.Annotations.Annotation.UseFontSubset = this.UseFontSubset.Value;
      }

      if (this.Flags != null)
      {
        field.Flags = this.Flags.Value;
      }

      if (this.Contents != null)
      {
        field.Contents = this.Contents;
      }

      if (this.Name != null)
      {
        field.Name = this.Name;
      }

      if (this.Color != null)
      {
        field.Color = this.Color;
      }

      if (this.TextHorizontalAlignment != null)
      {
        field.TextHorizontalAlignment = this.TextHorizontalAlignment.Value;
      }

      if (this.Highlighting != null)
      {
        field.Highlighting = this.Highlighting.Value;
      }

      if (this.DefaultAppearance != null)
      {
        field.DefaultAppearance = this.DefaultAppearance;
      }

      if (this.ReadOnly != null)
      {
        field.ReadOnly = this.ReadOnly.Value;
      }

      if (this.Required != null)
      {
        field.Required = this.Required.Value;
      }

      if (this.Exportable != null)
      {
        field.Exportable = this.Exportable.Value;
      }

      if (this.PartialName != null)
      {
        field.PartialName = this.PartialName;
      }

      if (this.AlternateName != null)
      {
        field.AlternateName = this.AlternateName;
      }

      if (this.MappingName != null)
      {
        field.MappingName = this.MappingName;
      }

      // Value is assigned after the name, alignment and appearance settings above. Any appearance
      // the library generates when the value is set can then use them.
      if (this.Value != null)
      {
        field.Value = this.Value;
      }

      if (this.IsSharedField != null)
      {
        field.IsSharedField = this.IsSharedField.Value;
      }

      if (this.FitIntoRectangle != null)
      {
        // FitIntoRectangle, MaxFontSize and MinFontSize are static on Field. Setting them here
        // changes behaviour for all fields from now on, not only the field passed in.
        DraneZo.Forms.Field.FitIntoRectangle = this.FitIntoRectangle.Value;
      }

      if (this.MaxFontSize != null)
      {
        DraneZo.Forms.Field.MaxFontSize = this.MaxFontSize.Value;
      }

      if (this.MinFontSize != null)
      {
        DraneZo.Forms.Field.MinFontSize = this.MinFontSize.Value;
      }
    }
  }
}
