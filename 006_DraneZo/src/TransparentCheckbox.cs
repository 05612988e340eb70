/*
 * A checkbox field whose background colour is always transparent.
 */
using System.Drawing;
using DraneZo.Forms;

internal sealed class TransparentCheckbox : CheckboxField
{
	internal override Color GetBackColor()
	{
		return Color.Transparent;
	}
}
