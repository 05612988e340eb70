/*
 * Holds the category and text of one warning; both values are fixed at construction.
 */
using System;
namespace DraneZo
{
    public sealed class WarningInfo
    {
        private readonly string _message;

        private readonly WarningType _type;

        /// <summary>
        /// Neither argument is checked, so a null message is stored as given.
        /// </summary>
        public WarningInfo(WarningType type, string message)
        {
            _type = type;
            _message = message;
        }

        /// <summary>
        /// Warning message text.
        /// </summary>
        public string WarningMessage => _message;

        /// <summary>
        /// Type of warning.
        /// </summary>
        public WarningType WarningTypeProperty => _type;
    }
}
