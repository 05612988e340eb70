using System;

namespace DraneZo
{
    /// <summary>
    /// Represents a type of warning and short info about it.
    /// </summary>
    public sealed class WarningInfo
    {
        private readonly string _warningMessage;
        private readonly WarningType _warningType;

        /// <summary>
        /// Initializes a new instance of the <see cref="WarningInfo"/> class.
        /// </summary>
        /// <param name="type">Type of warning info.</param>
        /// <param name="message">Warning message.</param>
        public WarningInfo(WarningType type, string message)
        {
            // Both values are set once here and cannot change afterwards. A null message is kept
            // and returned as given.
            _warningType = type;
            _warningMessage = message;
        }

        /// <summary>
        /// Gets warning message.
        /// </summary>
        public string WarningMessage
        {
            get { return _warningMessage; }
        }

        /// <summary>
        /// Gets warning type.
        /// </summary>
        public WarningType WarningTypeProperty
        {
            get { return _warningType; }
        }
    }
}
