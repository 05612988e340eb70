using System.Drawing;
using DraneZo.Forms;

internal sealed class TransparentCheckboxField : CheckboxField
{
	/// <summary>
	/// Field draws with no background fill.
	/// </summary>
	internal override Color GetBackColor()
	{
		return Color.Transparent;
	}
}
