namespace DraneZo.LowCode
{
    /// <summary>
    /// Rotate options class
    /// </summary>
    public sealed class RotateOptions : OrganizerBaseOptions
    {
        #region Fields
        private Rotation _rotation;
        #endregion

        #region Constructors
        public RotateOptions()
        {
            // The default is Rotation.None until the caller picks a rotation.
            this.Rotation = DraneZo.Rotation.None;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets the rotation.
        /// </summary>
        /// <value>The rotation.</value>
        public Rotation Rotation { get => _rotation; set => _rotation = value; }
        #endregion

    }
}
