using System;
using System.Net;
using System.Text;

namespace MsgReader
{
    /// <summary>
    /// The KH Outlook message reader the previews call: loads a .msg/.oft file (through the MsgReader
    /// package's Outlook storage reader) and gives its body as HTML, with a header block (from,
    /// sent, to, cc, subject) first when IncludeHeader is set.
    /// </summary>
    public class MsgReader
    {
        private bool mbNoLDAP;

        public bool IncludeHeader { get; set; }

        /// <summary>Folder (under the caller's temp folder) for parts the reader writes out.</summary>
        public string TempGuid { get; set; }

        public string HTMLBody { get; private set; } = string.Empty;

        /// <summary>Addresses are shown as stored in the message, without directory (LDAP) look-ups.</summary>
        public void NoLDAP(bool bNoLDAP)
        {
            mbNoLDAP = bNoLDAP;
        }

        public void LoadFile(string sFile)
        {
            using (var oMessage = new global::MsgReader.Outlook.Storage.Message(sFile))
            {
                var oHtml = new StringBuilder();
                string sBody = oMessage.BodyHtml;
                if (string.IsNullOrEmpty(sBody))
                    sBody = "<pre style=\"white-space: pre-wrap\">" + WebUtility.HtmlEncode(oMessage.BodyText ?? string.Empty) + "</pre>";
                if (IncludeHeader)
                {
                    oHtml.Append("<table style=\"font-family: sans-serif; font-size: 10pt\">");
                    AddHeader(oHtml, "From", oMessage.Sender == null ? string.Empty : Address(oMessage.Sender.DisplayName, oMessage.Sender.Email));
                    AddHeader(oHtml, "Sent", oMessage.SentOn.HasValue ? oMessage.SentOn.Value.ToString("f") : string.Empty);
                    AddHeader(oHtml, "To", oMessage.GetEmailRecipients(global::MsgReader.Outlook.RecipientType.To, false, false));
                    AddHeader(oHtml, "Cc", oMessage.GetEmailRecipients(global::MsgReader.Outlook.RecipientType.Cc, false, false));
                    AddHeader(oHtml, "Subject", oMessage.Subject);
                    oHtml.Append("</table><hr/>");
                    int nBody = sBody.IndexOf("<body", StringComparison.OrdinalIgnoreCase);
                    int nOpenEnd = nBody < 0 ? -1 : sBody.IndexOf('>', nBody);
                    sBody = nOpenEnd < 0 ? "<html><body>" + oHtml + sBody + "</body></html>" : sBody.Insert(nOpenEnd + 1, oHtml.ToString());
                }
                else if (sBody.IndexOf("<body", StringComparison.OrdinalIgnoreCase) < 0)
                    sBody = "<html><body>" + sBody + "</body></html>";
                HTMLBody = sBody;
            }
        }

        private static string Address(string sName, string sEmail)
        {
            if (string.IsNullOrEmpty(sName) || sName == sEmail)
                return sEmail ?? string.Empty;
            return string.IsNullOrEmpty(sEmail) ? sName : sName + " <" + sEmail + ">";
        }

        private static void AddHeader(StringBuilder oHtml, string sLabel, string sValue)
        {
            if (string.IsNullOrEmpty(sValue))
                return;
            oHtml.Append("<tr><td><b>").Append(sLabel).Append(":</b></td><td>").Append(WebUtility.HtmlEncode(sValue)).Append("</td></tr>");
        }
    }
}
