namespace DraneZo.LowCode
{
    /// <summary>
    /// Rotation to apply to pages; it starts as None until set.
    /// </summary>
    public sealed class RotateOptions : OrganizerBaseOptions
    {
        private Rotation _Rotation;

        /// <summary>
        /// Initializes a new instance of the <see cref="RotateOptions"/> class.
        /// </summary>
        public RotateOptions()
        {
            this.Rotation = DraneZo.Rotation.None;
        }

        /// <summary>
        /// Gets or sets the rotation.
        /// </summary>
        /// <value>The rotation.</value>
        public Rotation Rotation
        {
            get { return _Rotation; }
            set { _Rotation = value; }
        }
    }
}
