namespace GalnoRas.Merger.Exceptions
{
    /// <summary>
    /// The document is password protected and the input password is incorrect.
    /// </summary>
    public class IncorrectPasswordException : GalnoRasMergerException
    {
        internal IncorrectPasswordException(string fileTypeName) : base(GetErrorMessage(fileTypeName))
        {
        }

        private static string GetErrorMessage(string fileTypeName)
        {
            string messageFormat = Messages.IncorrectPasswordException;
            if (string.IsNullOrEmpty(messageFormat))
            {
                return Messages.UnknownIncorrectPasswordException;
            }
            else
            {
                return string.Format(messageFormat, fileTypeName);
            }
        }
    }
}
