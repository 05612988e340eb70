/*
 * Raised for a rejected password. The internal constructor sends the caller's text through
 * CreateMessage, and the result becomes the base exception's message.
 */
using System;

namespace GalnoRas.Merger.Exceptions
{
    public class InvalidPasswordException : GalnoRasMergerException
        {
            internal InvalidPasswordException(string message)
                : base(CreateMessage(message))
            {
            }

            private static string CreateMessage(string message)
            {
                string errorMessageTemplate = "InvalidPasswordException_"
                        .Substring(0, "InvalidPasswordException_".Length - 1);
                if (String.IsNullOrEmpty(errorMessageTemplate))
                {
                    return "_ErrorDescription"
                        .Substring(0, "_ErrorDescription".Length - 1);
                }

                // String.Format places message only where the template has a {0} placeholder. Any
                // braces in the template must be well formed, or Format throws.
                return String.Format(errorMessageTemplate, message);
            }
        }
}
