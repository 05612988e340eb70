/*
 * Reads an MSG file through a MapiMessageConverter and exposes it as a MsgPackage that adds body,
 * categories and delivery time to the common email fields. CreateEmailPackage splits the message's
 * single MAPI recipient list into To, Cc and Bcc arrays. WriteChanges reverses this when lrz().cac
 * reports the email package tag, syncing each array back into that one list by type, then
 * truncates the stream and saves the message. The three sync calls share one collection, and each
 * removes or adds only entries of its own type.
 */
using System;
using System.Collections.Generic;
using Aspose.Email.Mapi;

namespace GalnoRas.Metadata.Formats.Email
{
    /// <summary>
    /// The root package of the MSG file.
    /// </summary>
    public class MsgRootPackage : EmailRootPackage
    {
        /// <summary>
        /// Source of the parsed MAPI message; every read, edit and save here goes through its
        /// GetDocument.
        /// </summary>
        private readonly MapiMessageConverter mapiMessageStore;

        internal MsgRootPackage(System.IO.Stream stream) : base(stream)
        {
            mapiMessageStore = new MapiMessageConverter(stream);
        }

        /// <summary>
        /// Gets MSG file properties, mostly for email messages.
        /// </summary>
        public MsgPackage EmailPackage => GetValue(StringTable.GetTagName(-510295185)).ToClass<MsgPackage>();

        internal override Common.FileTypePackage CreateFileTypePackage()
        {
            return new Common.FileTypePackage(Common.FileFormat.Msg, StringTable.GetTagName(-510295233), lsb());
        }

        internal override EmailPackage CreateEmailPackage()
        {
            var message = mapiMessageStore.GetDocument();

            var recipients = new List<string>();
            var ccRecipients = new List<string>();
            var bccRecipients = new List<string>();

            // Recipients are split by type, and any type other than To, Cc or Bcc is dropped.
            // Example: To a, Cc b, To c gives Recipients [a, c] and CarbonCopyRecipients [b].
            for (int i = 0; i < message.Recipients.Count; i++)
            {
                var recipient = message.Recipients[i];
                var email = recipient.EmailAddress;

                switch (recipient.RecipientType)
                {
                    case MapiRecipientType.To: recipients.Add(email); break;
                    case MapiRecipientType.Cc: ccRecipients.Add(email); break;
                    case MapiRecipientType.Bcc: bccRecipients.Add(email); break;
                    default: break;
                }
            }

            var attachmentNames = new List<string>();

            // Attachment names use DisplayName, in the collection's enumeration order.
            foreach (var attachment in message.Attachments)
            {
                attachmentNames.Add(attachment.DisplayName);
            }

            var msgPackage = new MsgPackage(message.Headers);

            msgPackage.SetBody(message.Body);
            msgPackage.SetDeliveryTime(message.DeliveryTime);
            msgPackage.SetCategories(message.Categories);
            msgPackage.Subject = message.Subject;
            msgPackage.SetAttachedFileNames(attachmentNames.ToArray());
            msgPackage.Recipients = recipients.ToArray();
            msgPackage.CarbonCopyRecipients = ccRecipients.ToArray();
            msgPackage.BlindCarbonCopyRecipients = bccRecipients.ToArray();
            // Unlike the EML path, the sender is set without a null check on the source value.
            msgPackage.SetSender(message.SenderEmailAddress);

            return msgPackage;
        }

        internal override void ClearAttachments()
        {
            mapiMessageStore.GetDocument().Attachments.Clear();
        }

        internal override void WriteChanges(System.IO.Stream stream)
        {
            var message = mapiMessageStore.GetDocument();
            // Edits are copied back only when lrz().cac reports the same tag that EmailPackage
            // reads.
            if (lrz().cac(StringTable.GetTagName(-510295185)))
            {
                CopyToMapiMessage(EmailPackage);
            }

            // Truncating first keeps bytes of a longer earlier file from trailing after the newly
            // saved message.
            stream.SetLength(0);
            message.Save(stream);
        }

        internal override void SaveAsMhtml(System.IO.Stream stream)
        {
            mapiMessageStore.GetDocument().Save(stream, Aspose.Email.SaveOptions.DefaultMhtml);
        }

        internal override IEnumerable<IDisposable> GetDisposables()
        {
            yield return this;
        }

        private void CopyToMapiMessage(MsgPackage emailPackage)
        {
            var emailMessage = mapiMessageStore.GetDocument();

            // Subject is copied after the recipients; the three sync calls may run in any order,
            // because each one touches only its own recipient type.
            SyncRecipients(emailMessage.Recipients, emailPackage.Recipients, MapiRecipientType.To);
            SyncRecipients(emailMessage.Recipients, emailPackage.CarbonCopyRecipients, MapiRecipientType.Cc);
            SyncRecipients(emailMessage.Recipients, emailPackage.BlindCarbonCopyRecipients, MapiRecipientType.Bcc);
            emailMessage.Subject = emailPackage.Subject;
        }

        /// <summary>
        /// A null list is treated as empty. Entries of other types are skipped, so the To, Cc and
        /// Bcc syncs do not disturb each other. Iterating backwards keeps RemoveAt(i) from shifting
        /// entries not yet visited; kept addresses pass hro and go to hrq.
        /// </summary>
        private void SyncRecipients(MapiRecipientCollection recipients, string[] newRecipients, MapiRecipientType recipientType)
        {
            var oldRecipients = new PendingSet<string>(newRecipients != null ? newRecipients : new string[0]);

            for (int i = recipients.Count - 1; i >= 0; i--)
            {
                if (recipients[i].RecipientType == recipientType)
                {
                    if (oldRecipients.hro(recipients[i].EmailAddress))
                    {
                        oldRecipients.hrq(recipients[i].EmailAddress);
                    }
                    else
                    {
                        recipients.RemoveAt(i);
                    }
                }
            }

            foreach (var recipient in oldRecipients)
            {
                // Whatever remains in the set is added with an empty display name and the type
                // being synced.
                recipients.Add(recipient, string.Empty, recipientType);
            }
        }
    }
}
