namespace DraneZo.LowCode
{
    /// <summary>
    /// Defines options to rotate PDF document.
    /// </summary>
    public sealed class RotateOptions : OrganizerBaseOptions
    {
        private Rotation _rotation;

        /// <exclude />
        public RotateOptions()
        {
            // Defaults to Rotation.None until a caller sets another value.
            Rotation = Rotation.None;
        }

        /// <summary>
        /// Gets or sets rotation value for specified pages of PDF file. Can't be <see langword="null"/>.
        /// </summary>
        public Rotation Rotation 
        {
            get { return _rotation; }
            set { _rotation = value; }
        }
    }
}
