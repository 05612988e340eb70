using System.Drawing;
using DraneZo;
using DraneZo.Forms;

/// <summary>
/// Checkbox field with a transparent background.
/// </summary>
internal sealed class TransparentCheckboxField : CheckboxField
{
    /// <summary>
    /// Create checkbox field.
    /// </summary>
    /// <param name="page">Page where the field will be placed.</param>
    /// <param name="rect">Rectangle that defines checkbox position.</param>
    public TransparentCheckboxField(Page page, DraneZo.Rectangle rect)
        : base(page, rect)
    {
    }

    /// <summary>
    /// Always reports a transparent colour, whatever the base class would return, so no background
    /// is painted behind the checkbox.
    /// </summary>
    internal override Color GetBackgroundColor()
    {
        return Color.Transparent;
    }
}
