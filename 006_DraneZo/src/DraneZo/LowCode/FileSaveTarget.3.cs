namespace DraneZo.LowCode
{
    /// <summary>
    /// The path to the file to save the result of the operation.
    /// </summary>
    public class FileSaveTarget : ISaveTarget
    {
        private readonly string path;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileSaveTarget"/> class.
        /// </summary>
        /// <param name="path">The path to the file.</param>
        public FileSaveTarget(string path)
        {
            // Set once, because the field is readonly. The path is not checked when the target is
            // created.
            this.path = path;
        }

        /// <summary>
        /// Gets the save data target type.
        /// </summary>
        public DataType SaveTarget
        {
            // Always File, so consumers can read Path without checking the type first.
            get { return DataType.File; }
        }

        /// <summary>
        /// Gets the path to the file.
        /// </summary>
        public string Path
        {
            get { return path; }
        }
    }
}
