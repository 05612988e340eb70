namespace DraneZo
{
    /// <summary>
    /// Contains information about document warning.
    /// </summary>
    public sealed class WarningInfo
    {
        #region Fields

        /// <summary>
        /// Contains information about warning.
        /// </summary>
        private readonly string _warningMessage;

        /// <summary>
        /// Warning type.
        /// </summary>
        private readonly WarningType _warningTypeProperty;

        #endregion

        #region Constructors

        /// <summary>
        /// This constructor initialize new instance of WarningInfo class and set <see cref="WarningTypeProperty"/> and <see cref="WarningMessage"/> properties.
        /// </summary>
        /// <param name="type">Warning type description.</param>
        /// <param name="message">Warning message.</param>
        public WarningInfo(WarningType type, string message)
        {
            // Both values are fixed at construction. The message is stored as given, with no null
            // check.
            _warningTypeProperty = type;
            _warningMessage = message;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets information about warning.
        /// </summary>
        public string WarningMessage { get { return _warningMessage; } }

        /// <summary>
        /// Gets warning type.
        /// </summary>
        public WarningType WarningTypeProperty { get { return _warningTypeProperty; } }

        #endregion Properties

    }
}
