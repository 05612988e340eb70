/*
 * Copies a Field's Value once, in the constructor; SetValue changes only that copy and never
 * writes back to the field, so the two can diverge.
 */
using DraneZo.Forms;

namespace DraneZo
{
	internal sealed class FormFieldState
	{
		private string value;

		private Field field;

		public FormFieldState(Field field)
		{
			this.field = field;
			this.value = this.field.Value;
		}

		public string GetValue()
		{
			return this.value;
		}

		public void SetValue(string value)
		{
			this.value = value;
		}

		public Field GetField()
		{
			return this.field;
		}
	}
}
