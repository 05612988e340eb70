namespace DraneZo
{
    /// <summary>
    /// Immutable pair of a warning type and a message. The message is kept exactly as passed, null
    /// included.
    /// </summary>
    public sealed class WarningInfo
    {
        private readonly string _warningMessage;

        private readonly WarningType _warningType;

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningInfo"/> class.
        /// </summary>
        /// <param name="type">The type of the warning/</param>
        /// <param name="message">Warning message.</param>
        public WarningInfo(WarningType type, string message)
        {
            _warningType = type;
            _warningMessage = message;
        }

        /// <summary>
        /// Gets the warning message.
        /// </summary>
        public string WarningMessage 
        { 
            get
            {
                return _warningMessage;
            }
        }

        /// <summary>
        /// Gets the <see cref="WarningType"/> of the warning/
        /// </summary>
        public WarningType WarningTypeProperty
        {
            get
            {
                return _warningType;
            }
        }
    }
}
