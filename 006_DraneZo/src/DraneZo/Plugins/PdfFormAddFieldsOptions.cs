namespace DraneZo.Plugins
{
  using System.Collections.Generic;
  using DraneZo.Forms;

  /// <summary>
  /// Options for adding form fields in a PDF document.
  /// </summary>
  public sealed class PdfFormAddFieldsOptions : PdfFormOptions
  {
    /// <summary>
    /// The list is kept by reference, so changes the caller makes after construction are seen when
    /// fields are added.
    /// </summary>
    private readonly List<FieldCreateOptions> fieldsCreateOptions;

    /// <summary>
    /// Initializes a new instance of the <see cref="PdfFormAddFieldsOptions"/> class.
    /// </summary>
    /// <param name="fieldsCreateOptions">The fields create options.</param>
    public PdfFormAddFieldsOptions(List<FieldCreateOptions> fieldsCreateOptions)
    {
      // No null check is made: a null list only fails when SetFields enumerates it.
      this.fieldsCreateOptions = fieldsCreateOptions;
    }

    /// <summary>
    /// Gets a list of fields create options.
    /// </summary>
    public List<FieldCreateOptions> GetFieldsCreateOptions
    {
      get { return this.fieldsCreateOptions; }
    }
  }
}
