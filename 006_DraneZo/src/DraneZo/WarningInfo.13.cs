namespace DraneZo
{
    /// <summary>
    /// Represent information  about error which is occurred during processing
    /// </summary>
    public sealed class WarningInfo
    {
        /// <summary>
        /// Both values are set once in the constructor and never change. Neither is checked, so
        /// either may be null.
        /// </summary>
        private readonly string _message;

        private readonly WarningType _type;

        /// <summary>
        /// Initialize a new instance of warning class
        /// </summary>
        /// <param name="type"></param>
        /// <param name="message"></param>
        public WarningInfo(WarningType type, string message)
        {
            _type = type;
            _message = message;
        }

        /// <summary>
        /// Gets warning message
        /// </summary>
        public string WarningMessage
        {
            get
            {
                return _message;
            }
        }

        /// <summary>
        /// Gets warning type
        /// </summary>
        public WarningType WarningTypeProperty
        {
            get
            {
                return _type;
            }
        }
    }
}
