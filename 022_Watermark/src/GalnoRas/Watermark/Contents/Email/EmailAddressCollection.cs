/*
 * Wraps each address of an Aspose.Email MailAddressCollection once, in enumeration order, into a
 * read-only list; addresses added to the source afterwards are not included.
 */
using GalnoRas.Watermark.Common;

namespace GalnoRas.Watermark.Contents.Email
{
    public class EmailAddressCollection : ReadOnlyListBase<EmailAddress>
    {
        #region ctor

        internal EmailAddressCollection(Aspose.Email.MailAddressCollection mailAddressCollection)
        {
            foreach (Aspose.Email.MailAddress mailAddress in mailAddressCollection)
            {
                GetItems().Add(new EmailAddress(mailAddress));
            }
        }

        #endregion
    }
}
