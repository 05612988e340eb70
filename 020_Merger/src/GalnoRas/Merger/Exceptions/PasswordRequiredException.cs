namespace GalnoRas.Merger.Exceptions
{
    /// <summary>
    /// The given document is password protected and the input password is missing.
    /// </summary>
    public class PasswordRequiredException : GalnoRasMergerException
    {
        internal PasswordRequiredException(string fileTypeName) : base(GetErrorMessage(fileTypeName))
        {
        }

        private static string GetErrorMessage(string fileTypeName)
        {
            string messageFormat = Messages.PasswordRequiredException;
            if (string.IsNullOrEmpty(messageFormat))
            {
                return Messages.UnknownPasswordRequiredException;
            }
            else
            {
                return string.Format(messageFormat, fileTypeName);
            }
        }
    }
}
