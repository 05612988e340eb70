namespace DraneZo.Plugins
{
  using DraneZo.Forms;

  /// <summary>
  /// Represents the options for creating CheckBox field.
  /// </summary>
  public class CheckBoxFieldCreateOptions : FieldCreateOptions
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="CheckBoxFieldCreateOptions"/> class.
    /// </summary>
    /// <param name="pageNum">The page number.</param>
    /// <param name="rect">The rectangle.</param>
    public CheckBoxFieldCreateOptions(int pageNum, Rectangle rect)
      : base(pageNum, rect)
    {
    }

    /// <summary>
    /// Gets or sets a value indicating whether the check box displays as checked.
    /// </summary>
    public bool? Checked { get; set; }

    /// <summary>
    /// Gets or sets the style of the check box.
    /// </summary>
    public BoxStyle? Style { get; set; }
  }
}
