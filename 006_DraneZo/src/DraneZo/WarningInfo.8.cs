/*
 * Immutable warning record: a WarningType and a message, fixed at construction and exposed through
 * two read-only properties.
 */
namespace DraneZo
{
    public sealed class WarningInfo
    {
        private readonly WarningType warningType;
        private readonly string message;

        /// <summary>
        /// No validation is done, so a null message is stored and returned as is.
        /// </summary>
        public WarningInfo(WarningType type, string message)
        {
            this.warningType = type;
            this.message = message;
        }

        /// <summary>Gets the warning message.</summary>
        public string WarningMessage
        {
            get
            {
                return this.message;
            }
        }

        /// <summary>Gets the style of the warning.</summary>
        public WarningType WarningTypeProperty
        {
            get
            {
                return this.warningType;
            }
        }
    }
}
