namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for Rotate pages operation
    /// </summary>
    public sealed class RotateOptions : OrganizerBaseOptions
    {
        private Rotation _rotation;

        /// <summary>
        /// Instance constructor of Rotate pages operation options
        /// </summary>
        public RotateOptions()
            : base()
        {
            // Starts at Rotation.None. The setter stores any Rotation value without validation.
            this.Rotation = Rotation.None;
        }

        /// <summary>
        /// Get or set rotation of the pages
        /// </summary>
        public Rotation Rotation
        {
            get { return _rotation; }
            // Stored as given, with no check.
            set { _rotation = value; }
        }
    }
}
