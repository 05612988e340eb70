using System;
using System.Net;
using System.Text.RegularExpressions;

namespace KHDocTextHandler
{
    /// <summary>
    /// The KH document-text reader: the text of a document, converted by KHDTSearch.Converter
    /// (the same converter the previews use) and, with bTextOnly, stripped of its HTML markup.
    /// A document that cannot be converted leaves sDocumentText empty.
    /// </summary>
    public static class DocText
    {
        public static void GetDocumentText(string sFile, bool bTextOnly, ref string sDocumentText)
        {
            sDocumentText = string.Empty;
            using (var oConverter = new KHDTSearch.Converter { InputFile = sFile, OutputToString = true })
            {
                oConverter.Execute();
                if (oConverter.ErrorCount > 0)
                    return;
                string sHtml = oConverter.OutputString;
                if (!bTextOnly)
                {
                    sDocumentText = sHtml;
                    return;
                }
                string sText = Regex.Replace(sHtml, @"<(script|style)[^>]*>.*?</\1>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                sText = Regex.Replace(sText, @"\s*(</p>|<br\s*/?>)\s*", "\n", RegexOptions.IgnoreCase);
                sText = Regex.Replace(sText, "<[^>]+>", "");
                sDocumentText = WebUtility.HtmlDecode(sText).Trim();
            }
        }
    }
}
