/*
 * Holds a WarningType and its message text, both set once by the constructor and exposed through
 * read-only properties.
 */
namespace DraneZo
{
    public sealed class WarningInfo
    {
        private readonly string warningMessage;
        private readonly WarningType warningType;

        public WarningInfo(WarningType type, string message)
        {
            warningType = type;
            warningMessage = message;
        }

        public string WarningMessage
        {
            get { return warningMessage; }
        }

        public WarningType WarningTypeProperty
        {
            get { return warningType; }
        }
    }
}
