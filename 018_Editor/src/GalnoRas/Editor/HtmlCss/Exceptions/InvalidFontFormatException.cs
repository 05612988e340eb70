/*
 * Exception for font data that fails a format check; the EOT font constructors throw it when their
 * header check fails.
 */
#region Usings

using System;

#endregion

namespace GalnoRas.Editor.HtmlCss.Exceptions
{
    public class InvalidFontFormatException : Exception
    {
        public InvalidFontFormatException(string message) : base(message)
        {
        }

        public InvalidFontFormatException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
