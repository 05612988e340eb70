using DraneZo.Forms;

namespace DraneZo.LowCode;

/// <summary> The checkbox field set options. </summary>
public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
{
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

	internal override void ApplyTo(DraneZo.Forms.Field field)
	{
		CheckboxField checkboxField = null;
		// Common field settings are applied first, and the checkbox-specific ones are applied on
		// top of them.
		base.ApplyTo(field);
		if(field is CheckboxField checkboxField2)
		{
			checkboxField = checkboxField2;
			if(checkboxField != null) 
			{
				// A null Checked or Style leaves the field's current value unchanged.
				if(Checked.HasValue) 
				{
					checkboxField.Checked = Checked.Value;
				}
				if(Style.HasValue) 
				{
					checkboxField.Style = Style.Value;
				}
			}
		}
		// Runs for every field type, not only checkboxes. It comes after all settings are applied,
		// so the refreshed appearance reflects them.
		field.RefreshAppearance();
	}
}
