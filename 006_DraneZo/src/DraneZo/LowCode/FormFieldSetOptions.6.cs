namespace DraneZo.LowCode
{
    /// <summary>
    /// Defines base form field options.
    /// </summary>
    public class FormFieldSetOptions : FormFieldOptions
    {
        private Rectangle rect = null;

        /// <summary>
        /// Gets and sets a location on the page.
        /// </summary>
        public Rectangle Rect
        {
            get => rect;
            set => rect = value;
        }

        /// <summary>
        /// Shared settings are applied first, then Rect. A null Rect leaves the field where it is
        /// on the page.
        /// </summary>
        internal override void ApplyToField(DraneZo.Forms.Field field)
        {
            base.ApplyToField(field);

            if (Rect != null)
            {
                field.Rect = Rect;
            }
        }
    }
}
