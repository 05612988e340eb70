namespace DraneZo
{
    /// <summary>
    /// Encapsulates information about PDF warning
    /// </summary>
    public sealed class WarningInfo
    {
        /// <summary>
        /// Both fields are set once in the constructor. The message is kept as given, including
        /// null.
        /// </summary>
        private readonly string _warningMessage;
        private readonly WarningType _warningType;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type"><see cref="WarningType"/></param>
        /// <param name="message">message</param>
        public WarningInfo(WarningType type, string message)
        {
            _warningType = type;
            _warningMessage = message;
        }

        /// <summary>
        /// Returns warning message
        /// </summary>
        public string WarningMessage
        {
            get { return _warningMessage; }
        }

        /// <summary>
        /// Returns warning type
        /// </summary>
        public WarningType WarningTypeProperty
        {
            get { return _warningType; }
        }
    }
}
