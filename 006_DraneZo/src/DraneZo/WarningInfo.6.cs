using System;

namespace DraneZo
{
   /// <summary>
    /// Stores information about warning, occurred while parsing PDF document.
    /// </summary>
    public sealed class WarningInfo
    {
        private readonly string _warningMessage;
        private readonly WarningType _type;

        /// <summary>
        /// Initializes new instance of <see cref="WarningInfo"/>.
        /// </summary>
        /// <param name="type">Type of the warning.</param>
        /// <param name="message">Message of the warning.</param>
        public WarningInfo(WarningType type, string message)
        {
            // Both values are stored exactly as given. Neither the message nor the type is
            // validated, so the message may be null.
            _type = type;
            _warningMessage = message;
        }

        /// <summary>
        /// Gets message of the warning.
        /// </summary>
        public string WarningMessage
        {
            get { return _warningMessage; }
        }

        /// <summary>
        /// Gets type of ther warning.
        /// </summary>
        public WarningType WarningTypeProperty
        {
            get { return _type; }
        }
    }
}
