/*
 * Bit flags choosing which mail message parts are output. Common is 123: body, subject, To, Cc,
 * Bcc and From. All sets all nine flags, giving 511.
 */
namespace GalnoRas.Editor.Options
{
    using System;

    using Aspose.Email;


    [Flags]
    public enum MailMessageOutput : ushort
    {
        None = 0,
        Body = 1,
        Subject = 2,
        Date = 4,
        To = 8,
        Cc = 16,
        Bcc = 32,
        From = 64,
        Attachments = 128,
        Metadata = 256,
        Common = Body | Subject | To | Cc | Bcc | From,
        All = Common | Date | From | To | Cc | Bcc | Attachments | Metadata,
    }
}
