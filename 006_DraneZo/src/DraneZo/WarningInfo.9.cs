namespace DraneZo
{
    // ReSharper disable once InconsistentNaming
    /// <summary>
    /// Provides information about warning (exception about what the library is warned)
    /// </summary>
    public sealed class WarningInfo
    {
        private readonly string warningMessage;
        private readonly WarningType warningType;

        /// <summary>
        /// Both values are fixed at construction. The message is stored as given, including null or
        /// empty.
        /// </summary>
        public WarningInfo(WarningType type, string message)
        {
            warningType = type;
            warningMessage = message;
        }

        public string WarningMessage => warningMessage;

        public WarningType WarningTypeProperty => warningType;
    }
}
