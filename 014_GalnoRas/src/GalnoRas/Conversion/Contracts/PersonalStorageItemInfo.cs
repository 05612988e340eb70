/*
 * An immutable summary of one stored message, compared by value over all nine fields. String
 * inputs are normalized, so no string property returns null.
 */
using System;
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    public sealed partial class PersonalStorageItemInfo : ValueObject
    {
        private readonly string titleText;

        private readonly string senderAddress;

        private readonly string toLine;

        private readonly string ccLine;

        private readonly string bccLine;

        private readonly string subjectText;

        /// <summary>
        /// Null when the source message had no creation-time property.
        /// </summary>
        private readonly DateTime? sentDate;

        /// <summary>
        /// PersonalStorageDocumentInfo passes 0 here when the message-size property is absent.
        /// </summary>
        private readonly long sizeBytes;

        private readonly int attachmentCount;

        /// <summary>
        /// Null strings become empty strings, so equality checks and callers never see null text.
        /// The sent value stays nullable, and size and attachmentsCount are stored exactly as
        /// given.
        /// </summary>
        internal PersonalStorageItemInfo(string title, string from, string to, string cc, string bcc, string subject, DateTime? sent, long size, int attachmentsCount)
        {
            titleText = title ?? string.Empty;
            senderAddress = from ?? string.Empty;
            toLine = to ?? string.Empty;
            ccLine = cc ?? string.Empty;
            bccLine = bcc ?? string.Empty;
            subjectText = subject ?? string.Empty;
            sentDate = sent;
            sizeBytes = size;
            attachmentCount = attachmentsCount;
        }

        public string Title
        {
            get
            {
                return titleText;
            }
        }

        public string From
        {
            get
            {
                return senderAddress;
            }
        }

        public string To
        {
            get
            {
                return toLine;
            }
        }

        public string Cc
        {
            get
            {
                return ccLine;
            }
        }

        public string Bcc
        {
            get
            {
                return bccLine;
            }
        }

        public string Subject
        {
            get
            {
                return subjectText;
            }
        }

        public DateTime? Sent
        {
            get
            {
                return sentDate;
            }
        }

        public long Size
        {
            get
            {
                return sizeBytes;
            }
        }

        public int AttachmentsCount
        {
            get
            {
                return attachmentCount;
            }
        }

        /// <summary>
        /// Order matters: ValueObject compares these as a sequence and folds them into the hash in
        /// this order.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return titleText;
            yield return senderAddress;
            yield return toLine;
            yield return ccLine;
            yield return bccLine;
            yield return subjectText;
            yield return sentDate;
            yield return sizeBytes;
            yield return attachmentCount;
        }
    }
}
