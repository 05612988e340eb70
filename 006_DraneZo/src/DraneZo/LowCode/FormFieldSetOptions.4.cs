using DraneZo.Forms;



namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for filling form field values via Pdf.Form plugin.
    /// </summary>
    public class FormFieldSetOptions : FormFieldOptions
    {
        private Rectangle rect;

        /// <summary>
        /// Gets or sets the position of the field on the page.
        /// </summary>
        public Rectangle Rect
        {
            get { return rect; }
            set { rect = value; }
        }

        internal override void ApplyOptions(Field field)
        {
            base.ApplyOptions(field);
            // A null Rect keeps the field's current position. The base options are applied before
            // this check either way.
            if (Rect != null)
            {
                field.Rect = Rect;
            }
        }
    }
}
