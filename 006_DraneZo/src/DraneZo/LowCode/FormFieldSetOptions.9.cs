namespace DraneZo.LowCode
{
    using DraneZo.Forms;

    /// <summary>
    /// Represents options that are required to set form field properties using <see cref="FormEditor"/>.
    /// </summary>
    public class FormFieldSetOptions : FormFieldOptions
    {
        /// <summary>
        /// Gets or sets rectangle of field.
        /// </summary>
        public Rectangle Rect { get; set; }

        /// <summary>
        /// Rect is applied after the shared options. A null Rect keeps the field's current position
        /// and size.
        /// </summary>
        internal override void ApplyOptions(Field field)
        {
            base.ApplyOptions(field);

            if (Rect != null)
                field.Rect = Rect;
        }
    }
}
