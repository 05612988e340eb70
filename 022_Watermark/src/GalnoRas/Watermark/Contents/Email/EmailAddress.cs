/*
 * Read-only wrapper around an Aspose.Email MailAddress. Each property forwards to the wrapped
 * object on every read, so it reflects that object's current values.
 */
namespace GalnoRas.Watermark.Contents.Email
{
    public class EmailAddress
    {
        private Aspose.Email.MailAddress aspMailAddress;

        #region Properties

        public string Address
        {
            get { return GetMailAddress().Address; }
        }

        public string DisplayName
        {
            get { return GetMailAddress().DisplayName; }
        }

        public string OriginalAddressString
        {
            get { return GetMailAddress().OriginalAddressString; }
        }

        public string Host
        {
            get { return GetMailAddress().Host; }
        }

        public string User
        {
            get { return GetMailAddress().User; }
        }


        #endregion

        #region ctor

        internal EmailAddress(Aspose.Email.MailAddress mailAddress)
        {
            SetMailAddress(mailAddress);
        }

        #endregion
        
        #region Helper Methods
        
        /// <summary>
        /// Exposes the wrapped MailAddress to other classes in the assembly.
        /// </summary>
        internal Aspose.Email.MailAddress GetMailAddress()
        {
            return aspMailAddress;
        }

        private void SetMailAddress(Aspose.Email.MailAddress mailAddress)
        {
            aspMailAddress = mailAddress;
        }
        #endregion
    }
}
