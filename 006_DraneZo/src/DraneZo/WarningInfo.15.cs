/*
 * Holds a warning type and its message, both fixed in the constructor and exposed read-only, so an
 * instance cannot change after it is created.
 */
namespace DraneZo
{
    public sealed class WarningInfo
    {
        private readonly string _warningMessage;
        private readonly WarningType _warningType;

        public WarningInfo(WarningType type, string message)
        {
            _warningType = type;
            _warningMessage = message;
        }

        public string WarningMessage => _warningMessage;

        public WarningType WarningTypeProperty => _warningType;
    }
}
