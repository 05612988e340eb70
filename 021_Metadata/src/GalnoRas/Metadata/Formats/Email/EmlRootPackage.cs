/*
 * Reads an EML message through a MailMessageReader and exposes it as an EmlPackage holding sender,
 * subject, attachment names and To, CC and Bcc addresses. CreateEmailPackage copies these message
 * fields into a new package. WriteChanges copies the edited subject and address lists back into
 * the message only when lrz().cac reports the email package tag, then has the reader write to the
 * output stream through eqi. SaveAsMhtml and ClearAttachments act on the message returned by the
 * reader's GetDocument.
 */
using System;
using System.Collections.Generic;
using Aspose.Email;

namespace GalnoRas.Metadata.Formats.Email
{
    /// <summary>
    /// The root package of the EML file.
    /// </summary>
    public class EmlRootPackage : EmailRootPackage
    {
        /// <summary>
        /// Source of the parsed message; each read, edit and save in this class goes through it.
        /// </summary>
        private readonly MailMessageReader mailStore;

        internal EmlRootPackage(System.IO.Stream stream) : base(stream)
        {
            mailStore = new MailMessageReader(stream);
        }

        /// <summary>
        /// Gets EML file properties, mostly for email messages.
        /// </summary>
        public EmlPackage EmailPackage => GetValue(StringTable.GetTagName(-510295185)).ToClass<EmlPackage>();

        internal override Common.FileTypePackage CreateFileTypePackage()
        {
            return new Common.FileTypePackage(Common.FileFormat.Eml, StringTable.GetTagName(-510295173), lsb());
        }

        internal override EmailPackage CreateEmailPackage()
        {
            var mailMessage = mailStore.GetDocument();

            // Names are copied in attachment order, so entry i of the package's file name list
            // belongs to attachment i.
            var attachmentNames = new string[mailMessage.Attachments.Count];

            for (int i = 0; i < mailMessage.Attachments.Count; i++)
            {
                attachmentNames[i] = mailMessage.Attachments[i].Name;
            }

            var emlPackage = new EmlPackage(mailMessage.Headers);

            // SetSender is skipped when the message has no From address, so a missing sender does
            // not throw here.
            if (mailMessage.From != null)
            {
                emlPackage.SetSender(mailMessage.From.Address);
            }
            emlPackage.Subject = mailMessage.Subject;
            emlPackage.SetAttachedFileNames(attachmentNames);
            // Each address list keeps the collection's order and holds only the bare Address of
            // every entry, without display names.
            emlPackage.Recipients = ReadAddresses(mailMessage.To);
            emlPackage.CarbonCopyRecipients = ReadAddresses(mailMessage.CC);
            emlPackage.BlindCarbonCopyRecipients = ReadAddresses(mailMessage.Bcc);

            return emlPackage;
        }

        internal override void ClearAttachments()
        {
            mailStore.GetDocument().Attachments.Clear();
        }

        internal override void WriteChanges(System.IO.Stream stream)
        {
            // Copying back happens only when lrz().cac reports the same tag that EmailPackage
            // reads; otherwise the message goes to the stream without the package's edits.
            if (lrz().cac(StringTable.GetTagName(-510295185)))
            {
                CopyToMailMessage(EmailPackage);
            }

            mailStore.eqi(stream);
        }

        internal override void SaveAsMhtml(System.IO.Stream stream)
        {
            mailStore.GetDocument().Save(stream, Aspose.Email.SaveOptions.DefaultMhtml);
        }

        internal override IEnumerable<IDisposable> GetDisposables()
        {
            yield return this;
        }

        private void CopyToMailMessage(EmailPackage emailPackage)
        {
            var emailMessage = mailStore.GetDocument();
            emailMessage.Subject = emailPackage.Subject;
            SyncAddresses(emailMessage.To, emailPackage.Recipients);
            SyncAddresses(emailMessage.CC, emailPackage.CarbonCopyRecipients);
            SyncAddresses(emailMessage.Bcc, emailPackage.BlindCarbonCopyRecipients);
        }

        private void SyncAddresses(MailAddressCollection recipients, string[] newRecipients)
        {
            // A null list is treated as empty. The loop runs backwards so RemoveAt(i) does not
            // shift entries not yet visited. Entries whose address passes hro are kept and handed
            // to hrq, others are removed, and whatever the set yields afterwards is appended.
            var oldRecipients = new PendingSet<string>(newRecipients != null ? newRecipients : new string[0]);

            for (int i = recipients.Count - 1; i >= 0; i--)
            {
                if (oldRecipients.hro(recipients[i].Address))
                {
                    oldRecipients.hrq(recipients[i].Address);
                }
                else
                {
                    recipients.RemoveAt(i);
                }
            }

            foreach (var recipient in oldRecipients)
            {
                recipients.Add(recipient);
            }
        }

        /// <summary>
        /// Returns an array the same length as the collection, so an empty collection gives an
        /// empty array, not null.
        /// </summary>
        private string[] ReadAddresses(MailAddressCollection mailAddressCollection)
        {
            var result = new string[mailAddressCollection.Count];

            for (int i = 0; i < mailAddressCollection.Count; i++)
            {
                result[i] = mailAddressCollection[i].Address;
            }

            return result;
        }
    }
}
