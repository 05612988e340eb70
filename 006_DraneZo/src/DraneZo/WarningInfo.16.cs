namespace DraneZo
{
    /// <summary>
    /// Holds the type and the message of a warning.
    /// </summary>
    public sealed class WarningInfo
    {
        private readonly string warningMessage;
        private readonly WarningType warningType;

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningInfo"/> class.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="message">The message.</param>
        public WarningInfo(WarningType type, string message)
        {
            this.warningType = type;
            this.warningMessage = message;
        }

        /// <summary>
        /// Gets the warning message
        /// </summary>
        /// <value>
        /// The warning message.
        /// </value>
        public string WarningMessage
        {
            get
            {
                return this.warningMessage;
            }
        }

        /// <summary>
        /// Gets the warning type
        /// </summary>
        /// <value>
        /// The type of the warning.
        /// </value>
        public WarningType WarningTypeProperty
        {
            get
            {
                return this.warningType;
            }
        }
    }
}
