namespace DraneZo.LowCode
{
    /// <summary>
    /// New field set options base class.
    /// </summary>
    public class FormFieldSetOptions : FormFieldOptions
    {
        /// <summary>
        /// Annotation primitive field. Represents Rectangle.
        /// </summary>
        public Rectangle Rect { get; set; }

        /// <summary>
        /// Rect is applied after the shared settings. A null Rect leaves the field's rectangle
        /// where it was.
        /// </summary>
        internal override void ApplyTo(Forms.Field field)
        {
            base.ApplyTo(field);

            if (Rect != null)
            {
                field.Rect = Rect;
            }
        }
    }
}
