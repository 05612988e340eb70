using DraneZo;
using DraneZo.Forms;

/// <summary>
/// ComboBox field which keeps options containing non-Latin characters.
/// </summary>
internal sealed class UnicodeComboBoxField : ComboBoxField
{
	/// <summary>
	/// Initializes a new instance of the <see cref="T:UnicodeComboBoxField" /> class on specified page and rectangle.
	/// </summary>
	/// <param name="page">Parent page.</param>
	/// <param name="rect">Field rectangle.</param>
	public UnicodeComboBoxField(Page page, Rectangle rect) : base(page, rect)
	{
    }

    /// <summary>
    /// Adds element to combobox's options collection.
    /// </summary>
    /// <param name="option">Element to add.</param>
    public override void AddOption(string option)
    {
        // Null or empty options skip the scan and take the base path. Any char above 0xFF, e.g.
        // 'Ā' (0x100), is outside Latin-1 and takes the other branch.
        bool non_latin = false;
        if (!string.IsNullOrEmpty(option))
            for (int i = 0; i < option.Length; i++)
                if (option[i] > 0xff)
                {
                    non_latin = true;
                    break;
                }
        if (non_latin)
        {
            // The appearance is refreshed only after the add, so the redraw includes the new
            // option.
            this.Options.Add(option, true);
            this.RefreshAppearance();
        }
        else
        {
            base.AddOption(option);
        }
    }

    /// <summary>
    /// Background color in normal mode.
    /// </summary>
    internal override System.Drawing.Color GetBackgroundColor()
    {
        return System.Drawing.Color.Transparent;
    }
}
