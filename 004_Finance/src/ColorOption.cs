using System.Drawing;

/// <summary>
/// A color setting that may be automatic.
/// </summary>
internal sealed class ColorOption
{
	private bool isAuto;
	internal string caption;
	internal string tooltip;
	internal Color color = Color.Empty;

	/// <summary>
	/// Gets or sets the color. Setting a color clears the automatic flag.
	/// </summary>
	internal Color Color
	{
		get { return color; }
		set
		{
			// Setting a color always turns IsAuto off, so set IsAuto after Color if both are
			// wanted.
			this.color = value;
			this.isAuto = false;
		}
	}

	/// <summary>
	/// Gets or sets whether the color is automatic.
	/// </summary>
	internal bool IsAuto
	{
		get { return isAuto; }
		// Setting IsAuto does not clear the stored color.
		set { isAuto = value; }
	}
}
