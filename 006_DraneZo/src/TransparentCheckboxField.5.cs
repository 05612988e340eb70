/*
 * A checkbox form field whose overridden color method always yields Color.Transparent.
 */
using DraneZo.Forms;
using System.Drawing;

sealed class TransparentCheckboxField : CheckboxField
{
    public TransparentCheckboxField(DraneZo.Page page, DraneZo.Rectangle rect) : base(page, rect)
    {
    }

    /// <summary>
    /// Ignores page and rectangle, so every instance gives the same transparent color.
    /// </summary>
    internal override System.Drawing.Color bhka()
    {
        return System.Drawing.Color.Transparent;
    }
}
