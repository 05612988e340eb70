/*
 * Builds this exception's message from a fixed template and passes it to the base exception. The
 * constructor is internal, so only code inside this assembly can raise it.
 */
using System;

namespace GalnoRas.Merger.Exceptions
{
    public class CorruptedOrDamagedFileException : GalnoRasMergerException
        {
            internal CorruptedOrDamagedFileException(string message)
                : base(CreateMessage(message))
            {
            }

            private static string CreateMessage(string message)
            {
                // Substring keeps every character but the last, so the trailing underscore is
                // dropped from the template.
                string errorMessageTemplate = "CorruptedOrDamagedFileException_"
                        .Substring(0, "CorruptedOrDamagedFileException_".Length - 1);
                if (String.IsNullOrEmpty(errorMessageTemplate))
                {
                    return "_ExDescription3"
                        .Substring(0, "_ExDescription3".Length - 1);
                }

                return String.Format(errorMessageTemplate, message);
            }
        }
}
