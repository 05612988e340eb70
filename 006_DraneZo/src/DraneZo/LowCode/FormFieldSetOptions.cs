/*
 * Adds a position rectangle, applied after all base field settings and only when non-null.
 */
using DraneZo;
using DraneZo.Annotations;
namespace DraneZo.LowCode;

public class FormFieldSetOptions : FormFieldOptions
{
	public Rectangle Rect { get; set; }

	internal override void ApplyTo(DraneZo.Forms.Field field)
	{
		base.ApplyTo(field);
		if (Rect != null)
		{
			field.Rect = Rect;
		}
	}
}
