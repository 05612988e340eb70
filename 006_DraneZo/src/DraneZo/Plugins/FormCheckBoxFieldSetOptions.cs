using DraneZo.Forms;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores settings for setting checkbox field
	/// </summary>
	public class FormCheckBoxFieldSetOptions : FormFieldSetOptions
	{
		/// <summary>
		///     Defines the initial state of a checkbox
		/// </summary>
		public bool? Checked { get; set; }

		/// <summary>
		///     Checkbox style
		/// </summary>
		public BoxStyle? Style { get; set; }

		/// <inheritdoc />
		internal override void ApplyTo(Field field)
		{
			// Shared settings are applied first, so any field type gets them, not only check
			// boxes.
			base.ApplyTo(field);
			var checkBox = field as CheckboxField;
			// A null property leaves that setting of the field unchanged.
			if (checkBox != null)
			{
				if (Checked.HasValue)
				{
					checkBox.Checked = Checked.Value;
				}

				if (Style.HasValue)
				{
					checkBox.Style = Style.Value;
				}
			}

			// This runs for every field passed in, whether or not it is a check box.
			field.UpdateVisibility();
		}
	}
}
