// Stand-in for the PDF SDK "Pdfium.Net" (assembly Patagames.Pdf): its exceptions. ErrorCode holds
// the library's error number (1 unknown, 2 file, 3 format, 4 password, 6 page).
using System;

namespace Patagames.Pdf.Net.Exceptions
{
    public class PdfiumException : Exception
    {
        internal const uint ErrUnknown = 1, ErrFile = 2, ErrFormat = 3, ErrPassword = 4, ErrPage = 6;

        public PdfiumException(uint errorCode, string message, Exception inner = null)
            : base(message, inner)
        {
            ErrorCode = errorCode;
        }

        public uint ErrorCode { get; private set; }
    }

    /// <summary>The document is encrypted and the password given does not open it.</summary>
    public class InvalidPasswordException : PdfiumException
    {
        public InvalidPasswordException(Exception inner)
            : base(ErrPassword, "The password is not valid for this document.", inner) { }
    }

    /// <summary>The file is not a PDF document or is damaged.</summary>
    public class BadFormatException : PdfiumException
    {
        public BadFormatException(Exception inner)
            : base(ErrFormat, "The file is not a valid PDF document: " + inner.Message, inner) { }
    }
}
