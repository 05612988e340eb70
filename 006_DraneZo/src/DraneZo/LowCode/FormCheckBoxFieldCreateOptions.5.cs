using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary> The checkbox field create options. </summary>
public class FormCheckBoxFieldCreateOptions : FormFieldCreateOptions
{
	/// <summary>
	/// Nullable so an unset state stays distinct from false. This class never substitutes the
	/// documented Check style for a null Style.
	/// </summary>
	private bool? checkedState;

	private BoxStyle? style;

    /// <summary> Gets or sets checked state. </summary>
    public bool? Checked
	{
		get
		{
			return checkedState;
		}
		set
		{
			checkedState = value;
		}
	}

    /// <summary> Gets or sets checkbox form field presentation style.
    /// By default <see cref="F:DraneZo.Forms.BoxStyle.Check" />.</summary>
    public BoxStyle? Style
	{
		get
		{
			return style;
		}
		set
		{
			style = value;
		}
	}
}
