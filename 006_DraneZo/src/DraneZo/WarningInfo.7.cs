namespace DraneZo
{
    /// <summary>
    /// Represents warning in document processing.
    /// </summary>
    public sealed class WarningInfo
    {
        private readonly string _message;
        private readonly WarningType _type;

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningInfo"/> class.
        /// </summary>
        public WarningInfo(WarningType type, string message)
        {
            // The type and message are stored as given. A null message is not rejected, and
            // WarningMessage then returns null.
            _type = type;
            _message = message;
        }        

        /// <summary>
        /// Gets warning message.
        /// </summary>
        public string WarningMessage => _message;

        /// <summary>
        /// Gets warning type.
        /// </summary>
        public WarningType WarningTypeProperty => _type;
    }
}
