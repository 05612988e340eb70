// Stand-in for the e-mail library "Aspose.Email": a message loaded from .eml (MimeKit) or .msg
// (MsgReader) and saved as MHTML: one HTML page with the From/To/Date/Subject headers above the
// body. The licence class accepts no licence.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace Aspose.Email
{
    public class License
    {
        public void SetLicense(Stream stream)
        {
            throw new InvalidOperationException("The licence is invalid.");
        }

        public void SetLicense(string licenseName)
        {
            throw new InvalidOperationException("The licence is invalid: " + licenseName);
        }
    }

    public enum SaveFormat { Mhtml, Eml }

    public class SaveOptions
    {
        SaveOptions(SaveFormat format) { Format = format; }

        public SaveFormat Format { get; }

        public static SaveOptions DefaultMhtml => new SaveOptions(SaveFormat.Mhtml);
        public static SaveOptions DefaultEml => new SaveOptions(SaveFormat.Eml);
    }

    public class MailMessage
    {
        byte[] raw;

        public string Subject { get; set; }
        public string From { get; set; }
        public string To { get; set; }
        public DateTime Date { get; set; }
        public string HtmlBody { get; set; }
        public string Body { get; set; }

        public static MailMessage Load(string fileName)
        {
            if (string.Equals(Path.GetExtension(fileName), ".msg", StringComparison.OrdinalIgnoreCase))
            {
                using (var msg = new MsgReader.Outlook.Storage.Message(fileName))
                    return new MailMessage
                    {
                        Subject = msg.Subject,
                        From = msg.Sender?.Email,
                        To = msg.GetEmailRecipients(MsgReader.Outlook.RecipientType.To, false, false),
                        Date = msg.SentOn.HasValue ? msg.SentOn.Value.DateTime : DateTime.MinValue,
                        HtmlBody = msg.BodyHtml,
                        Body = msg.BodyText
                    };
            }
            var mime = MimeKit.MimeMessage.Load(fileName);
            return new MailMessage
            {
                raw = File.ReadAllBytes(fileName),
                Subject = mime.Subject,
                From = mime.From.ToString(),
                To = mime.To.ToString(),
                Date = mime.Date.DateTime,
                HtmlBody = mime.HtmlBody,
                Body = mime.TextBody
            };
        }

        public void Save(Stream stream, SaveOptions options)
        {
            if (options.Format == SaveFormat.Eml && raw != null)
            {
                stream.Write(raw, 0, raw.Length);
                return;
            }
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"></head><body><table>");
            Row(html, "From", From);
            Row(html, "To", To);
            if (Date != DateTime.MinValue) Row(html, "Date", Date.ToString("f"));
            Row(html, "Subject", Subject);
            html.Append("</table><hr/>");
            html.Append(HtmlBody ?? "<pre>" + WebUtility.HtmlEncode(Body ?? "") + "</pre>");
            html.Append("</body></html>");
            string mhtml = "MIME-Version: 1.0\r\nSubject: " + (Subject ?? "") + "\r\nContent-Type: text/html; charset=utf-8\r\n" +
                           "Content-Transfer-Encoding: base64\r\n\r\n" +
                           Convert.ToBase64String(Encoding.UTF8.GetBytes(html.ToString()), Base64FormattingOptions.InsertLineBreaks) + "\r\n";
            var bytes = Encoding.ASCII.GetBytes(mhtml);
            stream.Write(bytes, 0, bytes.Length);
            stream.Position = 0;
        }

        static void Row(StringBuilder html, string name, string value)
        {
            if (!string.IsNullOrEmpty(value))
                html.Append("<tr><td><b>").Append(name).Append(":</b></td><td>").Append(WebUtility.HtmlEncode(value)).Append("</td></tr>");
        }
    }
}
