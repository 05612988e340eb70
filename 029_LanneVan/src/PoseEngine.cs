// The bundle engine's members that Pose.cs calls but does not hold: the result enums
// used by OCRResult/ConverterResult (namespace Pose, brought in by Pose.cs's "using Pose;") and
// LanneVan.Pose.IsValidPDF, which the preview control (030) calls before showing a PDF.
// IsValidPDF opens the file with PdfPig (the password is handed on for encrypted files).
using System;
using System.IO;
using UglyToad.PdfPig;

namespace Pose
{
    public enum OCRResponse
    {
        ok
    }

    public enum ConverterResponse
    {
        ok
    }
}

namespace LanneVan
{
    public static class Pose
    {
        /// <summary>
        /// True when the file exists and opens as a PDF with at least one page, using the given
        /// password when it is encrypted.
        /// </summary>
        public static bool IsValidPDF(string sPath, string sPassword)
        {
            if (string.IsNullOrEmpty(sPath) || !File.Exists(sPath))
                return false;
            try
            {
                var oOptions = new ParsingOptions();
                if (!string.IsNullOrEmpty(sPassword))
                    oOptions.Password = sPassword;
                using (PdfDocument oDoc = PdfDocument.Open(sPath, oOptions))
                {
                    return oDoc.NumberOfPages > 0;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
