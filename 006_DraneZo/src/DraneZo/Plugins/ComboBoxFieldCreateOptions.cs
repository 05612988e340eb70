namespace DraneZo.Plugins
{
  using System.Collections.Generic;

  /// <summary>
  /// Represents options for creating Combobox field.
  /// </summary>
  public class ComboBoxFieldCreateOptions : FieldCreateOptions
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ComboBoxFieldCreateOptions"/> class.
    /// </summary>
    /// <param name="pageNum">The page number.</param>
    /// <param name="rect">The rectangle.</param>
    public ComboBoxFieldCreateOptions(int pageNum, Rectangle rect)
      : base(pageNum, rect)
    {
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is editable.
    /// </summary>
    public bool? Editable { get; set; }

    /// <summary>
    /// Gets or sets a list of available options for the combobox.
    /// </summary>
    public List<string> Options { get; set; }

    /// <summary>
    /// Gets or sets the selected option for the combobox.
    /// </summary>
    public int? Selected { get; set; }
  }
}
