/*
 * Raised for a password-protected file. CreateMessage turns the caller's text into the message
 * that is passed to the base exception.
 */
using System;

namespace GalnoRas.Merger.Exceptions
{
    public class PasswordProtectedFileException : GalnoRasMergerException
        {
            internal PasswordProtectedFileException(string message)
                : base(CreateMessage(message))
            {
            }

            private static string CreateMessage(string message)
            {
                // The literal has 31 characters; keeping the first 30 gives the template without
                // its underscore.
                string errorMessageTemplate = "PasswordProtectedFileException_"
                        .Substring(0, "PasswordProtectedFileException_".Length - 1);
                if (String.IsNullOrEmpty(errorMessageTemplate))
                {
                    return "Description_"
                        .Substring(0, "Description_".Length - 1);
                }

                return String.Format(errorMessageTemplate, message);
            }
        }
}
