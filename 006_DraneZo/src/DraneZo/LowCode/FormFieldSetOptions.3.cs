/*
 * Set options that can also move or resize a field; Rect is applied after all base settings when
 * it is not null.
 */
namespace DraneZo.LowCode
{
    public class FormFieldSetOptions : FormFieldOptions
    {
        public Rectangle Rect { get; set; }

        internal override void ApplyToField(Forms.Field field)
        {
            base.ApplyToField(field);

            if (this.Rect != null)
                field.Rect = this.Rect;
        }
    }
}
