using System.Drawing;
using DraneZo;
using DraneZo.Forms;

/// <summary>
/// Checkbox field drawn with a transparent background.
/// </summary>
internal sealed class TransparentCheckbox : CheckboxField
{
    /// <summary>
    /// Initializes a new instance of the TransparentCheckbox class.
    /// </summary>
    /// <param name="page">The page where CheckBox should be added.</param>
    /// <param name="rect">Position of checkbox on the page.</param>
    public TransparentCheckbox(Page page, DraneZo.Rectangle rect) : base(page, rect)
    {
    }

    /// <summary>
    /// Always returns transparent, in place of whatever back color the base checkbox field would
    /// report.
    /// </summary>
    internal override Color GetBackColor()
    {
        return Color.Transparent;
    }
}
