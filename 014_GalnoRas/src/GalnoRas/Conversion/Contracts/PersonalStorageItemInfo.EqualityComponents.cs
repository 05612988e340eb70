/*
 * Builds message-record equality from nine values: title, sender, the To, Cc and Bcc recipient
 * lines, subject, sent time, size and attachment count.
 */
using System.Collections.Generic;

namespace GalnoRas.Conversion.Contracts
{
    public sealed partial class PersonalStorageItemInfo : ValueObject
    {
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Title;
            yield return From;
            yield return To;
            yield return Cc;
            yield return Bcc;
            yield return Subject;
            yield return Sent;
            yield return Size;
            yield return AttachmentsCount;
        }
    }
}
