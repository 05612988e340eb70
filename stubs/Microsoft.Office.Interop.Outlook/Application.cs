// Stand-in for Outlook's interop classes (COM, not served): only the members the parts of this
// repo call. Session.OpenSharedItem opens a .msg/.oft file (read with the MsgReader package) as a
// MailItem; SaveAs writes its body as RTF, HTML or plain text, or copies the message file.
// CreateItem makes a new mail; showing it (GetInspector.Activate) writes it as a draft .eml
// (MIME, attachments base64) into the folder named by OUTLOOK_DRAFTS, else %TEMP%/Outlook Drafts.
using System;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlSaveAsType
    {
        olTXT = 0,
        olRTF = 1,
        olTemplate = 2,
        olMSG = 3,
        olDoc = 4,
        olHTML = 5,
        olMSGUnicode = 9,
        olMHTML = 10
    }

    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3
    }

    public enum OlAttachmentType
    {
        olByValue = 1,
        olByReference = 4,
        olEmbeddeditem = 5,
        olOLE = 6
    }

    public enum OlInspectorClose
    {
        olSave = 0,
        olDiscard = 1,
        olPromptForSave = 2
    }

    public class Application
    {
        public Application()
        {
            Session = new NameSpace();
        }

        public NameSpace Session { get; private set; }

        /// <summary>A new, unsaved item; only mail items are available.</summary>
        public object CreateItem(OlItemType ItemType)
        {
            if (ItemType != OlItemType.olMailItem)
                throw new System.Runtime.InteropServices.COMException("Creating " + ItemType + " is not available.");
            return new MailItem();
        }
    }

    public class Attachment
    {
        internal Attachment(string fileName, byte[] content)
        {
            FileName = fileName;
            Content = content;
        }

        public string FileName { get; private set; }

        internal byte[] Content { get; private set; }
    }

    /// <summary>The attachments of a mail; by-value attachments are read when added.</summary>
    public class Attachments : System.Collections.IEnumerable
    {
        private readonly System.Collections.Generic.List<Attachment> _items = new System.Collections.Generic.List<Attachment>();

        public int Count
        {
            get { return _items.Count; }
        }

        public Attachment Add(object Source, object Type = null, object Position = null, object DisplayName = null)
        {
            string path = System.Convert.ToString(Source);
            string name = DisplayName is string display && display.Length > 0 ? display : System.IO.Path.GetFileName(path);
            var attachment = new Attachment(name, File.ReadAllBytes(path));
            _items.Add(attachment);
            return attachment;
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return _items.GetEnumerator();
        }
    }

    public class Inspector
    {
        private readonly MailItem _item;

        internal Inspector(MailItem item)
        {
            _item = item;
        }

        /// <summary>Shows the mail: writes it as a draft .eml and remembers the file in DraftPath.</summary>
        public void Activate()
        {
            string dir = Environment.GetEnvironmentVariable("OUTLOOK_DRAFTS");
            if (string.IsNullOrEmpty(dir))
            {
                dir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Outlook Drafts");
            }
            Directory.CreateDirectory(dir);
            _item.DraftPath = System.IO.Path.Combine(dir, Guid.NewGuid().ToString("N") + ".eml");
            File.WriteAllText(_item.DraftPath, _item.ToMime(), Encoding.ASCII);
        }
    }

    public class ApplicationClass : Application
    {
    }

    public class NameSpace
    {
        public object OpenSharedItem(string Path)
        {
            return new MailItem(System.IO.Path.GetFullPath(Path));
        }
    }

    public class MailItem
    {
        private readonly string _path;

        internal MailItem()
        {
            Attachments = new Attachments();
            Subject = string.Empty;
        }

        public string Subject { get; set; }

        public Attachments Attachments { get; private set; }

        public Inspector GetInspector
        {
            get { return new Inspector(this); }
        }

        /// <summary>The draft file written when the mail was last shown.</summary>
        public string DraftPath { get; internal set; }

        internal string ToMime()
        {
            string boundary = "----=_Part_" + Guid.NewGuid().ToString("N");
            var mime = new StringBuilder();
            mime.Append("X-Unsent: 1\r\nSubject: =?utf-8?B?").Append(System.Convert.ToBase64String(Encoding.UTF8.GetBytes(Subject ?? string.Empty))).Append("?=\r\n");
            mime.Append("MIME-Version: 1.0\r\nContent-Type: multipart/mixed; boundary=\"").Append(boundary).Append("\"\r\n\r\n");
            mime.Append("--").Append(boundary).Append("\r\nContent-Type: text/plain; charset=utf-8\r\n\r\n\r\n");
            foreach (Attachment a in Attachments)
            {
                string name = "=?utf-8?B?" + System.Convert.ToBase64String(Encoding.UTF8.GetBytes(a.FileName)) + "?=";
                mime.Append("--").Append(boundary).Append("\r\nContent-Type: application/octet-stream; name=\"").Append(name).Append("\"\r\n");
                mime.Append("Content-Transfer-Encoding: base64\r\nContent-Disposition: attachment; filename=\"").Append(name).Append("\"\r\n\r\n");
                mime.Append(System.Convert.ToBase64String(a.Content, Base64FormattingOptions.InsertLineBreaks)).Append("\r\n");
            }
            return mime.Append("--").Append(boundary).Append("--\r\n").ToString();
        }

        internal MailItem(string path)
        {
            if (!File.Exists(path))
            {
                throw new System.Runtime.InteropServices.COMException("Outlook could not open " + path);
            }
            _path = path;
        }

        public void SaveAs(string Path, object Type = null)
        {
            OlSaveAsType type = Type == null ? OlSaveAsType.olMSG : (OlSaveAsType)System.Convert.ToInt32(Type);
            string target = System.IO.Path.GetFullPath(Path);
            if (type == OlSaveAsType.olMSG || type == OlSaveAsType.olMSGUnicode || type == OlSaveAsType.olTemplate)
            {
                File.Copy(_path, target, true);
                return;
            }
            using (var message = new global::MsgReader.Outlook.Storage.Message(_path))
            {
                switch (type)
                {
                    case OlSaveAsType.olRTF:
                        string rtf = message.BodyRtf;
                        File.WriteAllText(target, string.IsNullOrEmpty(rtf) ? PlainRtf(message) : rtf, Encoding.Default);
                        break;
                    case OlSaveAsType.olHTML:
                        File.WriteAllText(target, message.BodyHtml ?? string.Empty, Encoding.UTF8);
                        break;
                    case OlSaveAsType.olTXT:
                        File.WriteAllText(target, message.BodyText ?? string.Empty, Encoding.UTF8);
                        break;
                    default:
                        throw new System.Runtime.InteropServices.COMException("Saving as " + type + " is not available.");
                }
            }
        }

        public void Close(OlInspectorClose SaveMode)
        {
        }

        private static string PlainRtf(global::MsgReader.Outlook.Storage.Message message)
        {
            var rtf = new StringBuilder(@"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs20 ");
            if (!string.IsNullOrEmpty(message.Subject))
            {
                rtf.Append(@"\b ").Append(Escape(message.Subject)).Append(@"\b0\par\par ");
            }
            foreach (string line in (message.BodyText ?? string.Empty).Replace("\r\n", "\n").Split('\n'))
            {
                rtf.Append(Escape(line)).Append(@"\par ");
            }
            return rtf.Append("}").ToString();
        }

        private static string Escape(string text)
        {
            var result = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') result.Append('\\').Append(c);
                else if (c > 127) result.Append(@"\u").Append((int)(short)c).Append('?');
                else result.Append(c);
            }
            return result.ToString();
        }
    }
}
