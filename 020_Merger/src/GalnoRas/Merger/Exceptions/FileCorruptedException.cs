namespace GalnoRas.Merger.Exceptions
{
    /// <summary>
    /// Operation was failed due to file corruption
    /// </summary>
    public class FileCorruptedException : GalnoRasMergerException
    {
        internal FileCorruptedException(string fileTypeName) : base(GetErrorMessage(fileTypeName))
        {
        }

        private static string GetErrorMessage(string fileTypeName)
        {
            string messageFormat = Messages.FileCorruptedException;
            if (string.IsNullOrEmpty(messageFormat))
            {
                return Messages.UnknownFileCorruptedException;
            }
            else
            {
                return string.Format(messageFormat, fileTypeName);
            }
        }
    }
}
