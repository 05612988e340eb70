/*
 * Returns a form Field's Value. A null field throws NullReferenceException.
 */
using DraneZo.Forms;

internal static class FieldValues
{
	internal static string GetFieldValue(Field field)
	{
		return field.Value;
	}
}
