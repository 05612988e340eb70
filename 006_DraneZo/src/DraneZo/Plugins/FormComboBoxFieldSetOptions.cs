using System.Collections.Generic;

using DraneZo.Forms;

namespace DraneZo.Plugins
{
	/// <summary>
	///     Stores settings for setting combo box field
	/// </summary>
	public class FormComboBoxFieldSetOptions : FormFieldSetOptions
	{
		/// <summary>
		///     Defines whether a combo box field is to be editable
		/// </summary>
		public bool? Editable { get; set; }

		/// <summary>
		///     Combo box options
		/// </summary>
		public List<string> Options { get; set; }

		/// <summary>
		///     Index of selected option
		/// </summary>
		public int? Selected { get; set; }

		/// <inheritdoc />
		internal override void ApplyTo(Field field)
		{
			// Shared settings are applied first. A field that is not a combo box only gets these
			// and the border refresh.
			base.ApplyTo(field);
			var comboBox = field as ComboBoxField;
			if (comboBox != null)
			{
				if (Editable.HasValue)
				{
					comboBox.Editable = Editable.Value;
				}

				if (Options != null)
				{
					comboBox.SetOptions(Options);
				}

				// This comes after the options are replaced, so the index refers to the new list.
				if (Selected.HasValue)
				{
					comboBox.Selected = Selected.Value;
				}
			}

			// The border is refreshed for any field type, even when nothing combo-specific
			// changed.
			field.RefreshBorder(field);
		}
	}
}
