namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for rotating pages of pdf
    /// </summary>
    public sealed class RotateOptions : OrganizerBaseOptions
    {
        private Rotation rotation;
        public RotateOptions()
        {
            // Defaults to Rotation.None, so pages keep their orientation unless this is set.
            this.Rotation = Rotation.None;
        }

        /// <summary>
        /// Rotating angle
        /// </summary>
        public Rotation Rotation
        {
            get { return rotation; }
            set { rotation = value; }
        }
    }
}
